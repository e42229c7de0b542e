using System;
using System.Linq;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.SignalR
{
    /// <summary>
    /// Pushes messages to the clients of the school server's hub (HardwareHub) from outside it, through the hub's context in
    /// this process: a workstation's application, the sign-in page that shows an app QR code, an access point's controller.
    /// Only the pushes the mobile app's jobs make are here; the hub's own issue brings the others.
    /// </summary>
    public class HardwareHubInvoker
    {
        public static readonly HardwareHubInvoker Instance = new HardwareHubInvoker();

        /// <summary>Calls the clients' method on the group. (No SignalR type in a signature: the back office's plug-in scan reflects on
        /// this assembly where SignalR.Core may not be shipped.)</summary>
        static void Send(string group, string method, params object[] args)
        {
            object clients = GlobalHost.ConnectionManager.GetHubContext("HardwareHub").Clients;
            object proxy = ((dynamic)clients).Group(group);
            ((IClientProxy)proxy).Invoke(method, args).Wait();
        }

        /// <summary>The user's card, as read, to the application (kiosk, point of sale ...) of the workstation: it starts the user's session there without PIN.</summary>
        public void IniciarSessaoByApp(long utilizadorID, long postoID, int? aplicacao)
        {
            var posto = App.DB2.FindByKey<DOPosto>(postoID);
            var cartao = DOUtilizador.GetById(utilizadorID).CartaoAtivo;
            Send("HardwareHub-app-" + posto.Nome.ToLower(), "NewCardDetected",
                new { Serial = cartao.Serial, CardNumber = cartao.CardNumber, UtilizadorID = utilizadorID, Aplicacao = aplicacao, SemPin = true });
        }

        /// <summary>The user's card to the sign-in page that shows the app QR code of that ID: it signs in with it.</summary>
        public void LoginByApp(DOCartao cartao, string idLogin)
        {
            Send("SigeWebGroupNameLoginApp-" + idLogin, "LoginByApp", cartao.CardNumber, cartao.Serial);
        }

        /// <summary>Serves the user's meal at the workstation's canteen application, as if its card was read there.</summary>
        public void ConsumirRefeicaoQRCode(long utilizadorID, long postoID, int? aplicacao)
        {
            var posto = App.DB2.FindByKey<DOPosto>(postoID);
            var cartao = DOUtilizador.GetById(utilizadorID).CartaoAtivo;
            Send("HardwareHub-app-" + posto.Nome.ToLower(), "ConsumirRefeicaoQRCode",
                new { Serial = cartao.Serial, CardNumber = cartao.CardNumber, UtilizadorID = utilizadorID, Aplicacao = aplicacao });
        }

        /// <summary>Tells the controllers of the access point's devices to open (the hub's Open to "HardwareHub-{device}").</summary>
        public Result OpenDoor(long pontoAcessoID, AcessoTipos sentido)
        {
            var dispositivos = App.DB2.Query<DOPostoHardware>().Where("refAcessoPonto = @Ponto").Parameters(new { Ponto = pontoAcessoID }).ToList();
            if (!dispositivos.Any())
                return Result.Error("O ponto de acesso não tem controlador");
            foreach (var d in dispositivos)
                Send("HardwareHub-" + d.ID, "Open", d.ID);
            return Result.NewOk("");
        }
    }
}
