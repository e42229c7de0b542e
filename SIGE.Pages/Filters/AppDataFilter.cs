using System;
using System.Web;
using Microsoft.AspNet.SignalR.Hubs;
using SIGE.Business.Apps;

namespace SIGE.Pages.Filters
{
    /// <summary>
    /// An attribute of a SignalR hub: before each call of its methods, the signed-in operator and workstation of the call's
    /// request (its AUTH and hostname cookies, which Application_AuthenticateRequest reads into the request's user) become
    /// App.Operador, App.HostName and App.Posto, as AcquireRequestState does for the pages (hub requests have no session).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AppDataFilter : Attribute, IAuthorizeHubMethodInvocation
    {
        public bool AuthorizeHubMethodInvocation(IHubIncomingInvokerContext hubIncomingInvokerContext, bool appliesToMethod)
        {
            var user = hubIncomingInvokerContext.Hub.Context.User;
            var identity = user == null ? null : user.Identity as SigeWebIdentity;
            if (identity != null && HttpContext.Current != null)
                App.SessionProvider.SetOperador(identity.UserInfo);
            return true;
        }
    }
}
