using System.ComponentModel.Composition;
using System.Web.Mvc;
using SIGE.Business.Data;

namespace SIGEPorteiro.Controllers
{
    /// <summary>The classes of the active school year the gatehouse's search grids filter by ({ID, Name}).</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class TurmaController : Controller
    {
        public ActionResult GetTurmasActivas()
        {
            return Json(DOTurma.GetTurmasActivas().ToNamedItemList("AnoTurma", "TurmaID"), JsonRequestBehavior.AllowGet);
        }
    }
}
