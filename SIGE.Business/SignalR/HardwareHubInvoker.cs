using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNet.SignalR;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.ChamadaAcompanhada;
using SIGE.Business.Logica.Refeitorio;

namespace SIGE.Business.SignalR
{
    /// <summary>
    /// Sends to the clients of the site's SignalR hub HardwareHub from the server's own code (a page's action, a hub call
    /// passed on, the mobile app's API), through the hub's context: to the hardware services, applications and screens joined
    /// to the hub's groups. A site that maps no hub of its own (the users' portal, whose app API pushes to the back office's
    /// hub) names the hub's site in its setting SignalrBaseAddress: a push is then a call of the hub's method of the same name
    /// through <see cref="HardwareHubClient"/>, which the hub's site runs through this invoker.
    /// </summary>
    public class HardwareHubInvoker
    {
        public static readonly HardwareHubInvoker Instance = new HardwareHubInvoker();

        /// <summary>The hub's groups (HardwareHub's constants).</summary>
        const string GrupoHardware = "HardwareHub-", GrupoApp = "HardwareHub-app-", GrupoBiomini = "HardwareHub-Biomini",
                     GrupoChamadaAcompanhada = "SigeWebGroupNameChamadaAcompanhada-", GrupoLoginApp = "SigeWebGroupNameLoginApp-", GrupoRefeitorio = "Refeitorio-";

        static IHubContext Hub
        {
            get { return GlobalHost.ConnectionManager.GetHubContext("HardwareHub"); }
        }

        /// <summary>Calls the hub's method at the hub's site when it is another (SignalrBaseAddress); false when this site hosts the hub.</summary>
        static bool NoHubDoSite(string metodo, params object[] args)
        {
            var site = ConfigUtils.GetValue("SignalrBaseAddress", "");
            if (site == "") return false;
            HardwareHubClient.Start(site);
            HardwareHubClient.Invoke(metodo, args).Wait();
            return true;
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

        /// <summary>The user's card, as read, to the application (kiosk, point of sale ...) of the workstation: it starts the user's session there without PIN.</summary>
        public void IniciarSessaoByApp(long utilizadorID, long postoID, int? aplicacao)
        {
            if (NoHubDoSite("IniciarSessaoByApp", utilizadorID, postoID, aplicacao.GetValueOrDefault())) return;
            var posto = App.DB2.FindByKey<DOPosto>(postoID);
            var cartao = DOUtilizador.GetById(utilizadorID).CartaoAtivo;
            Hub.Clients.Group(GrupoApp + posto.Nome.ToLower())
                .NewCardDetected(new { Serial = cartao.Serial, CardNumber = cartao.CardNumber, UtilizadorID = utilizadorID, Aplicacao = aplicacao, SemPin = true });
        }

        /// <summary>The user's card to the sign-in page that shows the app QR code of that ID: it signs in with it.</summary>
        public void LoginByApp(DOCartao cartao, string idLogin)
        {
            if (NoHubDoSite("LoginByApp", cartao.ID, idLogin)) return;
            Hub.Clients.Group(GrupoLoginApp + idLogin).LoginByApp(cartao.CardNumber, cartao.Serial);
        }

        /// <summary>Serves the user's meal at the workstation's canteens (the current period, any shift), as its readers do, and
        /// shows the result on the workstation's canteen screens.</summary>
        public void ConsumirRefeicaoQRCode(long utilizadorID, long postoID, int? aplicacao)
        {
            if (NoHubDoSite("ConsumirRefeicaoQRCode", utilizadorID, postoID, aplicacao)) return;
            var posto = App.DB2.FindByKey<DOPosto>(postoID);
            var periodo = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault();
            var consumo = new RefeitorioHelper().ValidaConsumoRefeicao(App.DB2.Now, DORefeitorio.GetIDRefeitoriosByPostoID(postoID), periodo == null ? 0 : periodo.ID,
                                                                       DOUtilizador.GetById(utilizadorID), -1, App.Parametros.Refeitorio.RefeitorioModo);
            Hub.Clients.Group(GrupoRefeitorio + posto.Nome).NewAcess(consumo.Value.RefeicaoResult);
        }

        /// <summary>A third-generation terminal's meal check (the user, served or refused) to the canteen's screens.</summary>
        public void NewAccessoRefeitorioSIGE3(long utilizadorID, long refeitorioID, bool resultado)
        {
            Hub.Clients.Group(GrupoRefeitorio + refeitorioID).NewAcess(DORefeicao.FillInCardRefeicao(null, DOUtilizador.GetById(utilizadorID), resultado));
        }

        /// <summary>Tells the controllers of the access point's devices to open (the hub's Open to "HardwareHub-{device}").</summary>
        public Result OpenDoor(long pontoAcessoID, AcessoTipos sentido)
        {
            var dispositivos = App.DB2.Query<DOPostoHardware>().Where("refAcessoPonto = @Ponto").Parameters(new { Ponto = pontoAcessoID }).ToList();
            if (!dispositivos.Any())
                return Result.Error("O ponto de acesso não tem controlador");
            foreach (var d in dispositivos)
                if (!NoHubDoSite("Open", d.ID)) Hub.Clients.Group(GrupoHardware + d.ID).Open(d.ID);
            return Result.NewOk("");
        }

        /// <summary>Tells the terminal's device to open (the hub's Open to "HardwareHub-{device}").</summary>
        public void OpenDoor(TerminalInfo terminal)
        {
            Hub.Clients.Group(GrupoHardware + terminal.DeviceID).Open(terminal.DeviceID);
        }
    }
}
