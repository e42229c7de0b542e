/*
 * Exposes portal news items and their pictures to the app. GetNoticias returns the items that are
 * valid now, each with a refImagem. A client passes that value to GetImagem to download the
 * picture as a JPEG attachment.
 */
using Magic;
using MagicAPI.Models;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Http.Headers;

namespace MagicAPI.Controllers
{
    public class NoticiasController : ApiController
    {
        [ApiSecurity]
        public List<ApiNoticia> GetNoticias()
        {
            // Keeps items for portal location key 5 that either have no validity window or whose
            // window contains the current server date. Columns are aliased to match the ApiNoticia
            // fields.
            return App.DB2.Query<DOInformacaoPortal>()
                .Where("refPortalChaveLocalizacao = 5 AND (TemValidade = 0 or ( DataInicio <= GETDATE() and DataFim >= GETDATE()))").Columns(new string[] {"ID", "Titulo", "Conteudo as Texto", "refImagem", "DataInicio as Data"}).ToList<ApiNoticia>();
        }

        [ApiSecurity]
        public HttpResponseMessage GetImagem(long imagemID)
        {
            DOImagem foto = App.DB2.Query<DOImagem>().Where("Tipo = 2 and ImagemID = @ID").Parameters(new { ID = imagemID }).FirstOrDefault(); ;
            if (foto == null)
                return new HttpResponseMessage(HttpStatusCode.NotFound);

            MemoryStream stream = new MemoryStream();
            // The stored image is re-encoded as JPEG into memory whatever its source format. Its
            // bytes are copied into the response before the stream is closed.
            foto.Foto.Save(stream, ImageFormat.Jpeg);
            stream.Position = 0;

            HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
            result.Content = new ByteArrayContent(stream.ToArray());
            stream.Close();

            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/jpeg");
            result.Content.Headers.Add("content-disposition", "attachment; filename=\"imagem.jpg\"");

            return result;
        }        
    }
}
