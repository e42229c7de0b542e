/*
 * Turns a Telerik report rendering into the HTTP reply of the accounting controller. A good
 * rendering becomes a 200 file download whose content type and extension come from the rendering
 * itself. A failed or empty one becomes a 500 with a short text.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Telerik.Reporting.Processing;

namespace ElteTec.Controllers
{
    public partial class ContabilidadeController
    {
        /// <summary>The rendered report as a PDF attachment; 500 with the engine's errors when it rendered none.</summary>
        HttpResponseMessage GetFileResponse(RenderingResult renderingResult)
        {
            // A rendering with no errors but zero bytes still counts as a failure. Only the first
            // engine error's message is sent back; with no errors, the fixed empty-report text is
            // used.
            if (renderingResult.HasErrors || renderingResult.DocumentBytes == null || renderingResult.DocumentBytes.Length == 0)
                return Request.CreateResponse(HttpStatusCode.InternalServerError, renderingResult.HasErrors ? renderingResult.Errors[0].Message : "Relatório vazio");
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(renderingResult.DocumentBytes) };
            // The download name is DocumentName, a dot, then Extension, so a document named
            // Balancete rendered with extension pdf downloads as Balancete.pdf.
            response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = renderingResult.DocumentName + "." + renderingResult.Extension };
            response.Content.Headers.ContentType = new MediaTypeHeaderValue(renderingResult.MimeType);
            return response;
        }
    }
}
