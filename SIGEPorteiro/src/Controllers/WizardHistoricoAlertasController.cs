/*
 * Returns the _HistoricoAlertasWizardForm partial view with no model; the single action needs an
 * authenticated user, and the action only reads session state.
 */
using System.Web.SessionState;
using System.Web.UI;
using NLog;
using SIGE.Business.Data;
using SIGEPorteiro.Models.Wizards;
using System;
using System.ComponentModel.Composition;
using System.Web;
using System.Web.Mvc;


namespace SIGEPorteiro.Controllers
{
    [Authorize()]
    [SessionState(SessionStateBehavior.ReadOnly)]
    [Export(typeof(IController))]
    public class WizardHistoricoAlertasController : Controller
    {
        Logger Log = LogManager.GetCurrentClassLogger();

        public ActionResult Index()
        {
            return PartialView("_HistoricoAlertasWizardForm");
        }
    }
}
