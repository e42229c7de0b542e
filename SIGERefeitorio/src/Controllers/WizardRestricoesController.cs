/*
 * Returns the restrictions wizard form as a partial view to authorized users.
 */
using System.Web.Mvc;

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class WizardRestricoesController : Controller
    {

        public ActionResult Index()
        {
            return PartialView("_WizardRestricoesForm");
        }
    }
}
