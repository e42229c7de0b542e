// Stand-in for Telerik Reporting: the Web API route registration (the routes under api/reports/ answer 501 Not Implemented,
// saying so) and the report processor, which renders no document (the report engine is not rebuilt here).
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

namespace Telerik.Reporting
{
    /// <summary>A named value a report takes.</summary>
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }
}

namespace Telerik.Reporting.Processing
{
    /// <summary>A rendered report: the document's bytes (none here: no report engine), its name and MIME type, and the errors.</summary>
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public string MimeType { get; set; }
        public string Extension { get; set; }
        public bool HasErrors { get { return Errors != null && Errors.Length > 0; } }
        public System.Exception[] Errors { get; set; }
    }

    /// <summary>Renders a report definition (.trdx). The engine is not part of this installation: every report renders to an
    /// empty document with the error that says so.</summary>
    public class ReportProcessor
    {
        public RenderingResult RenderReport(string format, string reportFile, System.Collections.Hashtable deviceInfo, Parameter[] parameters)
        {
            return new RenderingResult
            {
                DocumentBytes = new byte[0], DocumentName = System.IO.Path.GetFileNameWithoutExtension(reportFile), MimeType = "application/pdf", Extension = "pdf",
                Errors = new[] { new System.NotSupportedException("The report engine is not part of this installation.") }
            };
        }
    }
}
