using System;
using System.Web.Configuration;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC.Attributes
{
    /// <summary>
    /// Lets the pages of the workstation's hardware interface (http://localhost:port, the port of the setting
    /// HardwareInterfaceLocalJsonPort, 12344 by default) call the portal from the browser: answers such an
    /// Origin with the CORS headers. Other origins get none.
    /// </summary>
    public class EnableCorsAttributesForHardwareInterfaceAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var origin = filterContext.HttpContext.Request.Headers["Origin"];
            Uri uri;
            if (origin != null && Uri.TryCreate(origin, UriKind.Absolute, out uri) && uri.IsLoopback
                && uri.Port.ToString() == (WebConfigurationManager.AppSettings["HardwareInterfaceLocalJsonPort"] ?? "12344"))
            {
                var response = filterContext.HttpContext.Response;
                response.AppendHeader("Access-Control-Allow-Origin", origin);
                response.AppendHeader("Access-Control-Allow-Credentials", "true");
                response.AppendHeader("Access-Control-Allow-Headers", "Content-Type, X-Requested-With");
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
