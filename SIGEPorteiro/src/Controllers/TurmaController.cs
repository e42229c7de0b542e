using System.ComponentModel.Composition;
using System.Web.Mvc;
using SIGE.Business.Data;

namespace SIGEPorteiro.Controllers
{
    /// <summary>The classes of the active school year the gatehouse's search grids and the canteen's filters read ({ID, Name}).</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class TurmaController : Controller
    {
        public ActionResult GetTurmasActivas()
        {
            return Json(DOTurma.GetTurmasActivas().ToNamedItemList("AnoTurma", "TurmaID"), JsonRequestBehavior.AllowGet);
        }

        /// <summary>Those of a year of study (all without one).</summary>
        public ActionResult GetTurmas(long? anoId)
        {
            var query = DOTurma.GetTurmasActivas();
            if (anoId > 0) query.Where("tblTurma.refAno = @Ano").Parameters(new { Ano = anoId });
            return Json(query.ToNamedItemList("AnoTurma", "TurmaID"), JsonRequestBehavior.AllowGet);
        }
    }
}
