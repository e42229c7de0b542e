/*
 * Serves the error pages, exported through MEF. It has no Authorize attribute, so anonymous users
 * see them too. Before any action runs, it sets the selected app to -1000 cast to AppIDs. Index
 * logs the stack trace of the server's last error when one exists.
 */
using QuabeLor.Core;
using SIGE.Business;
using SIGE.Business.Enums;
using SIGE.Pages;
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;

namespace SIGEPortal.Controllers
{
    [Export(typeof(IController))]
    public class ErrorController : Controller
    {
        public ActionResult Index()
        {
            // Both null checks let the page still render when there is no server context or no
            // pending error.
            if(Server != null && Server.GetLastError() != null) 
                Log.Error(Server.GetLastError().StackTrace);
            return View();
        }

        public ActionResult Error404()
        {
            return View();
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            AppManager.SetAppSelected((AppIDs)(-1000));
            base.OnActionExecuting(filterContext);
        }

        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
    }
}
