// Stand-in for Telerik Reporting: the Web API route registration (the routes under api/reports/ answer 501 Not Implemented,
// saying so) and the report processor, which renders no report (the report engine is not rebuilt here): its document is one
// page that says so.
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
    /// <summary>A rendered report: the document's bytes (no report here: a page that says so), its name and MIME type, and the errors.</summary>
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }
        public string DocumentName { get; set; }
        public string MimeType { get; set; }
        public string Extension { get; set; }
        public bool HasErrors { get { return Errors != null && Errors.Length > 0; } }
        public System.Exception[] Errors { get; set; }
    }

    /// <summary>Renders a report definition (.trdx). The engine is not part of this installation: every report renders to a
    /// one-page PDF that says so (an empty file can't be written to a response on Mono), with the error that says so.</summary>
    public class ReportProcessor
    {
        const string SemMotor = "The report engine is not part of this installation.";

        public RenderingResult RenderReport(string format, string reportFile, System.Collections.Hashtable deviceInfo, Parameter[] parameters)
        {
            return new RenderingResult
            {
                DocumentBytes = Pagina(SemMotor), DocumentName = System.IO.Path.GetFileNameWithoutExtension(reportFile), MimeType = "application/pdf", Extension = "pdf",
                Errors = new[] { new System.NotSupportedException(SemMotor) }
            };
        }

        /// <summary>A PDF of one A4 page with the line of text.</summary>
        static byte[] Pagina(string texto)
        {
            var conteudo = "BT /F1 12 Tf 50 780 Td (" + texto + ") Tj ET";
            var objectos = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + conteudo.Length + " >>\nstream\n" + conteudo + "\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new System.Text.StringBuilder("%PDF-1.4\n");
            var xref = new System.Text.StringBuilder("xref\n0 " + (objectos.Length + 1) + "\n0000000000 65535 f \n");
            for (var i = 0; i < objectos.Length; i++)
            {
                xref.Append(pdf.Length.ToString("D10") + " 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objectos[i]).Append("\nendobj\n");
            }
            var inicioXref = pdf.Length;
            pdf.Append(xref).Append("trailer << /Size " + (objectos.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + inicioXref + "\n%%EOF\n");
            return System.Text.Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
