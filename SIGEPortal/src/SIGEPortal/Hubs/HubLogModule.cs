/*
 * Writes every exception raised by an incoming hub method call to NLog.
 */
using QuabeLor.Core.DataObjects;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using SIGE.Business.Apps;
using SIGE.Pages.Filters;
using System.Collections.Concurrent;
using System.Web;

namespace SIGEPortal.Hubs {
    public class HubLogModule : HubPipelineModule
    {
        NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        protected override void OnIncomingError(ExceptionContext exceptionContext, IHubIncomingInvokerContext invokerContext)
        {
            Log.Error(exceptionContext.Error);
            // Passes the error on, so SignalR's default error handling still runs.
            base.OnIncomingError(exceptionContext, invokerContext);
        }
    }
}
