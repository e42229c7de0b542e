using System.Collections.Generic;
using Microsoft.AspNet.SignalR;
using SIGE.Business.Apps;
using SIGE.Business.Logica.ChamadaAcompanhada;

namespace SIGE.Business.SignalR
{
    /// <summary>
    /// Sends to the clients of the site's SignalR hub HardwareHub from the server's own code (a page's action, a hub call
    /// passed on), through the hub's context: to the hardware services and screens joined to the hub's groups.
    /// </summary>
    public class HardwareHubInvoker
    {
        public static readonly HardwareHubInvoker Instance = new HardwareHubInvoker();

        /// <summary>The hub's groups (HardwareHub's constants).</summary>
        const string GrupoHardware = "HardwareHub-", GrupoBiomini = "HardwareHub-Biomini", GrupoChamadaAcompanhada = "SigeWebGroupNameChamadaAcompanhada-";

        static IHubContext Hub
        {
            get { return GlobalHost.ConnectionManager.GetHubContext("HardwareHub"); }
        }

        /// <summary>The fingerprint readers (BioMini) start enrolling the user at the device <paramref name="hardwareId"/>.</summary>
        public void RegistarBiometria(long hardwareId, long utilizadorId)
        {
            Hub.Clients.Group(GrupoBiomini).RegistarBiometria(hardwareId, utilizadorId);
        }

        /// <summary>The fingerprint readers (BioMini) store the templates read for the user at the device <paramref name="hardwareId"/>.</summary>
        public void GravarBiometria(long hardwareId, long utilizadorId)
        {
            Hub.Clients.Group(GrupoBiomini).GravarBiometria(hardwareId, utilizadorId);
        }

        /// <summary>The hardware service of the request's workstation (its hostname cookie) prints the text.</summary>
        public void PrintTextTicketServer(string printerName, int numberOfCopies, string text)
        {
            Hub.Clients.Group(GrupoHardware + App.HostName).PrintTextTicket(printerName, numberOfCopies, text);
        }

        /// <summary>The screens of the workstation show the call.</summary>
        public void ChamadaAcompanhadaChamada(long postoID, ChamadaAcompanhada chamada)
        {
            Hub.Clients.Group(GrupoChamadaAcompanhada + postoID).ChamadaAcompanhadaChamada(chamada);
        }

        /// <summary>The screens of the workstation drop the calls (the pupils left).</summary>
        public void ChamadaAcompanhadaSaida(long postoID, List<long> chamadas)
        {
            Hub.Clients.Group(GrupoChamadaAcompanhada + postoID).ChamadaAcompanhadaSaida(chamadas);
        }
    }
}
