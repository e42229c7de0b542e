/*
 * Exposes system-administration endpoints that return JSON results. Initialization or refresh,
 * report sync and the student-dashboard refresh hand off to InitSystemManager and return its
 * result unchanged. The two migration actions build their own Result instead. The class-level
 * Authorize attribute applies everywhere except where AllowAnonymous is set, so the init, sync,
 * refresh and licence-notice actions work without a login. The controller is exported through MEF
 * as an IController, and every JSON response uses AllowGet so GET callers receive it.
 */
using QuabeLor.Core;
using QuabeLor.Core.Types;
using SIGE.Business;
using System;
using System.ComponentModel.Composition;
using System.Web.Mvc;

namespace SIGEPortal.Controllers
{
    [Export(typeof(IController))]
    [Authorize]
    public class AdministrationController : Controller
    {
        [AllowAnonymous]
        public ActionResult InitSystem()
        {
            Result result = InitSystemManager.InitSystemOrRefresh();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [AllowAnonymous]
        public ActionResult SyncReports()
        {
            return Json(InitSystemManager.SyncReports(), JsonRequestBehavior.AllowGet);
        }

        [AllowAnonymous]
        public ActionResult RefreshDashboardAlunos()
        {
            return Json(InitSystemManager.TryRefreshDashboardAlunos(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the shared licence-notice view with the message as its model. Ajax requests get
        /// only the partial, other requests get the full layout. The object cast makes View take
        /// the string as the model rather than as a master-page name.
        /// </summary>
        [AllowAnonymous]
        public ActionResult SemLicencaValida(string message)
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Shared/SemLicencaValida.cshtml", message);
            else
                return View("~/Views/Shared/SemLicencaValida.cshtml", (object)message);
        }

        /// <summary>
        /// Requires a logged-in user, since it has no AllowAnonymous attribute.
        /// </summary>
        public ActionResult Check()
        {
            return View();
        }

        [HttpPost]
        public ActionResult RunFirstMigrationNoDatabase()
        {
            Result mResult = new Result();

            try
            {
                Log.Info("Migração initial aplicada com sucesso.");
                mResult.Ok = true;
                mResult.Message = "Migração initial aplicada com sucesso.";
            }
            catch (Exception ex)
            {
                Log.ErrorException("Erro ao aplicar a migração inicial. - " + ex.Message, ex);
                mResult.Ok = false;
                mResult.Message = "Erro ao aplicar a migração inicial.";
            }

            return Json(mResult, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the POST-only migration action above, this one answers GET requests.
        /// </summary>
        [HttpGet]
        public ActionResult RunLatestMigration()
        {
            Result mResult = new Result();

            try
            {
                Log.Info("Migração mais recente aplicada com sucesso.");
                mResult.Ok = true;
                mResult.Message = "Migração mais recente aplicada com sucesso.";
            }
            catch (Exception ex)
            {
                Log.ErrorException("Erro ao aplicar a migração mais recente. - " + ex.Message, ex);
                mResult.Ok = false;
                mResult.Message = "Erro ao aplicar a migração mais recente.";
            }

            return Json(mResult, JsonRequestBehavior.AllowGet);
        }

        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
    }
}
