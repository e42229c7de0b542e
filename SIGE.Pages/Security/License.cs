using System.Web.Mvc;
using SIGE.Business;

namespace SIGE.Pages
{
    /// <summary>
    /// Global filter: without a valid licence an action answers the SemLicencaValida page (its partial for AJAX)
    /// with the licence message. Anonymous actions (the sign-in page, the set-up actions) run, with the message in
    /// HttpContext.Items["Licenca"] for the sign-in form to show.
    /// </summary>
    public class CheckLicenseAttribute : ActionFilterAttribute
    {
        public const string SemLicencaValidaView = "~/Views/Shared/SemLicencaValida.cshtml";

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var status = LicenseChecker.GetLicenseStatus();
            if (status.Ok) return;
            if (filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true)
                || filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true))
            {
                filterContext.HttpContext.Items["Licenca"] = status.Message;
                return;
            }
            var viewData = new ViewDataDictionary(status.Message);
            filterContext.Result = filterContext.HttpContext.Request.IsAjaxRequest()
                ? (ActionResult)new PartialViewResult { ViewName = SemLicencaValidaView, ViewData = viewData }
                : new ViewResult { ViewName = SemLicencaValidaView, ViewData = viewData };
        }
    }
}
