using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Security;

namespace SIGE.Tests.Portal
{
    /// <summary>
    /// The portal's site folder (SIGEPortal/Site, as the build leaves it) copied to a temporary folder and hosted in
    /// its own application domain; requests go through HttpRuntime as the web server hands them on.
    /// </summary>
    public class PortalSite : IDisposable
    {
        public readonly string Root;
        readonly SiteHost _host;

        // each site's domain watches its files through inotify instances of its own, which it keeps after its tests: a run's
        // sites would pass the machine's limit of instances (128 by default), so the tests' sites watch none (Mono's setting).
        // The sites' requests, their hub clients' long polls (a thread each while they wait) and the tests share this process's
        // thread pool, whose few threads held by polls would hold the other requests back until their clients gave up.
        static PortalSite()
        {
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
            ThreadPool.SetMinThreads(100, 100);
        }

        public PortalSite(bool withLicenseFilter) : this(withLicenseFilter, "SIGEPortal", "/Home/GetVersion")
        {
        }

        /// <summary>The site folder of a part (e.g. JalroDex), started by a first request to <paramref name="warmUp"/>.</summary>
        public PortalSite(bool withLicenseFilter, string part, string warmUp, Action<string> prepare = null)
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            Root = TestUtil.TempDir();
            Copy(Path.Combine(repo.FullName, part, "Site"), Root);
            File.Copy(typeof(PortalSite).Assembly.Location, Path.Combine(Root, "bin", Path.GetFileName(typeof(PortalSite).Assembly.Location)), true);
            if (prepare != null) prepare(Root); // (e.g. a setting of the copied Web.config)
            _host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", Root);
            _host.Start(withLicenseFilter, warmUp);
        }

        static void Copy(string from, string to)
        {
            foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }

        /// <summary>A request; <paramref name="cookie"/> is a Cookie header to send (e.g. one a former answer set).</summary>
        public Response Get(string url, bool ajax = false, bool signedIn = false, string cookie = null)
        {
            return _host.Send("GET", url, null, ajax, signedIn, cookie);
        }

        public Response Post(string url, string form, bool signedIn = false, string cookie = null, string contentType = null)
        {
            return _host.Send("POST", url, form, false, signedIn, cookie, contentType == null ? null : new[] { "Content-Type: " + contentType });
        }

        /// <summary>A static method of a type (assembly-qualified name) run in the site's domain.</summary>
        public object Call(string type, string method, params object[] args)
        {
            return _host.Call(type, method, args);
        }

        /// <summary>A request as an outside system sends it to an API: its headers ("Name: value"), a JSON body when given, over
        /// https when <paramref name="https"/> (the request is secure, as the web server hands on a TLS one).</summary>
        public Response Api(string method, string url, string json = null, bool https = false, params string[] headers)
        {
            return _host.Send(method, url, json, false, false, null, headers, https);
        }

        HttpListener _listener;

