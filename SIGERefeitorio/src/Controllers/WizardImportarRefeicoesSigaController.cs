/*
 * Returns the wizard form for importing Siga meals as a partial view, for authorized users only.
 */
using System.Web.Mvc;

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class WizardImportarRefeicoesSigaController  : Controller
    {
        public ActionResult Index()
        {
            return PartialView("_WizardImportarRefeicoesSigaForm");
        }
    }
}
