/*
 * Talks to Inovar's HTTP API about the school's pre-inscriptions. The constructor reads the URL
 * and key from the settings and the NIF from the school's record, then builds one HttpClient with
 * a 30-second timeout; every request uses that client with a path relative to the URL.
 * PreInscricao_GetDadosFaturar and PreInscricao_Paga block until Inovar answers, and return an
 * error Result instead of throwing when the status fails or an exception occurs. TestaLigacao
 * returns the pending task, and Dispose releases the client.
 */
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
            // Unauthenticated clients send neither header.
            if (autenticado)
            {
                _client.DefaultRequestHeaders.Add("apikey", dados.ApiKey ?? "");
                _client.DefaultRequestHeaders.Add("NIF", dados.NIF ?? "");
            }
        }

        public static DadosLigacao GetDadosParaLigacaoInovar()
        {
            // With no school record, NIF is null and the NIF header is sent empty.
            var escola = DOEscola.Get();
            return new DadosLigacao
            {
                Url = App.Parametros.Integracao.UrlApiInovar,
                ApiKey = App.Parametros.Integracao.ApiKeyInovar,
                NIF = escola == null ? null : escola.NIF
            };
        }

        /// <summary>The billing data of a pre-inscription paid (its customer).</summary>
        public class PreInscricaoDadosFaturar
        {
            public string Nif { get; set; }
            public string Nome { get; set; }
            public string Morada { get; set; }
            public string CodigoPostal { get; set; }
            public string Localidade { get; set; }
        }

        /// <summary>The pre-inscription's billing data (GET PreInscricao/DadosFaturar?id=); an error when Inovar does not answer them.</summary>
        public QuabeLor.Core.Types.Result<PreInscricaoDadosFaturar> PreInscricao_GetDadosFaturar(long inscricaoID)
        {
            try
            {
                // Runs the call on the thread pool and waits for it, so callers stay synchronous.
                var resposta = Task.Run(() => _client.GetAsync("PreInscricao/DadosFaturar?id=" + inscricaoID)).Result;
                // For example, a 404 answer gives the error "Inovar: 404".
                if (!resposta.IsSuccessStatusCode) return QuabeLor.Core.Types.Result.Error<PreInscricaoDadosFaturar>("Inovar: " + (int)resposta.StatusCode);
                var json = Task.Run(() => resposta.Content.ReadAsStringAsync()).Result;
                return QuabeLor.Core.Types.Result.NewOk(Newtonsoft.Json.JsonConvert.DeserializeObject<PreInscricaoDadosFaturar>(json));
            }
            catch (Exception e)
            {
                // The base exception gives the underlying message rather than the
                // AggregateException that .Result raises.
                return QuabeLor.Core.Types.Result.Error<PreInscricaoDadosFaturar>(e.GetBaseException().Message);
            }
        }

        /// <summary>Tells Inovar the pre-inscription was paid by the document of that total (POST PreInscricao/Paga).</summary>
        public QuabeLor.Core.Types.Result PreInscricao_Paga(long inscricaoID, long documentoID, decimal total)
        {
            try
            {
                // Invariant culture writes a total of 12.5 as "12.5", never "12,5", whatever the
                // server's culture is.
                var resposta = Task.Run(() => _client.PostAsync("PreInscricao/Paga?id=" + inscricaoID + "&documento=" + documentoID + "&total="
                                                                + total.ToString(System.Globalization.CultureInfo.InvariantCulture), new StringContent(""))).Result;
                return resposta.IsSuccessStatusCode ? QuabeLor.Core.Types.Result.NewOk("") : QuabeLor.Core.Types.Result.Error("Inovar: " + (int)resposta.StatusCode);
            }
            catch (Exception e)
            {
                return QuabeLor.Core.Types.Result.Error(e.GetBaseException().Message);
            }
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
