using System;
using System.Net.Http;
using System.Threading.Tasks;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace IntegracoesDeDados.Logica.Inovar
{
    /// <summary>The client of Inovar's API at the setting UrlApiInovar, with the key Inovar gave (ApiKeyInovar) and the school's NIF.</summary>
    public class InovarApiService : IDisposable
    {
        public class DadosLigacao
        {
            public string Url { get; set; }
            public string ApiKey { get; set; }
            public string NIF { get; set; }
        }

        readonly HttpClient _client;

        /// <param name="autenticado">Whether the requests carry the key and the NIF.</param>
        public InovarApiService(bool autenticado)
        {
            var dados = GetDadosParaLigacaoInovar();
            _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
            if (!string.IsNullOrWhiteSpace(dados.Url))
                _client.BaseAddress = new Uri(dados.Url.TrimEnd('/') + "/");
            if (autenticado)
            {
                _client.DefaultRequestHeaders.Add("apikey", dados.ApiKey ?? "");
                _client.DefaultRequestHeaders.Add("NIF", dados.NIF ?? "");
            }
        }

        public static DadosLigacao GetDadosParaLigacaoInovar()
        {
            var escola = DOEscola.Get();
            return new DadosLigacao
            {
                Url = App.Parametros.Integracao.UrlApiInovar,
                ApiKey = App.Parametros.Integracao.ApiKeyInovar,
                NIF = escola == null ? null : escola.NIF
            };
        }

        /// <summary>Asks Inovar whether it accepts this installation's key (GET TestaLigacao).</summary>
        public Task<HttpResponseMessage> TestaLigacao()
        {
            return _client.GetAsync("TestaLigacao");
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
