using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using NLog;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Impressao.Grafic;

namespace HardwareInterface
{
    /// <summary>
    /// The connection to the school server's SignalR hub "HardwareHub". It is tried until it connects (or Stop), then joins
    /// this workstation's group (HardwareHub-{name}: the hub's calls to the service) and asks the hub for the establishment's
    /// update UID and for this workstation's devices; it answers the hub's pings and hands its print orders, the cash
    /// drawer's and its orders to restart or shut down the workstation or close an application to the device layer. The
    /// workstation's name goes in lower case, as the hub writes the group's name when it restarts or shuts down a workstation
    /// and as the pages' hostname cookie has it.
    /// </summary>
    public static class SignalRClient
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();
        private static HubConnection _connection;
        private static volatile bool _stopped;

        private static readonly string PostoName = Dns.GetHostName().ToLowerInvariant();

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
                { "machineName", PostoName },
                { "app", "HardwareInterface" }
            });
            Url = _connection.Url;
            IHubProxy hub = _connection.CreateHubProxy("HardwareHub");
            hub.On<string>("PingHardwareInterface", connectionId => hub.Invoke("PingHardwareInterfaceReply", connectionId));
            hub.On<string, int, string>("PrintTextTicket", HardwareInterfaceComponent.Imprime);
            hub.On<string, int, List<ItemDraw>>("PrintGraficTicket", HardwareInterfaceComponent.ImprimeGrafico);
            hub.On<string, string, int[]>("PrintCards", HardwareInterfaceComponent.ImprimeCartoes);
            hub.On<string>("AbrirGavetaClient", HardwareInterfaceComponent.AbreGaveta);
            hub.On("ReiniciarPosto", HardwareInterfaceComponent.ReiniciaPosto);
            hub.On("FecharPosto", HardwareInterfaceComponent.DesligaPosto);
            hub.On<string>("FecharAplicacao", HardwareInterfaceComponent.FechaAplicacao);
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
                    await hub.Invoke("JoinGroupHardwareService", PostoName, NotificacaoCartaoTipos.DemorouPoucoTempo);
                    LocalInfoController.UpdateUID = await hub.Invoke<string>("RequestEstabelecimentoUID");
                    List<HardwareConfig> hardware = await hub.Invoke<List<HardwareConfig>>("RequestHardwareList", PostoName);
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
