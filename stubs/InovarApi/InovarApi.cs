// Stand-in for the Inovar API, the school management system's server that the setting UrlApiInovar points at; it is not
// part of this code. It answers only the connection test the integration calls, GET <base>/TestaLigacao: 200 when the
// headers apikey and NIF are the key it shares with the school and the school's tax number, 401 otherwise; any other
// path 404.  mono InovarApi.exe <port> <key> <NIF>   (then UrlApiInovar http://127.0.0.1:<port>/api)
using System;
using System.Net;
using System.Threading;

namespace InovarApi
{
    public class InovarServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _chave, _nif;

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
                    if (request.HttpMethod != "GET" || !request.Url.AbsolutePath.TrimEnd('/').EndsWith("/TestaLigacao", StringComparison.OrdinalIgnoreCase))
                        response.StatusCode = 404;
                    else
                        response.StatusCode = request.Headers["apikey"] == _chave && request.Headers["NIF"] == _nif ? 200 : 401;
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