        /// <summary>
        /// The site served over HTTP on a free local port, as a web server hands requests on; its base address. Each answer
        /// goes back whole, so a SignalR client of it uses long polling.
        /// </summary>
        public string Serve()
        {
            lock (this)
            {
                if (_listener != null) return _listener.Prefixes.First();
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                var port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                _listener = new HttpListener();
                _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                _listener.Start();
                new Thread(() =>
                {
                    while (_listener.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = _listener.GetContext(); } catch (HttpListenerException) { return; }
                        ThreadPool.QueueUserWorkItem(_ => Forward(context));
                    }
                }) { IsBackground = true }.Start();
                return _listener.Prefixes.First();
            }
        }

        void Forward(HttpListenerContext context)
        {
            using (var response = context.Response)
            {
                string body = null;
                if (context.Request.HasEntityBody)
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var answer = _host.Send(context.Request.HttpMethod, context.Request.RawUrl, body, false, false, context.Request.Headers["Cookie"]);
                response.StatusCode = answer.Status;
                response.KeepAlive = false; // (one request a connection: a kept connection may close under the client's next request)
                foreach (var header in answer.Headers.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Split(new[] { ": " }, 2, StringSplitOptions.None)))
                    if (header[0] == "Content-Type") response.ContentType = header[1];
                    else if (header[0] == "Set-Cookie" || header[0] == "Location") response.AppendHeader(header[0], header[1]);
                var bytes = Encoding.UTF8.GetBytes(answer.Body);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            if (_listener != null) _listener.Close();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    [Serializable]
    public class Response
    {
        public int Status;
        public string Body;
        /// <summary>The answer's headers, one "Name: value" a line.</summary>
        public string Headers;
        public override string ToString() { return Status + " " + Body; }
    }

    /// <summary>Lives in the site's application domain.</summary>
    public class SiteHost : MarshalByRefObject
    {
        string _authCookie;

        public override object InitializeLifetimeService() { return null; }

        /// <summary>Runs the application's start (the first request), then, for tests of the jobs the licence check
        /// guards, removes that one global filter.</summary>
        public void Start(bool withLicenseFilter, string warmUp)
        {
            Send("GET", warmUp, null, false, false, null);
            if (!withLicenseFilter)
                foreach (var filter in GlobalFilters.Filters.Where(f => f.Instance is SIGE.Pages.CheckLicenseAttribute).ToList())
                    GlobalFilters.Filters.Remove(filter.Instance);
            var ticket = new FormsAuthenticationTicket(1, "teste", DateTime.Now, DateTime.Now.AddHours(1), false,
                                                       "{\"UserId\":1,\"OperadorId\":null,\"Name\":\"teste\"}");
            _authCookie = "AUTH=" + FormsAuthentication.Encrypt(ticket);
        }

        /// <summary>A static method of the site's own copy of a type (e.g. a stand-in's state, which the site's domain holds).</summary>
        public object Call(string type, string method, params object[] args)
        {
            return Type.GetType(type, true).GetMethod(method).Invoke(null, args);
        }

        public Response Send(string method, string url, string form, bool ajax, bool signedIn, string cookie, string[] apiHeaders = null, bool https = false)
        {
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (ajax) headers["X-Requested-With"] = "XMLHttpRequest";
            if (signedIn || cookie != null) headers["Cookie"] = cookie ?? _authCookie;
            if (form != null) headers["Content-Type"] = apiHeaders == null ? "application/x-www-form-urlencoded" : "application/json";
            foreach (var header in apiHeaders ?? new string[0])
                headers[header.Substring(0, header.IndexOf(':'))] = header.Substring(header.IndexOf(':') + 1).Trim();
            var worker = new Worker(method, url, form == null ? null : Encoding.UTF8.GetBytes(form), headers, https);
            HttpRuntime.ProcessRequest(worker);
            worker.Done.Wait(TimeSpan.FromSeconds(150)); // (a SignalR long poll waits up to 110 s for a message)
            return new Response { Status = worker.Status, Body = Encoding.UTF8.GetString(worker.Output.ToArray()), Headers = worker.Headers.ToString() };
        }
    }

    /// <summary>One request as the web server hands it to ASP.NET, and its answer.</summary>
    class Worker : HttpWorkerRequest
    {
        readonly string _method, _path, _query;
        readonly byte[] _body;
        readonly Dictionary<string, string> _headers;
        public readonly MemoryStream Output = new MemoryStream();
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
        public int Status = 200;
        public readonly StringBuilder Headers = new StringBuilder();

        readonly bool _https;

        public Worker(string method, string url, byte[] body, Dictionary<string, string> headers, bool https = false)
        {
            _method = method;
            _https = https;
            var q = url.IndexOf('?');
            _path = q < 0 ? url : url.Substring(0, q);
            _query = q < 0 ? "" : url.Substring(q + 1);
            _body = body;
            _headers = headers;
            if (body != null) _headers["Content-Length"] = body.Length.ToString();
        }

        public override string GetUriPath() { return _path; }
        public override string GetQueryString() { return _query; }
        public override byte[] GetQueryStringRawBytes() { return Encoding.ASCII.GetBytes(_query); }
        public override string GetRawUrl() { return _query.Length == 0 ? _path : _path + "?" + _query; }
        public override string GetHttpVerbName() { return _method; }
        public override string GetHttpVersion() { return "HTTP/1.0"; } // (whole answers: no chunks when the site flushes)
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override int GetRemotePort() { return 50000; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return 80; }
        public override string GetServerName() { return "localhost"; }
        public override bool IsSecure() { return _https; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePath() { return _path; }
        public override string GetFilePathTranslated() { return Path.Combine(HttpRuntime.AppDomainAppPath, _path.TrimStart('/')); }
        public override string GetPathInfo() { return ""; }
        public override string MapPath(string virtualPath) { return Path.Combine(HttpRuntime.AppDomainAppPath, virtualPath.TrimStart('~', '/')); }
        public override string GetKnownRequestHeader(int index) { return GetUnknownRequestHeader(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { string v; return _headers.TryGetValue(name, out v) ? v : null; }
        public override string[][] GetUnknownRequestHeaders()
        {
            return _headers.Where(h => GetKnownRequestHeaderIndex(h.Key) < 0).Select(h => new[] { h.Key, h.Value }).ToArray();
        }
        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetTotalEntityBodyLength() { return _body == null ? 0 : _body.Length; }
        public override int GetPreloadedEntityBodyLength() { return GetTotalEntityBodyLength(); }
        public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
        public override void SendUnknownResponseHeader(string name, string value) { Headers.Append(name).Append(": ").Append(value).Append('\n'); }
        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            var bytes = File.ReadAllBytes(filename);
            Output.Write(bytes, (int)offset, (int)(length < 0 ? bytes.Length - offset : length));
        }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }
    }
}
