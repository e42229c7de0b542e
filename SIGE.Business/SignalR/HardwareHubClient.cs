using Microsoft.AspNet.SignalR.Client;

namespace SIGE.Business.SignalR
{
    /// <summary>A client of the school server's hub (HardwareHub) that calls its methods as a device would (e.g. a card read).</summary>
    public static class HardwareHubClient
    {
        static readonly object sync = new object();
        static HubConnection connection;
        static IHubProxy proxy;

        /// <summary>Connects to the hub of the site at that address (once; again when the connection dropped).</summary>
        public static void Start(string url)
        {
            lock (sync)
            {
                if (connection != null && connection.State == ConnectionState.Connected && connection.Url.StartsWith(url.TrimEnd('/')))
                    return;
                if (connection != null) connection.Dispose();
                connection = new HubConnection(url, "app=server");
                proxy = connection.CreateHubProxy("HardwareHub");
                connection.Start().Wait();
            }
        }

        public static void Invoke(string method, params object[] args)
        {
            proxy.Invoke(method, args).Wait();
        }
    }
}
