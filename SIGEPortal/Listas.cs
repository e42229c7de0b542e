using System.Web.Mvc;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGEPortal.Controllers
{
    /// <summary>The years of study (ID and name), for the applications' filters.</summary>
    [Authorize]
    public class AnoController : Controller
    {
        public ActionResult GetAnos()
        {
            return Json(App.DB2.Query<DOAno>().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The fee bands.</summary>
    [Authorize]
    public class EscaloesController : Controller
    {
        public ActionResult GetEscaloes()
        {
            return Json(App.DB2.Query<DOEscaloes>().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }
    }
}
