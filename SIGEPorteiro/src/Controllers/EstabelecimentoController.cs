using System.ComponentModel.Composition;
using System.Web.Mvc;
using SIGE.Business.Data;

namespace SIGEPorteiro.Controllers
{
    /// <summary>The establishments the users' consult grid filters by ({ID, Name}).</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class EstabelecimentoController : Controller
    {
        public ActionResult GetEstabelecimentos()
        {
            return Json(DOEstablecimento.GetAllNamedIten(), JsonRequestBehavior.AllowGet);
        }
    }
}
