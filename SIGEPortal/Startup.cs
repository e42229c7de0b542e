using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Owin;
using Owin;
using SIGEPortal.Hubs;

[assembly: OwinStartup(typeof(SIGEPortal.Startup))]

namespace SIGEPortal
{
    /// <summary>
    /// The portal's OWIN start (run inside ASP.NET by Microsoft.Owin.Host.SystemWeb): the SignalR hub HardwareHub under
    /// /signalr, its hubs found in the hub's assembly alone (SignalRAssemblyLocator), each failing hub call logged (HubLogModule).
    /// </summary>
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            var locator = new SignalRAssemblyLocator();
            locator.AddAssemblyFromType<HardwareHub>();
            GlobalHost.DependencyResolver.Register(typeof(IAssemblyLocator), () => locator);
            GlobalHost.HubPipeline.AddModule(new HubLogModule());
            app.MapSignalR();
        }
    }
}
