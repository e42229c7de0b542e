using System.IO;
using System.Text;
using System.Web.Mvc;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace JalroDex.Controllers
{
    /// <summary>
    /// A user's digital business card (VCard/Index), shared by its address: the user of the card whose serial is the card's ID
    /// (as the app's GetVCard reads it), its photo and its contact as a .vcf (the route vcard/{file}.vcf). An unknown serial is not found.
    /// </summary>
    [AllowAnonymous]
    public class VCardController : Controller
    {
        static DOUtilizador Utilizador(string serial)
        {
            var cartao = string.IsNullOrEmpty(serial) ? null : DOCartao.GetBySerial(serial);
            return cartao == null ? null : cartao.Utilizador;
        }

        public ActionResult Index(string id)
        {
            var utilizador = Utilizador(id);
            if (utilizador == null) return HttpNotFound();
            ViewBag.VCardID = id;
            ViewBag.Nome = utilizador.NomeCompleto;
            ViewBag.Telemovel = utilizador.Telemovel;
            ViewBag.Email = utilizador.EmailUtilizador;
            return View("~/Views/VCard/Index.cshtml");
        }

        public ActionResult GetImage(string id)
        {
            var utilizador = Utilizador(id);
            var imagem = utilizador == null || !utilizador.refImagem.HasValue ? null : App.DB2.FindByKey<DOImagem>(utilizador.refImagem.Value, true);
            if (imagem == null || imagem.Imagem == null)
                return File(Path.Combine(Server.MapPath("~/Content/images"), "utilizador_foto_desconhecido.svg"), "image/svg+xml");
            return File(imagem.Imagem, "image/jpeg");
        }

        public ActionResult Read(string id, string file = null)
        {
            var utilizador = Utilizador(file ?? id);
            if (utilizador == null) return HttpNotFound();
            var vcf = "BEGIN:VCARD\r\nVERSION:3.0\r\nFN:" + utilizador.NomeCompleto + "\r\nTEL;TYPE=CELL:" + utilizador.Telemovel + "\r\nEMAIL:" + utilizador.EmailUtilizador + "\r\nEND:VCARD\r\n";
            return File(Encoding.UTF8.GetBytes(vcf), "text/vcard", (file ?? id) + ".vcf");
        }
    }
}
