/*
 * Handles access events that devices and other servers push into the hub. It turns a card read, QR
 * code or bus serial into a card and gets a decision from business helpers. It records bus
 * movements and security events, then sends the result to the other connections in the access
 * point's, canteen's or posto's group. The card-reading entry points convert their arguments and
 * pass them to AccessDetected or RefeitorioAccessDetected, which return an AccessResultModel with
 * the decision and a timestamp. The canteen path uses the period and shift that
 * SaveRefeitorioPeriodo and SaveRefeitorioTurno stored on connections in
 * _browserConectionsPorteiroAndRefeitorio, so those selections affect later meal reads.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.AspNet.SignalR;
using QuabeLor.Core.Enums;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Logica.Refeicoes;
using System.Text;
using SIGE.Business.Data;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using CalteviaResources;
using QuabeLor.Core;
using System.Web;
using SIGE.Pages.Filters;
using SIGE.Business.Logica.ChamadaAcompanhada;
using SIGE.Business.SignalR;
using SIGE.Business.Enums;
using SIGE.Business.Apps.Security;
using SIGE.Business.QRCode;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        /// <summary>
        /// Starts a session on a posto for the user picked in the app. It loads the posto and the
        /// user's active card, builds the card result through GetOutroResult from the card's
        /// serial, and marks it as not needing a PIN. It then pushes it as NewCardDetected to the
        /// posto's app group. The user must have an active card, since CartaoAtivo is dereferenced
        /// without a check.
        /// </summary>
        public void IniciarSessaoByApp(long utilizadorID, long postoID, long aplicacaoID)
        {
            var p = App.DB2.FindByKey<DOPosto>(postoID, true);
            var cartao = DOUtilizador.GetById(utilizadorID).CartaoAtivo;
            var result = GetOutroResult(cartao.Serial, cartao);
            result.Value.SemPin = true;
            // Lowercasing the posto name makes the group name independent of the casing stored for
            // the posto.
            Clients.OthersInGroup("HardwareHub-app-" + p.Nome.ToLower()).NewCardDetected(result);
        }

        /// <summary>The card of the user that read the sign-in page's QR code with the app, to that page (pushed by the app's API from its site).</summary>
        public void LoginByApp(long cartaoID, string idLogin)
        {
            // Resolves the card by key and hands it to the shared HardwareHubInvoker instance; the
            // app and portal pushes below also only delegate to that instance.
            HardwareHubInvoker.Instance.LoginByApp(App.DB2.FindByKey<DOCartao>(cartaoID), idLogin);
        }

        /// <summary>The meal of the user that read the posto's QR code with the app (pushed by the app's API from its site).</summary>
        public void ConsumirRefeicaoQRCode(long utilizadorID, long postoID, int? aplicacao)
        {
            HardwareHubInvoker.Instance.ConsumirRefeicaoQRCode(utilizadorID, postoID, aplicacao);
        }

        /// <summary>An access another SIGE server (v3) decided, to the access point's screens (pushed by the users' portal).</summary>
        public void NewAccessoSIGE3(long utilizadorID, long pontoAcessoID, AcessoTipos tipo, SIGE.Business.SignalR.AcessoResultSIGE3 resultado)
        {
            HardwareHubInvoker.Instance.NewAccessoSIGE3(utilizadorID, pontoAcessoID, tipo, resultado);
        }

        /// <summary>A meal access another SIGE server (v3) decided, to the canteen's screens (pushed by the users' portal).</summary>
        public void NewAccessoRefeitorioSIGE3(long utilizadorID, long refeitorioID, int resultado)
        {
            HardwareHubInvoker.Instance.NewAccessoRefeitorioSIGE3(utilizadorID, refeitorioID, resultado);
        }

        /// <summary>A ticket to the hardware service of the workstation of that name (pushed by the users' portal).</summary>
        public void PrintTextTicketPosto(string posto, string printerName, int numberOfCopies, string text)
        {
            HardwareHubInvoker.Instance.PrintTextTicketPosto(posto, printerName, numberOfCopies, text);
        }

        /// <summary>
        /// Adapter for readers that only report whether the value is a serial: true maps to
        /// TryCardSerial and false to TryCardNumber, so QR values never arrive through here.
        /// </summary>
        public AccessResultModel NewAccessDetected(string card, bool serial, long pontoAcessoID, AcessoTipos acessoTipo, AcessoTipos forcedSentido)
        {
            var t = serial ? TipoLeituraCartoes.TryCardSerial : TipoLeituraCartoes.TryCardNumber;
            return AccessDetected(card, t, pontoAcessoID, acessoTipo, forcedSentido);
        }

        /// <summary>
        /// Readers that know the read type pass it straight through, so QR code values can reach
        /// the QR branch of AccessDetected.
        /// </summary>
        public AccessResultModel NewCardByAccessController(string card, TipoLeituraCartoes tipoLeituraCartao, long pontoAcessoID, AcessoTipos acessoTipo, AcessoTipos forcedSentido)
        {
            return AccessDetected(card, tipoLeituraCartao, pontoAcessoID, acessoTipo, forcedSentido);
        }


        /// <summary>
        /// Decides a read at an access point and broadcasts it to that point's screens. A bus
        /// serial takes the bus branch, which records the movement itself; any other read is
        /// decided by GetAcessoResultByPontoAcesso. A read refused by the double-pass check returns
        /// with DateTime.Now, while the other returns use App.DB2.Now. Any exception is logged and
        /// rethrown to the caller.
        /// </summary>
        public AccessResultModel AccessDetected(string card, TipoLeituraCartoes tipoLeituraCartao, long pontoAcessoID, AcessoTipos acessoTipo, AcessoTipos forcedSentido)
        {
            try
            {
                // A refused double-pass check ends the read before any lookup or broadcast, so the
                // screens show nothing for it.
                if (!DuplaPassagem.Check(pontoAcessoID, card))
                {
                    return new AccessResultModel(false, DateTime.Now);
                }

                var stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();

                Log.Debug("AccessDetected");

                // A forced entry, exit or undefined direction replaces the requested acessoTipo.
                // Any other forced value, such as ChamadaAcompanhada, leaves acessoTipo as given
                // and is handled further down.
                switch (forcedSentido)
                {
                    case AcessoTipos.EntradaNoPosto:
                    case AcessoTipos.SaidaDoPosto:
                    case AcessoTipos.Indefinido:
                        acessoTipo = forcedSentido;
                        break;
                }

                DOAcessoPonto apParaAutocarro = null;

                // The raw value is matched against bus serials before any zero trimming. A match
                // also loads the access point, whose name and local are needed for the bus record
                // and broadcast.
                var autocarro = App.DB2.Query<DOBusAutocarro>().Where("Serial=@serial").Parameters(new { serial = card }).FirstOrDefault();
                if (autocarro != null)
                {
                    apParaAutocarro = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID, true);
                }


                LogDebug($"AccessDetected:card={card}, pontoAcessoID={pontoAcessoID}, acessoTipo={acessoTipo.ToString()}");

                DOCartao cartao = null;

                // A number read must parse as Int64, or the exception is logged and rethrown. A QR
                // read maps to the user's active card. When no branch finds a card, cartao stays
                // null and is passed on as null.
                if (tipoLeituraCartao == TipoLeituraCartoes.TryCardNumber)
                    cartao = DOCartao.GetByCardNumber(Int64.Parse(card));
                else if (tipoLeituraCartao == TipoLeituraCartoes.TryCardSerial)
                {
                    // Example: the 14-character serial "00000012345678" starts with six zeros and
                    // becomes "12345678". The trimmed value also replaces card for the decision
                    // call below.
                    if (card.Length == 14 && card.StartsWith("000000"))
                        card = card.Substring(6);
                    cartao = DOCartao.GetBySerial(card);
                }
                else if (tipoLeituraCartao == TipoLeituraCartoes.TryQrCodeValue)
                {
                    var result = QRCodeAccess.GetUtilizadorID(card);
                    if (result.Ok)
                        cartao = DOUtilizador.GetById(result.Value.Value)?.CartaoAtivo;
                }

                Log.Debug("acessoTipo: " + acessoTipo.ToString());

                // Call mode records no access. It calls every accompanied person linked to the
                // card's user at this point and pushes each call to its posto's view through
                // ChamadaAcompanhadaChamada. The loop runs before Ok is checked, and the result is
                // granted only when Ok is true and at least one call was returned.
                if (forcedSentido == AcessoTipos.ChamadaAcompanhada)
                {
                    if (cartao == null || cartao.Utilizador == null)
                        return new AccessResultModel(false, App.DB2.Now);

                    var chamadas = ChamadaAcompanhadaHelpers.ChamarTodosAcompanhados(cartao.Utilizador, pontoAcessoID);
                    foreach (var chamada in chamadas.Value)
                    {
                        ChamadaAcompanhadaChamada(chamada.PostoID, chamada.ChamadaAcompanhada);
                    }

                    if (!chamadas.Ok)
                        return new AccessResultModel(false, App.DB2.Now);

                    return new AccessResultModel(chamadas.Value.Any(), App.DB2.Now);
                }

                // refAP is dereferenced right away, so every read that is not in call mode needs
                // an existing access point.
                var refAP = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID, true);
                var local = App.DB2.FindByKey<DOAcessoLocal>(refAP.refAcessoLocal);

                var isInside = false;

                if (cartao != null && cartao.Utilizador != null)
                {
                    var lastAccess = DOAcessoLocalUtilizador.GetUltimoAcessoHoje(local, cartao.Utilizador);
                    isInside = lastAccess != null && lastAccess.AcessoTipo == AcessoTipos.EntradaNoPosto;
                }

                AccessResult result2 = new AccessResult();

                // For card reads, the decision goes out as NewAcess to the other connections of
                // the access point's group, and only its granted flag is returned.
                if (autocarro == null)
                {
                    result2 = GetAcessoResultByPontoAcesso(refAP, card, cartao, acessoTipo, false);

                    Clients.OthersInGroup(StartGroupNamePontoAcesso + pontoAcessoID.ToString()).NewAcess(result2);
                    LogDebug($"{result2.ToString()} ---> Sent to: {StartGroupNamePontoAcesso + pontoAcessoID.ToString()}");
                    Log.Debug("AccessDetected end:" + stopWatch.Elapsed.ToString());
                    return new AccessResultModel(result2.granted, App.DB2.Now);
                }
                else
                {
                    // Bus branch. AcessoPorAutocarro decides from the requested direction and
                    // whether the bus is inside. The bus counts as inside when its most recent
                    // DOAutocarroAcesso is an entry; with no record it counts as outside.
                    var acesso = new SIGE.Business.Logica.Acessos.AcessoPorAutocarro(autocarro, apParaAutocarro, App.DB2.Now);

                    var ultimo = App.DB2.Query<DOAutocarroAcesso>()
                       .Where("refBUSAutocarro=@ID")
                       .Parameters(new { ID = autocarro.ID })
                       .OrderByDescending(new string[] { "Data" })
                       .Top(1)
                       .FirstOrDefault();

                    var isDentro = ultimo != null && ultimo.InOut == AcessoTipos.EntradaNoPosto;


                    var accesResult = acesso.CanAccess(acessoTipo, isDentro);

                    var inOutLabel = "";
                    var inOut = default(AcessoTipos);

                    // Picks the stored direction and the screen label: entry gives E and exit
                    // gives S. Indefinido toggles from the last state, so a bus whose last record
                    // was an entry is stored as leaving, with S. Any other value leaves inOut at
                    // its default and the label empty.
                    switch (acessoTipo)
                    {
                        case AcessoTipos.EntradaNoPosto:
                            inOutLabel = "E";
                            inOut = AcessoTipos.EntradaNoPosto;
                            break;
                        case AcessoTipos.SaidaDoPosto:
                            inOutLabel = "S";
                            inOut = AcessoTipos.SaidaDoPosto;
                            break;
                        case AcessoTipos.Indefinido:
                            if (isDentro)
                            {
                                inOut = AcessoTipos.SaidaDoPosto;
                                inOutLabel = "S";
                            }
                            else
                            {
                                inOut = AcessoTipos.EntradaNoPosto;
                                inOutLabel = "E";
                            }
                            break;
                    }

                    // The movement is inserted whether or not CanAccess permitted it; the permit
                    // and reason only travel in the broadcast and the return value.
                    App.DB2.Insert(new DOAutocarroAcesso
                    {
                        Data = App.DB2.Now,
                        refLocal = apParaAutocarro.refAcessoLocal,
                        refPontoAcesso = pontoAcessoID,
                        refBusAutocarro = autocarro.ID,
                        InOut = inOut,
                        TipoAcesso = AccessValidation.BUSInfantario
                    });

                    // Bus broadcasts carry the plate as the name, an empty class name and
                    // IsAutocarro set to true.
                    Clients.OthersInGroup(StartGroupNamePontoAcesso + pontoAcessoID.ToString()).NewAcess(new AccessResult()
                    {
                        accessPoint = apParaAutocarro.Nome,
                        className = "",
                        dateAccess = App.DB2.Now,
                        direction = inOutLabel,
                        granted = accesResult.Permit,
                        reason = accesResult.Motivo,
                        IsAutocarro = true,
                        name = autocarro.Matricula
                    });

                    Log.Debug("AccessDetected end:" + stopWatch.Elapsed.ToString());
                    return new AccessResultModel(accesResult.Permit, App.DB2.Now);
                }
            }
            catch (Exception ex)
            {
                Log.Debug("AccessDetected Error ", ex);
                throw;
            }
        }

        /// <summary>
        /// Handles a security event at an access point with no card involved. It always broadcasts
        /// a denied result with the Acesso_indevido reason. It stores a matching DOUtilizadorAcesso
        /// with no user, in the given direction at the point's local, without counting toward
        /// occupancy. The returned model is always denied.
        /// </summary>
        public AccessResultModel NewSecurityDetected(long pontoAcessoID, AcessoTipos acessoTipo)
        {
            var pontoAcesso = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID, true);

            LogDebug($"NewAccessDetected:pontoAcessoID={pontoAcessoID}, acessoTipo={acessoTipo.ToString()}");

            var result = new AccessResult();
            result.granted = false;
            result.reason = Strings.Acesso_indevido;
            result.dateAccess = App.DB2.Now;

            Clients.OthersInGroup(StartGroupNamePontoAcesso + pontoAcessoID.ToString()).NewAcess(result);
            LogDebug($"{result.ToString()} ---> Sent to: {StartGroupNamePontoAcesso + pontoAcessoID.ToString()}");

            App.DB2.Insert(new DOUtilizadorAcesso
            {
                ContaLotacao = false,
                Data = result.dateAccess,
                InOut = acessoTipo,
                Manual = false,
                Motivo = Strings.Acesso_indevido,
                refPontoAcesso = pontoAcessoID,
                refLocal = pontoAcesso.refAcessoLocal
            });
            return new AccessResultModel(result.granted, App.DB2.Now);
        }

        /// <summary>
        /// Classroom counterpart of AccessDetected. It uses the same card resolution with a
        /// per-room double-pass check, then always calls GetAcessoResultBySala as an entry, passing
        /// the assiduidade flag. Nothing is broadcast, and any exception is logged and turned into
        /// a denied result instead of being rethrown.
        /// </summary>
        public AccessResultModel AcccessClassRoom(string card, TipoLeituraCartoes tipoLeituraCartao, long salaId, bool assiduidade)
        {

            try
            {
                if (!DuplaPassagemSalas.Check(salaId, card))
                {
                    return new AccessResultModel(false, DateTime.Now);
                }

                DOCartao cartao = null;

                if (tipoLeituraCartao == TipoLeituraCartoes.TryCardNumber)
                    cartao = DOCartao.GetByCardNumber(Int64.Parse(card));
                else if (tipoLeituraCartao == TipoLeituraCartoes.TryCardSerial)
                {
                    if (card.Length == 14 && card.StartsWith("000000"))
                        card = card.Substring(6);
                    cartao = DOCartao.GetBySerial(card);
                }
                else if (tipoLeituraCartao == TipoLeituraCartoes.TryQrCodeValue)
                {
                    var result = QRCodeAccess.GetUtilizadorID(card);
                    if (result.Ok)
                        cartao = DOUtilizador.GetById(result.Value.Value)?.CartaoAtivo;
                }

                var sala = App.DB2.FindByKey<DOSala>(salaId, true);
                var result2 = GetAcessoResultBySala(sala, card, cartao, AcessoTipos.EntradaNoPosto, assiduidade);

                return new AccessResultModel(result2.granted, App.DB2.Now);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return new AccessResultModel(false, App.DB2.Now);
            }
        }



        /// <summary>
        /// Same serial/number adapter as NewAccessDetected, for canteen readers.
        /// </summary>
        public AccessResultModel NewRefeitorioAccessDetected(string card, bool serial, long refeitorioID, TipoVerificacoes tipoVerificacao)
        {
            var t = serial ? TipoLeituraCartoes.TryCardSerial : TipoLeituraCartoes.TryCardNumber;
            return RefeitorioAccessDetected(card, t, refeitorioID, tipoVerificacao);
        }

        /// <summary>
        /// Decides a meal access and broadcasts it to the canteen's group. Serials are looked up as
        /// received, without the six-zero trim. QR values arrive Base64-encoded and are decoded as
        /// UTF-8 before QRCodeAccess reads them, so text that is not valid Base64 throws out of
        /// this method.
        /// </summary>
        public AccessResultModel RefeitorioAccessDetected(string card, TipoLeituraCartoes tipoLeituraCartao, long refeitorioID, TipoVerificacoes tipoVerificacao)
        {
            LogDebug(string.Format("RefeitorioAccessDetected: card={0}, refeitorioID={1}, acessoTipo={2}", card, refeitorioID, tipoVerificacao.ToString()));

            DOCartao cartao = null;

            if (tipoLeituraCartao == TipoLeituraCartoes.TryCardNumber)
            {
                cartao = DOCartao.GetByCardNumber(Int64.Parse(card));
            }

            else if (tipoLeituraCartao == TipoLeituraCartoes.TryCardSerial)
                cartao = DOCartao.GetBySerial(card);

            else if (tipoLeituraCartao == TipoLeituraCartoes.TryQrCodeValue)
            {
                byte[] data = Convert.FromBase64String(card);
                string decodedString = UTF8Encoding.UTF8.GetString(data);
                var result = QRCodeAccess.GetUtilizadorID(decodedString);
                if (result.Ok)
                    cartao = DOUtilizador.GetById(result.Value.Value)?.CartaoAtivo;
            }

            // Period and shift come from the first connection returned for this canteen, as saved
            // by SaveRefeitorioPeriodo and SaveRefeitorioTurno. With no such connection, the first
            // period matching the current time is used, or 0 when none matches, and -1 is passed
            // as the shift.
            var client = _browserConectionsPorteiroAndRefeitorio.GetRefeitorioClientsByRefeitorioAndPeriodoETurnoSelected(refeitorioID).FirstOrDefault();
            // REC selects the lunch-authorised mode; every other verification type selects dinner.
            var modo = tipoVerificacao == TipoVerificacoes.REC ? RefeitorioModos.AutorizadasParaAlmoco : RefeitorioModos.AutorizadasParaJanta;
            var result2 = new RefeicaoResult();
            if (client != null)
            {
                result2 = GetRefeicaoResultByRefeitorio(refeitorioID, client.RefeicaoPeriodoIDSelected, client.RefeicaoTurnoIDSelected, card, cartao, modo);
            }
            else
            {
                var idPeriodo = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault()?.ProdPeriodoID ?? 0;
                result2 = GetRefeicaoResultByRefeitorio(refeitorioID, idPeriodo, -1, card, cartao, modo);
            }

            Clients.OthersInGroup(StartGroupNameRefeitorio + refeitorioID.ToString()).NewAcess(result2);
            LogDebug($"{result2.ToString()} ---> Sent to: {StartGroupNameRefeitorio + refeitorioID.ToString()}");

            return new AccessResultModel(result2.granted, App.DB2.Now);
        }

        /// <summary>
        /// Stores the canteen and period on every connection registered under this client's name,
        /// so all of them use it for later meal reads. Only browser callers can save. A canteen ID
        /// below 1 or a period of 0 is refused with false, before any connection changes.
        /// </summary>
        public bool SaveRefeitorioPeriodo([ParameterValidation(QuabeLor.Core.DataObjects.FilterTypes.Numero)]long refeitorioID, long newPeriodoId)
        {
            var browser = ClientName;
            var browserClients = _browserConectionsPorteiroAndRefeitorio.GetClientsByPosto(browser);
            Log.Debug($"SaveRefeitorioPeriodo > {browser} to update: {browserClients.Count}");

            if (IsBrowser)
            {
                if (refeitorioID < 1 || newPeriodoId == 0)
                {
                    Log.Debug("Sem Refeitório ou sem periodo");
                    return false;
                }
                else
                {
                    foreach (var item in browserClients)
                    {
                        item.RefeitorioIDSelected = refeitorioID;
                        item.RefeicaoPeriodoIDSelected = newPeriodoId;
                        _browserConectionsPorteiroAndRefeitorio.AddOrUpdate(item);
                    }

                    return true;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Same as SaveRefeitorioPeriodo but for the shift. It also overwrites the canteen on each
        /// connection, so the last of the two calls decides which canteen the stored period and
        /// shift belong to.
        /// </summary>
        public bool SaveRefeitorioTurno([ParameterValidation(QuabeLor.Core.DataObjects.FilterTypes.Numero)]long refeitorioID, long newTurnoId)
        {
            var refeitorioClients = _browserConectionsPorteiroAndRefeitorio.GetClientsByPosto(ClientName);

            Log.Debug("SaveRefeitorioTurno clients to update:" + refeitorioClients.Count.ToString());

            if (IsBrowser)
            {
                if (refeitorioID < 1 || newTurnoId == 0)
                {
                    return false;
                }
                else
                {
                    foreach (var item in refeitorioClients)
                    {
                        item.RefeitorioIDSelected = refeitorioID;
                        item.RefeicaoTurnoIDSelected = newTurnoId;
                        _browserConectionsPorteiroAndRefeitorio.AddOrUpdate(item);
                    }
                    return true;
                }
            }
            else
                return false;
        }
    }
}
