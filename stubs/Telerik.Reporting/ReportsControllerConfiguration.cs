// Stand-in for Telerik Reporting's Web API route registration. The report engine is not rebuilt here:
// the routes under api/reports/ are registered and answer 501 Not Implemented, saying so.
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Telerik.Reporting.Services.WebApi
{
    public static class ReportsControllerConfiguration
    {
        public static void RegisterRoutes(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute("TelerikReportsApi", "api/reports/{*path}", null, null, new NoReportEngineHandler());
        }

        private class NoReportEngineHandler : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotImplemented)
                {
                    Content = new StringContent("The report engine is not part of this installation.")
                });
            }
        }
    }
}
