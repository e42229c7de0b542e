using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Transports;
using Newtonsoft.Json.Linq;

namespace SIGE.Tests.Portal
{
    /// <summary>
    /// A client of the site's hub HardwareHub, as a workstation's hardware service (app, machineName) or a browser's page
    /// (app=browser, its hostname and AUTH cookies) or an AccessIO door controller (Identificador) connects; it keeps what the
    /// hub sends it.
    /// </summary>
    sealed class HubClient : IDisposable
    {
        public readonly HubConnection Connection;
        public readonly IHubProxy Hub;
        readonly List<JObject> _received = new List<JObject>();

        public HubClient(string url, string app, string machineName = null, string hostname = null, string authCookie = null, string callerMachineName = null,
                         string identificador = null)
        {
            var query = new Dictionary<string, string> { { "app", app } };
            if (machineName != null) query["machineName"] = machineName;
            if (identificador != null) query["Identificador"] = identificador;
            Connection = new HubConnection(url, query) { CookieContainer = new CookieContainer() };
            // (a client process opens 2 connections a server by default: the clients' long polls would hold the sends back)
            ServicePointManager.FindServicePoint(new Uri(url)).ConnectionLimit = 100;
            if (hostname != null) Connection.CookieContainer.Add(new Uri(url), new Cookie("hostname", hostname));
            if (authCookie != null) Connection.CookieContainer.Add(new Uri(url), new Cookie("AUTH", authCookie.Substring("AUTH=".Length)));
            Hub = Connection.CreateHubProxy("HardwareHub");
            if (callerMachineName != null) Hub["machineName"] = callerMachineName;
            Connection.Received += data =>
            {
                var message = JToken.Parse(data) as JObject;
                if (message != null && message["M"] != null) lock (_received) _received.Add(message);
            };
            for (var tries = 1; ; tries++) // (under a loaded machine the in-process listener may drop a negotiation)
                try { Connection.Start(new LongPollingTransport()).Wait(); break; }
                catch (AggregateException) when (tries < 3) { Thread.Sleep(500); }
        }

        public T Call<T>(string method, params object[] args)
        {
            return Hub.Invoke<T>(method, args).Result;
        }

        public void Call(string method, params object[] args)
        {
            Hub.Invoke(method, args).Wait();
        }

        /// <summary>The arguments of the first call of <paramref name="method"/> the hub sent (whose arguments match), waited
        /// for; null when none came.</summary>
        public JArray WaitFor(string method, Func<JArray, bool> match = null, int milliseconds = 10000)
        {
            for (var start = DateTime.Now; ; Thread.Sleep(50))
            {
                var found = Received(method, match).FirstOrDefault();
                if (found != null || DateTime.Now - start > TimeSpan.FromMilliseconds(milliseconds)) return found;
            }
        }

        /// <summary>The arguments of each call of <paramref name="method"/> the hub sent so far (whose arguments match).</summary>
        public List<JArray> Received(string method, Func<JArray, bool> match = null)
        {
            lock (_received)
                return _received.Where(m => (string)m["M"] == method).Select(m => (JArray)m["A"]).Where(a => match == null || match(a)).ToList();
        }

        public void Dispose()
        {
            Connection.Stop(TimeSpan.FromSeconds(5));
        }
    }
}
