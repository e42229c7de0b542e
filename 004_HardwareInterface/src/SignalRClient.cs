using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using NLog;
using QuabeLor.Core.Hardware;

namespace HardwareInterface
{
    /// <summary>
    /// The connection to the school server's SignalR hub "HardwareHub". It is tried until it connects (or Stop), then asks
    /// the hub for the establishment's update UID and for this workstation's devices.
    /// </summary>
    public static class SignalRClient
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();
        private static HubConnection _connection;
        private static volatile bool _stopped;

        public static bool Starting { get; private set; }
        public static string Url { get; private set; } = "";
        public static IEnumerable<HardwareConfig> HardwareLista { get; private set; } = new List<HardwareConfig>();

        public static ConnectionState State
        {
            get { return _connection == null ? ConnectionState.Disconnected : _connection.State; }
        }

        /// <summary>Connects to the hub at baseAddress; waits for the connection only when waitForConnection.</summary>
        public static void Start(string baseAddress, bool waitForConnection)
        {
            Starting = true;
            _stopped = false;
            _connection = new HubConnection(baseAddress, new Dictionary<string, string>
            {
                { "machineName", Dns.GetHostName() },
                { "app", "HardwareInterface" }
            });
            Url = _connection.Url;
            IHubProxy hub = _connection.CreateHubProxy("HardwareHub");
            Task connecting = Task.Run(() => Connect(_connection, hub));
            if (waitForConnection)
                connecting.Wait();
        }

        private static async Task Connect(HubConnection connection, IHubProxy hub)
        {
            while (!_stopped)
            {
                try
                {
                    await connection.Start();
                    LocalInfoController.UpdateUID = await hub.Invoke<string>("RequestEstabelecimentoUID");
                    List<HardwareConfig> hardware = await hub.Invoke<List<HardwareConfig>>("RequestHardwareList", Dns.GetHostName());
                    HardwareLista = hardware;
                    Log.Info("HardwareHub {0}: ligado, {1} dispositivos", Url, hardware.Count);
                    break;
                }
                catch (Exception ex)
                {
                    Log.Info("HardwareHub {0}: {1}", Url, ex.GetBaseException().Message);
                    await Task.Delay(10000);
                }
            }
            Starting = false;
        }

        public static void Stop()
        {
            _stopped = true;
            if (_connection != null)
                _connection.Stop();
        }
    }
}
