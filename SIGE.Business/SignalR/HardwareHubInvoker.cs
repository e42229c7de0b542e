using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNet.SignalR;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Logica.ChamadaAcompanhada;
using SIGE.Business.Logica.Refeicoes;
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
                     GrupoChamadaAcompanhada = "SigeWebGroupNameChamadaAcompanhada-", GrupoLoginApp = "SigeWebGroupNameLoginApp-",
                     GrupoPontoAcesso = "PontoAcesso-", GrupoRefeitorio = "Refeitorio-";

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
            PrintTextTicketPosto(App.HostName, printerName, numberOfCopies, text);
        }

        /// <summary>The hardware service of the workstation of that name prints the text.</summary>
        public void PrintTextTicketPosto(string posto, string printerName, int numberOfCopies, string text)
        {
            if (NoHubDoSite("PrintTextTicketPosto", posto, printerName, numberOfCopies, text)) return;
            Hub.Clients.Group(GrupoHardware + posto).PrintTextTicket(printerName, numberOfCopies, text);
        }

        /// <summary>The screens of the workstation show the call.</summary>
        public void ChamadaAcompanhadaChamada(long postoID, ChamadaAcompanhada chamada)
        {
            if (NoHubDoSite("ChamadaAcompanhadaChamada", postoID, chamada)) return;
            Hub.Clients.Group(GrupoChamadaAcompanhada + postoID).ChamadaAcompanhadaChamada(chamada);
        }

        /// <summary>The screens of the workstation drop the calls (the pupils left).</summary>
        public void ChamadaAcompanhadaSaida(long postoID, List<long> chamadas)
        {
            if (NoHubDoSite("ChamadaAcompanhadaSaida", postoID, chamadas)) return;
            Hub.Clients.Group(GrupoChamadaAcompanhada + postoID).ChamadaAcompanhadaSaida(chamadas);
        }

        /// <summary>An access another SIGE server (v3) decided, to the screens of the access point (PontoAcesso-{ponto}): the user,
        /// in or out, granted or not.</summary>
        public void NewAccessoSIGE3(long utilizadorID, long pontoAcessoID, AcessoTipos tipo, AcessoResultSIGE3 resultado)
        {
            if (NoHubDoSite("NewAccessoSIGE3", utilizadorID, pontoAcessoID, tipo, resultado)) return;
            var utilizador = DOUtilizador.GetById(utilizadorID);
            var ponto = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID);
            var acesso = new AccessResult
            {
                userId = utilizadorID, name = utilizador == null ? "" : utilizador.Nome, dateAccess = App.DB2.Now, granted = resultado == AcessoResultSIGE3.Permitido,
                reason = resultado == AcessoResultSIGE3.Permitido ? "" : "Acesso negado", direction = AccessResult.Direcao(tipo), accessPoint = ponto == null ? null : ponto.Nome,
                imageUrl = utilizador != null && utilizador.refImagem > 0 ? "../Imagem/View/" + utilizador.refImagem : AccessResult.ImagemDesconhecida
            };
            Hub.Clients.Group(GrupoPontoAcesso + pontoAcessoID).NewAcess(acesso);
        }

        /// <summary>A meal access another SIGE server (v3) decided (1: served), to the screens of the canteen (Refeitorio-{canteen}).</summary>
        public void NewAccessoRefeitorioSIGE3(long utilizadorID, long refeitorioID, int resultado)
        {
            if (NoHubDoSite("NewAccessoRefeitorioSIGE3", utilizadorID, refeitorioID, resultado)) return;
            var utilizador = DOUtilizador.GetById(utilizadorID);
            Hub.Clients.Group(GrupoRefeitorio + refeitorioID).NewAcess(new RefeicaoResult
            {
                userId = utilizadorID, name = utilizador == null ? "" : utilizador.Nome, processNumber = utilizador == null ? null : utilizador.Processo,
                dateAccess = App.DB2.Now, granted = resultado == (int)AcessoResultSIGE3.Permitido, reason = resultado == (int)AcessoResultSIGE3.Permitido ? "" : "Sem refeição"
            });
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
            Hub.Clients.Group(GrupoRefeitorio + posto.Nome.ToLower()).NewAcess(consumo.Value.RefeicaoResult);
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

namespace SIGE.Business.SignalR
{
    /// <summary>What another SIGE server (v3) decided of an access or meal it reports.</summary>
    public enum AcessoResultSIGE3
    {
        Negado = 0,
        Permitido = 1
    }
}
