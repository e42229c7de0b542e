// Stand-in for Microsoft.Owin.Cors (not served): the allow-all CORS policy. A request with an Origin header gets that
// origin allowed, with credentials; a preflight (OPTIONS with Access-Control-Request-Method) is answered here with the
// method and headers it asks for.
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        private CorsOptions() { }

        /// <summary>Any origin, method and header, with credentials.</summary>
        public static CorsOptions AllowAll { get; } = new CorsOptions();
    }

    internal class CorsMiddleware : OwinMiddleware
    {
        public CorsMiddleware(OwinMiddleware next, CorsOptions options) : base(next) { }

        public override Task Invoke(IOwinContext context)
        {
            string origin = context.Request.Headers.Get("Origin");
            if (string.IsNullOrEmpty(origin))
                return Next.Invoke(context);

            context.Response.Headers.Set("Access-Control-Allow-Origin", origin);
            context.Response.Headers.Set("Access-Control-Allow-Credentials", "true");
            string method = context.Request.Headers.Get("Access-Control-Request-Method");
            if (context.Request.Method == "OPTIONS" && !string.IsNullOrEmpty(method))
            {
                context.Response.Headers.Set("Access-Control-Allow-Methods", method);
                string headers = context.Request.Headers.Get("Access-Control-Request-Headers");
                if (!string.IsNullOrEmpty(headers))
                    context.Response.Headers.Set("Access-Control-Allow-Headers", headers);
                context.Response.StatusCode = 200;
                return Task.FromResult(0);
            }
            return Next.Invoke(context);
        }
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(typeof(CorsMiddleware), options);
        }
    }
}
