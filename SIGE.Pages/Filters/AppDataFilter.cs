using System;
using System.Web;
using Microsoft.AspNet.SignalR.Hubs;
using QuabeLor.Core.Models;
using SIGE.Business.Apps;

namespace SIGE.Pages.Filters
{
    /// <summary>
    /// An attribute of a SignalR hub: before each call of its methods, the signed-in operator and workstation of the call's
    /// request (its AUTH and hostname cookies, which Application_AuthenticateRequest reads into the request's user) become
    /// App.Operador, App.HostName and App.Posto, as AcquireRequestState does for the pages (hub requests have no session); a
    /// workstation's service (machineName) is no one at its posto.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AppDataFilter : Attribute, IAuthorizeHubMethodInvocation
    {
        public bool AuthorizeHubMethodInvocation(IHubIncomingInvokerContext hubIncomingInvokerContext, bool appliesToMethod)
        {
            var context = hubIncomingInvokerContext.Hub.Context;
            var identity = context.User == null ? null : context.User.Identity as SigeWebIdentity;
            if (HttpContext.Current == null) return true;
            if (identity != null)
                App.SessionProvider.SetOperador(identity.UserInfo);
            else if (context.QueryString["machineName"] != null)
                App.SessionProvider.SetOperador(new UserInfo { HostName = context.QueryString["machineName"] });
            return true;
        }
    }
}
