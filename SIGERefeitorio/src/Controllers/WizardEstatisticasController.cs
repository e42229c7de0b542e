/*
 * Returns the statistics wizard form as a partial view to authorized users.
 */
using System.Web.Mvc;

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class WizardEstatisticasController : Controller
    {

        public ActionResult Index()
        {
            return PartialView("_WizardEstatisticasForm");
        }
    }
}
