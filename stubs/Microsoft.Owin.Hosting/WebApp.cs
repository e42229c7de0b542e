// Stand-in for Microsoft.Owin.Hosting (not served): starts an OWIN application, built by the startup class's
// Configuration(IAppBuilder) on Microsoft.Owin's AppBuilder, on the HttpListener server of this folder.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Owin.Builder;
using Microsoft.Owin.Host.HttpListener;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        public static IDisposable Start<TStartup>(string url)
        {
            return Start<TStartup>(new StartOptions(url));
        }

        public static IDisposable Start<TStartup>(StartOptions options)
        {
            IAppBuilder app = new AppBuilder();
            object startup = Activator.CreateInstance(typeof(TStartup));
            typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) }).Invoke(startup, new object[] { app });
            var appFunc = (Func<IDictionary<string, object>, Task>)app.Build(typeof(Func<IDictionary<string, object>, Task>));
            return new OwinHttpListener(appFunc, options.Urls);
        }
    }
}
