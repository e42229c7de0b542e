// Stand-in for Microsoft.Owin.Host.SystemWeb (not served): runs the site's OWIN start class ([assembly: OwinStartup]) on
// Microsoft.Owin's AppBuilder inside ASP.NET. The HttpModule (registered in Web.config) hands each request under the paths
// the start maps (/signalr) to the OWIN application after authentication, before MVC's routes, in an OWIN environment
// made from the HttpContext (no websockets), and ends the request there. What the application flushes reaches the client
// at once (server-sent events, a long poll's answer); once the client is gone, the request's owin.CallCancelled is
// cancelled and nothing more is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Compilation;
using Microsoft.Owin.Builder;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule
    {
        /// <summary>The paths the OWIN application serves; the others go on through ASP.NET.</summary>
        public const string PathPrefix = "/signalr";

        static readonly CancellationTokenSource AppDisposing = new CancellationTokenSource();
        static readonly Lazy<Func<IDictionary<string, object>, Task>> App =
            new Lazy<Func<IDictionary<string, object>, Task>>(BuildApp, LazyThreadSafetyMode.ExecutionAndPublication);

        // The request's thread waits for the OWIN application within the step: Mono's pipeline waits for the whole request
        // on that thread anyway, and an asynchronous step's answer called back from another thread just after the step's
        // call returned, before the pipeline's wait, was lost (the request never ended: a hub call's answer never came).
        // The step has no execution timeout, as a long poll waits up to 110 s for a message.
        public void Init(HttpApplication application)
        {
            application.PostAuthenticateRequest += (sender, e) =>
            {
                var context = ((HttpApplication)sender).Context;
                if (!IsOwinPath(context.Request)) return;
                context.Server.ScriptTimeout = int.MaxValue;
                Run(context).GetAwaiter().GetResult();
            };
        }

        public void Dispose()
        {
        }

        /// <summary>The start class's Configuration(IAppBuilder) (or the method the attribute names) on a new AppBuilder.</summary>
        static Func<IDictionary<string, object>, Task> BuildApp()
        {
            var startup = BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                .SelectMany(a => a.GetCustomAttributes(typeof(OwinStartupAttribute), false).Cast<OwinStartupAttribute>())
                .FirstOrDefault();
            if (startup == null) throw new InvalidOperationException("No assembly of the site has an OwinStartup attribute.");
            IAppBuilder app = new AppBuilder();
            app.Properties["host.AppName"] = HttpRuntime.AppDomainAppId;
            app.Properties["host.OnAppDisposing"] = AppDisposing.Token;
            AppDomain.CurrentDomain.DomainUnload += (s, e) => AppDisposing.Cancel();
            startup.StartupType.GetMethod(string.IsNullOrEmpty(startup.MethodName) ? "Configuration" : startup.MethodName, new[] { typeof(IAppBuilder) })
                .Invoke(Activator.CreateInstance(startup.StartupType), new object[] { app });
            return (Func<IDictionary<string, object>, Task>)app.Build(typeof(Func<IDictionary<string, object>, Task>));
        }

        static bool IsOwinPath(HttpRequest request)
        {
            var path = AppRelativePath(request);
            return path.Equals(PathPrefix, StringComparison.OrdinalIgnoreCase) || path.StartsWith(PathPrefix + "/", StringComparison.OrdinalIgnoreCase);
        }

        static string AppRelativePath(HttpRequest request)
        {
            return request.Path.Substring(PathBase(request).Length);
        }

        static string PathBase(HttpRequest request)
        {
            return request.ApplicationPath.TrimEnd('/');
        }

        static async Task Run(HttpContext context)
        {
            var request = context.Request;
            var requestHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in request.Headers.AllKeys)
                requestHeaders[name] = request.Headers.GetValues(name);
            var cancelled = CancellationTokenSource.CreateLinkedTokenSource(AppDisposing.Token);
            var env = new Dictionary<string, object>(StringComparer.Ordinal)
            {
                { "owin.Version", "1.0" },
                { "owin.CallCancelled", cancelled.Token },
                { "owin.RequestMethod", request.HttpMethod },
                { "owin.RequestScheme", request.Url.Scheme },
                { "owin.RequestPathBase", PathBase(request) },
                { "owin.RequestPath", AppRelativePath(request) },
                { "owin.RequestQueryString", request.Url.Query.TrimStart('?') },
                { "owin.RequestProtocol", request.ServerVariables["SERVER_PROTOCOL"] ?? "HTTP/1.1" },
                { "owin.RequestHeaders", requestHeaders },
                { "owin.RequestBody", request.InputStream },
                { "owin.ResponseHeaders", new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase) },
                { "server.User", context.User },
                { "server.RemoteIpAddress", request.UserHostAddress },
                { "server.LocalPort", request.Url.Port.ToString() },
                { "server.IsLocal", request.IsLocal },
                { "host.AppName", HttpRuntime.AppDomainAppId },
                { "System.Web.HttpContextBase", new HttpContextWrapper(context) },
            };
            var body = new ResponseStream(context, env, cancelled);
            env["owin.ResponseBody"] = body;
            using (new Timer(_ => body.CheckClient(), null, 1000, 1000))
                await App.Value(env);
            if (!cancelled.IsCancellationRequested) body.SendHeaders();
            context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>The answer's body: the status and headers the application set go out before its first byte; what it
        /// flushes goes to the client.</summary>
        class ResponseStream : Stream
        {
            readonly HttpContext _context;
            readonly IDictionary<string, object> _env;
            readonly CancellationTokenSource _cancelled;
            bool _headersSent;

            public ResponseStream(HttpContext context, IDictionary<string, object> env, CancellationTokenSource cancelled)
            {
                _context = context;
                _env = env;
                _cancelled = cancelled;
            }

            /// <summary>Cancels the request when its client has gone; true while it is there.</summary>
            public bool CheckClient()
            {
                lock (this)
                {
                    if (!_cancelled.IsCancellationRequested && !_context.Response.IsClientConnected) _cancelled.Cancel();
                    return !_cancelled.IsCancellationRequested;
                }
            }

            public void SendHeaders()
            {
                if (_headersSent) return;
                _headersSent = true;
                var response = _context.Response;
                object value;
                response.StatusCode = _env.TryGetValue("owin.ResponseStatusCode", out value) ? (int)value : 200;
                if (_env.TryGetValue("owin.ResponseReasonPhrase", out value) && value != null) response.StatusDescription = (string)value;
                foreach (var header in (IDictionary<string, string[]>)_env["owin.ResponseHeaders"])
                {
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) response.ContentType = header.Value.Last();
                    else if (!header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        foreach (var v in header.Value) response.AppendHeader(header.Key, v);
                }
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                lock (this)
                {
                    if (!CheckClient()) throw new IOException("The client has disconnected.");
                    SendHeaders();
                    _context.Response.OutputStream.Write(buffer, offset, count);
                }
            }

            public override void Flush()
            {
                lock (this)
                {
                    if (!CheckClient()) return;
                    SendHeaders();
                    _context.Response.Flush();
                }
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
