/*
 * Answers hub calls from AccessIO devices and vending machines. An AccessIO device is identified
 * by the Identificador query-string value of its SignalR connection; LoadAccessIO turns that into
 * an active DOAccessIO row, and every call returns early when none matches. A card read goes from
 * the device's terminal to its access point, with the device's fixed direction, before
 * AccessDetected decides. Vending calls look up the machine by ID, wrap it in a VendingHelper and
 * hand it the session start, purchase, debug and error messages, logging some of them as events.
 * The static fields here are shared by every hub object, since SignalR creates a new hub for each
 * call.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Impressao.Grafic;
using QuabeLor.Core.Types;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using MioResources;
using Newtonsoft.Json;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Logica.ChamadaAcompanhada;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.Logica.Vending;
using SIGE.Business.ViewModels;
using SIGE.Pages.Filters;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;


namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        private static Dictionary<long, Dictionary<string, DateTime>> SupremaLogEventos = new Dictionary<long, Dictionary<string, DateTime>>();
        /// <summary>
        /// Static, so the repeated-read state outlives the per-call hub objects.
        /// </summary>
        public static ListaDuplaPassagem DuplaPassagem = new ListaDuplaPassagem();
        /// <summary>The rooms' repeated reads, apart from the access points' (their IDs are of another table).</summary>
        public static ListaDuplaPassagem DuplaPassagemSalas = new ListaDuplaPassagem();
        /// <summary>
        /// A ConcurrentDictionary, so hub calls running at the same time can update it without
        /// locking.
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> LastResponses = new ConcurrentDictionary<string, string>();
        private static readonly ConnectionMapping _browserConectionsPorteiroAndRefeitorio = new ConnectionMapping();

        #region Acesso
        #region AccessIO

        /// <summary>
        /// Only confirms that the caller is a known, active AccessIO; nothing is stored.
        /// </summary>
        public Result AccessIORegistar()
        {
            var AccessIO = LoadAccessIO();
            if (AccessIO == null) return Result.Error("AccessIO inválida");
            return Result.NewOk("OK");
        }

        /// <summary>
        /// Each ping sets the device's Ativo property to true in the database and answers "Pong";
        /// an unknown or inactive identifier gets an error result instead.
        /// </summary>
        public Result<string> AccessIOPing()
        {
            var identificador = Context.QueryString["Identificador"];
            Log.Debug("Ping - AccessIO:  " + identificador + " (" + Context.ConnectionId + ")");
            var AccessIO = LoadAccessIO();
            if (AccessIO == null) return Result.Error<string>("AccessIO inválida");

            App.DB2.UpdateProperties<DOAccessIO>(new { Ativo = true }, AccessIO.ID);
            return Result.NewOk<string>("Pong");
        }

        /// <summary>
        /// An unrecognised device gets an empty AccessResultModel. Otherwise the direction always
        /// comes from the device's Sentido, not from the caller's acessoTipo, and the access point
        /// is 0 when the terminal has none; the work runs synchronously and is returned as a
        /// completed task.
        /// </summary>
        public async Task<AccessResultModel> AccessIORequest(TipoLeituraCartoes tipoLeitura, string card, AcessoTipos acessoTipo)
        {
            var accessIO = LoadAccessIO();
            if (accessIO == null) return new AccessResultModel();

            var terminal = DOAcessoTerminal.FindAccessIO(accessIO.ID);
            var pontoAcessoID = terminal.refAcessoPonto ?? 0;
            var forcedSentido = accessIO.Sentido.Value;

            var result = AccessDetected(card, tipoLeitura, pontoAcessoID, acessoTipo, forcedSentido);
            return await Task.FromResult(result);
        }

        public bool AccessIORex()
        {
            var AccessIO = LoadAccessIO();
            if (AccessIO == null) return false;
            return false;
        }

        public void AccessIOAlert(string tipo)
        {
        }

        public async Task<int> AccessIOPanelCount()
        {
            return await Task.FromResult(0);
        }

        /// <summary>
        /// Matches the connection's Identificador, fixed when the connection opened, against active
        /// devices with a parameterised query; a missing identifier or no match yields null.
        /// </summary>
        private DOAccessIO LoadAccessIO()
        {
            var identificador = Context.QueryString["Identificador"];
            Log.Debug("AccessIO:  " + identificador + " (" + Context.ConnectionId + ")");

            return App.DB2.Query<DOAccessIO>().Where("Ativa = 1 AND identificador = @id").Parameters(new { id = identificador }).FirstOrDefault();
        }

        public async Task<Result> AccessIOGrantedList()
        {
            return await Task.FromResult(Result.NewOk(""));
        }

        public async Task<Result> AccessIOLog()
        {
            return await Task.FromResult(Result.NewOk(""));
        }
        #endregion
        #endregion
        #region Vending

        /// <summary>
        /// Looks up the posto by its name and returns the configuration of its vending machines.
        /// </summary>
        public List<VendingModel> RetrieveVendingConfig(string nomePosto)
        {
            var posto = DOPosto.GetByName(nomePosto);
            return DOVending.GetByPosto(posto);
        }
         
        /// <summary>
        /// An unknown vending ID still gets a session object, with UtilizadorID and Saldo set to 0,
        /// so the machine receives an answer rather than an error.
        /// </summary>
        public VendingStartSession VendingCardDetected(long vendingID, string card, string pin)
        {
            var vd = DOVending.GetByID(vendingID);
            if (vd == null) return new VendingStartSession() { ID = vendingID, UtilizadorID = 0, Saldo = 0 };
            var vending = new VendingHelper(vd);

            return vending.IniciarSessao(card, pin);
        }
         
        /// <summary>
        /// Parses the guid text, which throws FormatException when malformed, and confirms the
        /// app-started session waiting under that Guid in AppStaticData.IniciarSessaoPelaApp.
        /// </summary>
        public void VendingSessionStrarted(long vendingID, string guid)
        {
            var startGuid = new Guid(guid);
            AppStaticData.IniciarSessaoPelaApp.Confirma(startGuid);
        }

        public Result NewVendingProductSelect(long vendingID, string produto, string preco)
        {
            return Result.NewOk();
        }        
         
        /// <summary>
        /// An unknown machine gets an error Result; otherwise VendingHelper.Buy decides, and its
        /// Result is returned as is.
        /// </summary>
        public Result VendingBuy(long vendingID, long utilizadorID, string itemProduto, string preco)
        {
            var vd = DOVending.GetByID(vendingID);
            if (vd == null) return Result.Error();
            var vending = new VendingHelper(vd);

            return vending.Buy(utilizadorID, itemProduto, preco);
        }

        /// <summary>
        /// Every debug line goes to the helper. Lines containing one of the known markers also
        /// become a vending event, and because of the else-if chain only the first marker found
        /// counts.
        /// </summary>
        public Result VendingDebug(long vendingID, string mensagem)
        {
            var vd = DOVending.GetByID(vendingID);
            if (vd == null) return Result.Error();
            var vending = new VendingHelper(vd);

            vending.Debug(mensagem);

            if (mensagem.Contains("vndRabbit"))
                DOVendingEvento.Log(vd.ID, "Alerta: Maquina de vending iniciada");
            else if (mensagem.Contains("Recived: ##v2**"))
                DOVendingEvento.Log(vd.ID, "Venda cancelada");
            else if (mensagem.Contains("Recived: ##v3**"))
                DOVendingEvento.Log(vd.ID, "Sessão terminada");

            return Result.NewOk();
        }

        /// <summary>
        /// Each error is passed to the helper and also stored as a vending event prefixed with
        /// "Erro: ".
        /// </summary>
        public Result VendingError(long vendingID, string mensagem)
        {
            var vd = DOVending.GetByID(vendingID);
            if (vd == null) return Result.Error();
            var vending = new VendingHelper(vd);

            vending.Error(mensagem);
            DOVendingEvento.Log(vd.ID, "Erro: " + mensagem);

            return Result.NewOk();
        }

        #endregion
    }
}
