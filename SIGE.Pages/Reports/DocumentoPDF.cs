using System.Collections;
using System.Web;
using QuabeLor.Core.Enums;
using QuabeLor.Reports.Helpers;

namespace SIGE.Reports
{
    /// <summary>A document (invoice, receipt ...) as a PDF file.</summary>
    public class DocumentoPDF
    {
        public byte[] DocumentBytes { get; set; }
        public string Nome { get; set; }
        public string MimeType { get; set; }

        /// <summary>Renders the report Documento.trdx of the site's Reports folder for the document.</summary>
        public static DocumentoPDF GeraPDF(long documentoID, HttpRequestBase request)
        {
            var result = ReportsHelper.RenderReport(HttpContext.Current.Server.MapPath("~/Reports/"), "Documento.trdx", request,
                new Hashtable { { "FontEmbedding", "Full" } }, ReportFormat.PDF, new Telerik.Reporting.Parameter("DocumentoID", documentoID));
            return new DocumentoPDF { DocumentBytes = result.DocumentBytes, Nome = "Documento_" + documentoID + ".pdf", MimeType = result.MimeType };
        }
    }
}
