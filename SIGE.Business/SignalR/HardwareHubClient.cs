using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using QuabeLor.Core.Utils;

namespace SIGE.Business.SignalR
{
    /// <summary>
    /// The server's own client of the site's hub HardwareHub (app "server"): it calls hub methods as a device would (e.g. a
    /// card read reported by the users' app). Start connects once (again when the connection was lost or the site moved).
    /// </summary>
    public static class HardwareHubClient
    {
        static readonly object Lock = new object();
        static HubConnection _connection;
        static IHubProxy _hub;
        static string _url;

        /// <summary>Connects to the hub of the site at <paramref name="url"/> (its base address); a site whose hub runs in another
        /// site (the users' portal: the back office's) names that one in its setting SignalrBaseAddress, which is then dialled.</summary>
        public static void Start(string url)
        {
            url = ConfigUtils.GetValue("SignalrBaseAddress", url);
            lock (Lock)
            {
                if (_connection != null && _connection.State == ConnectionState.Connected && _url == url) return;
                if (_connection != null) _connection.Stop();
                _connection = new HubConnection(url, new Dictionary<string, string> { { "app", "server" }, { "machineName", Environment.MachineName } });
                _hub = _connection.CreateHubProxy("HardwareHub");
                _url = url;
                _connection.Start().Wait();
            }
        }

        /// <summary>Calls the hub's method with the arguments.</summary>
        public static Task Invoke(string method, params object[] args)
        {
            return _hub.Invoke(method, args);
        }
    }
}
