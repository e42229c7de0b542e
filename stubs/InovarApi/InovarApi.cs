// Stand-in for the Inovar API, the school management system's server that the setting UrlApiInovar points at; it is not
// part of this code. It answers the connection test the integration calls, GET <base>/TestaLigacao, and the pre-inscriptions'
// billing: GET <base>/PreInscricao/DadosFaturar?id= (the billing data a test gave it with PreInscricao, as JSON; 404 for
// another) and POST <base>/PreInscricao/Paga?id=&documento=&total= (recorded in Pagas). Each answers 401 unless the headers
// apikey and NIF are the key it shares with the school and the school's tax number; any other path 404.
// mono InovarApi.exe <port> <key> <NIF>   (then UrlApiInovar http://127.0.0.1:<port>/api)
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Threading;

namespace InovarApi
{
    public class InovarServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _chave, _nif;
        readonly ConcurrentDictionary<long, string> _preInscricoes = new ConcurrentDictionary<long, string>();
        /// <summary>The payments Inovar was told of: "id documento total" (total with a dot).</summary>
        public readonly ConcurrentQueue<string> Pagas = new ConcurrentQueue<string>();

        /// <summary>The billing data (JSON: Nif, Nome, Morada, CodigoPostal, Localidade) of the pre-inscription.</summary>
        public void PreInscricao(long id, string dadosJson)
        {
            _preInscricoes[id] = dadosJson;
        }

        public InovarServer(int port, string chave, string nif)
        {
            _chave = chave;
            _nif = nif;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                using (var response = context.Response)
                {
                    var request = context.Request;
                    var caminho = request.Url.AbsolutePath.TrimEnd('/');
                    var autorizado = request.Headers["apikey"] == _chave && request.Headers["NIF"] == _nif;
                    long id;
                    string dados;
                    if (request.HttpMethod == "GET" && caminho.EndsWith("/TestaLigacao", StringComparison.OrdinalIgnoreCase))
                        response.StatusCode = autorizado ? 200 : 401;
                    else if (request.HttpMethod == "GET" && caminho.EndsWith("/PreInscricao/DadosFaturar", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!autorizado) response.StatusCode = 401;
                        else if (!long.TryParse(request.QueryString["id"], out id) || !_preInscricoes.TryGetValue(id, out dados)) response.StatusCode = 404;
                        else
                        {
                            var bytes = Encoding.UTF8.GetBytes(dados);
                            response.ContentType = "application/json";
                            response.OutputStream.Write(bytes, 0, bytes.Length);
                        }
                    }
                    else if (request.HttpMethod == "POST" && caminho.EndsWith("/PreInscricao/Paga", StringComparison.OrdinalIgnoreCase))
                    {
                        response.StatusCode = autorizado ? 200 : 401;
                        if (autorizado) Pagas.Enqueue(request.QueryString["id"] + " " + request.QueryString["documento"] + " " + request.QueryString["total"]);
                    }
                    else
                        response.StatusCode = 404;
                }
            }
        }

        public static void Main(string[] args)
        {
            using (new InovarServer(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine("Inovar API on http://127.0.0.1:" + args[0] + "/api (key " + args[1] + ", NIF " + args[2] + "); runs until stopped (Ctrl-C).");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
