/*
 * Forces a new login when an authorized request arrives with a session that is new or has lost its
 * "Idioma" value. Before each action it is applied to, it skips the sigept area, unprotected
 * actions and controllers whose name contains "account". Otherwise it signs the user out, abandons
 * the session and redirects to the login page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;

namespace JalroDex.Filters
{
    public class SessionTimeOutFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            string area = "";

            if (filterContext.RouteData.DataTokens.ContainsKey("area"))
                area = filterContext.RouteData.DataTokens["area"].ToString();

            // The comparison is case-insensitive, and routes without an area token fall through
            // with an empty string.
            if (area.ToLower() == "sigept")
                return;

            //O atributo não pode ser aplicado no LOG OFF.
            var controller = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName.ToLower();

            // The check runs only when the action carries Authorize without AllowAnonymous and the
            // controller itself also carries Authorize.
            if (!(!filterContext.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), true).Any() &&
                 filterContext.ActionDescriptor.GetCustomAttributes(typeof(AuthorizeAttribute), true).Any()) ||
                 !filterContext.ActionDescriptor.ControllerDescriptor.GetCustomAttributes(typeof(AuthorizeAttribute), true).Any())
            {
                base.OnActionExecuting(filterContext);
                return;
            }
            

            if (!controller.Contains("account") )
            {


                HttpSessionStateBase session = filterContext.HttpContext.Session;
                object language = session["Idioma"];


                // This reduces to "language missing or session new", so a restarted session and
                // one that has lost its language value are both treated as expired.
                if ((language == null && !session.IsNewSession) || session.IsNewSession)
                {
                    
                    FormsAuthentication.SignOut();
                    session.Abandon();

                    var urlHelper = new UrlHelper(filterContext.RequestContext);
                    string redirectUrl = urlHelper.Content("~/Account/Login");
                    // Passing true ends the response here, so neither the action nor the base call
                    // below runs.
                    filterContext.HttpContext.Response.Redirect(redirectUrl, true);
                }
                

            }


            base.OnActionExecuting(filterContext);
        }
    }

}
