/*
 * Handles balance top-ups for the signed-in user and the anonymous payment-provider callbacks that
 * settle them. The web actions pick a view or build a CarregarMBTiposViewModel, then ask
 * GatewayPagamento, DPGClient or PlataformaCarregamento to create a reference or phone payment
 * request, usually recorded as a DODocumentoAPI row keyed by its transaction ID. The SPG, Easypay
 * and Paypay webhooks decode their body, map the provider state to a status string and pass it to
 * the static ProcessarCallback. That method finds the row, records failures, and hands successes
 * to GatewayPagamento.Pagamento or the Inovar pre-registration invoicing. The CallbackPTPay and
 * CallbackIfThenMultibanco callbacks instead issue receipts directly through CallbackMultibanco,
 * and each callback path uses its own static lock and a duplicate lookup before writing.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using Newtonsoft.Json;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Logica.Documentos;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.Documentos.Faturacao;
using SIGE.Business.Logica.PlataformaPagamentos;
using SIGE.Business.Logica.PlataformaPagamentos.DPG;
using SIGE.Business.Logica.PlataformaPagamentos.Easypay;
using SIGE.Business.Logica.PlataformaPagamentos.Easypay.Data;
using SIGE.Business.Logica.PlataformaPagamentos.MeoWallet;
using SIGE.Business.Logica.PlataformaPagamentos.Paypay;
using SIGE.Business.Logica.PlataformaPagamentos.Paypay.Data;
using SIGE.Business.Logica.PlataformaPagamentos.SPG;
using SIGE.Business.Logica.PlataformaPagamentos.SPG.Data;
using SIGE.Business.Types;
using SIGE.Business.ViewModels;
using JalroDex.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using IntegracoesDeDados.Logica.Inovar;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Pages;
using NLog;


namespace JalroDex.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user unless it carries AllowAnonymous. The provider
    /// callbacks, Retorno and the SIGEV3 endpoints all opt out and do their own key, header or
    /// signature checks.
    /// </summary>
    [Authorize]
    public class ChargingController : Controller
    {
        /// <summary>
        /// Shared by the instance actions and by the static ProcessarCallback and
        /// ProcessarPreInscricoesInovar, which have no controller instance.
        /// </summary>
        static NLog.Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so it is shared by every request in this process. It makes Retorno calls run one
        /// at a time, which lets the duplicate-movement lookup in CarregarUtilizador see any
        /// movement that an earlier call inserted.
        /// </summary>
        private static object lockRetorno = new object();

        #region WEB

        /// <summary>
        /// Chooses the top-up screen from the payment API type. Each branch returns a partial view
        /// for AJAX requests and a full view otherwise.
        /// </summary>
        public ActionResult Index(APIPagamentoTipos? tipo = null)
        {
            
            if (tipo == null)
            {
                // An explicit tipo from the request wins. Without one, the configured API type is
                // used.
                tipo = App.Parametros.Multibanco.APIPagamentoTipos;
            }

            // ir buscar o default de acordo com os parametros
            if (tipo == null && App.Parametros.Multibanco.MultibancoVisivel)
            {
                // Reached only when both the request and the configuration give no type and
                // multibanco is visible. In that case the wallet flow becomes the default.
                tipo = APIPagamentoTipos.MeoWallet;
            }

            // Loaded once and reused by the terms-and-conditions helpers and by the DinamicGateway
            // branch.
            var user = DOUtilizador.GetById(App.Operador.UserId);

            switch (tipo)
            {
                case APIPagamentoTipos.MeoWallet:
                    // The `as` cast yields null when the identity carries a different UserInfo
                    // type.
                    var portalIdentity = ((SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;
                    // Takes the first of the user's references whose DataLimite is still in the
                    // future. The reference is mapped to a MultibancoInfoViewModel only to test
                    // whether one exists.
                    var refUser = App.DB2.Query<DOReferenciaUtilizador>()
                        .Where("refUtilizador = @uid AND DataLimite > GETDATE()")
                        .Parameters(new {uid = portalIdentity.UserId})
                        .ToList().Select(m => new MultibancoInfoViewModel()
                        {
                            EntidadeMB = m.Entidade,
                            ReferenciaMB = m.Referencia,
                            ValorMinimo = m.MontanteMinimo,
                            ValorMaximo = m.MontanteMaximo
                        }).FirstOrDefault();

                    // A user with a live reference goes straight to the wallet page. Otherwise the
                    // adhesion page is shown, with the terms in both HTML and PDF form.
                    if (refUser != null)
                    {
                        if(Request.IsAjaxRequest())
                            return PartialView("~/Views/Charging/ValnotraWallet/Index.cshtml");
                        return View("~/Views/Charging/ValnotraWallet/Index.cshtml");
                    }
                
                    ViewBag.CondicoesUtilizacaoHTML = PlataformaCarregamento.GetTermosCondicoesHtml(user);
                    ViewBag.FicheiroCondicoesUtilizacao = PlataformaCarregamento.GetTermosCondicoesPdf(user);
                    if (Request.IsAjaxRequest())
                        return PartialView("~/Views/Charging/ValnotraWallet/_Aderir.cshtml");
                    return View("~/Views/Charging/ValnotraWallet/_Aderir.cshtml");
                // Builds an MB WAY form with the configured minimum and maximum amounts. The phone
                // number is prefilled from the user's custom data when that data exists.
                case APIPagamentoTipos.DinamicGateway:
                    var refUserD = DOReferenciaUtilizador.GetAtivoByUtilizador(user.ID);

                    var vm = new CarregarMBTiposViewModel()
                    {
                        TipoCarregamento = new TiposCarregamentoVM()
                        {
                            Tipo = TiposCarregamentosMultibanco.SIBS,
                            ValorMinimo = App.Parametros.Multibanco.MontanteMinimo,
                            ValorMaximo = App.Parametros.Multibanco.MontanteMaximo,
                            NumeroTelemovel = user.GetCustomUtilizador() == null
                                ? ""
                                : user.GetCustomUtilizador().TelemovelMBWay
                        }
                    };
                    if (Request.IsAjaxRequest())
                        return PartialView("~/Views/Charging/SIBS/_MBWay.cshtml", vm);
                    return View("~/Views/Charging/SIBS/_MBWay.cshtml", vm);
                // Same limits as the MB WAY form but for a reference request, so there is no phone
                // number.
                case APIPagamentoTipos.DPGMultibancoGateway:
                    var vm2 = new CarregarMBTiposViewModel()
                    {
                        TipoCarregamento = new TiposCarregamentoVM()
                        {
                            Tipo = TiposCarregamentosMultibanco.SIBS_Multibanco,
                            ValorMinimo = App.Parametros.Multibanco.MontanteMinimo,
                            ValorMaximo = App.Parametros.Multibanco.MontanteMaximo,
                        }
                    };
                    if (Request.IsAjaxRequest())
                        return PartialView("~/Views/Charging/SIBS/_MB.cshtml", vm2);
                    return View("~/Views/Charging/SIBS/_MB.cshtml", vm2);
                case APIPagamentoTipos.DPGMBWayGateway:
                    if (Request.IsAjaxRequest())
                        return PartialView("~/Views/Charging/SIBS/Index.cshtml");
                    return View("~/Views/Charging/SIBS/Index.cshtml");
                case APIPagamentoTipos.SIBSPaymentGateway:
                    
                    // Multibanco references are offered on the SPG page only when an SIBS entity
                    // is configured. A null or whitespace entity hides them.
                    ViewBag.TemMultibanco = (!String.IsNullOrWhiteSpace(App.Parametros.Multibanco.SIBSEntidade));
                    
                    
                    if (Request.IsAjaxRequest())
                        return PartialView("~/Views/Charging/SPG/Index.cshtml");
                    return View("~/Views/Charging/SPG/Index.cshtml");
                // Both gateway variants share one page, which leads to CarregarMB or
                // CarregarMBWay.
                case APIPagamentoTipos.PTPaymentGateway:
                case APIPagamentoTipos.PTPaymentGateway_Multibanco:
                    if (Request.IsAjaxRequest())
                        return PartialView("~/Views/Charging/Gateway/Index.cshtml");
                    return View("~/Views/Charging/Gateway/Index.cshtml");
                // Any other or unset type falls back to the home page instead of a top-up screen.
                default:
                    return View("~/Views/Home/Index.cshtml");
            }
        }

        /// <summary>
        /// Starts the MB WAY page with the user's stored phone and a zero amount for the client to
        /// fill in.
        /// </summary>
        public ActionResult MBWay()
        {
            var user = DOUtilizador.GetById(App.Operador.UserId);
            // UtilizadorID is taken from the operator, not from the request.
            var vm = new CarregamentoMBWayViewModel()
            {
                Telemovel = user.Telemovel,
                UtilizadorID = App.Operador.UserId,
                Valor = 0
            };
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/MBWay/Index.cshtml", vm);
            return View("~/Views/Charging/MBWay/Index.cshtml", vm);
        }

        /// <summary>
        /// Only re-renders the reference data already bound from the request. Nothing is looked up
        /// or stored.
        /// </summary>
        public ActionResult DpgShowMbData(CarregarMBTiposViewModel model)
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/SIBS/_MBData.cshtml", model);
            return View("~/Views/Charging/SIBS/_MBData.cshtml", model);
        }

        /// <summary>
        /// Saves the billing profile fields through PlataformaCarregamento and returns its Result
        /// as JSON.
        /// </summary>
        [HttpPost]
        public ActionResult EditProfile(CarregarCartaoViewModel model)
        {
            try
            {
                var returns = Result.NewOk("");
                // Stops at the first validation failure with a generic missing-field message and
                // does not report which field failed.
                if (ModelState.IsValid == false)
                {
                    return Json(Result.Error(MioResources.Strings.Falta_preencher_campo_obrigatorio_));
                }

                // App.Operador is cast with `as`, so a non-portal operator gives null here.
                PortalUserInfo portalIdentity = App.Operador as PortalUserInfo;
					// A titular who has chosen another account edits that account's user. Everyone
					// else, including a titular with AccountSelected 0, edits their own user.
					var user =
						(portalIdentity.AccountType == AuthenticationTypes.Titular &&
						 portalIdentity.AccountSelected != 0)
							? SIGE.Business.Apps.App.DB2.FindByKey<DOUtilizador>(portalIdentity.AccountSelected, true)
							: SIGE.Business.Apps.App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
				
				// The active reference may be absent. It is passed to AlteraDadosUtilizador as is.
				var refUser = DOReferenciaUtilizador.GetAtivoByUtilizador(user.ID);
				returns = PlataformaCarregamento.AlteraDadosUtilizador(refUser, user,
					model.Nome, model.Morada, model.Localidade, model.CodigoPostal, model.Nif, model.Email,
					model.Telemovel, model.TelemovelAlternativo);

                return Json(returns);
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown, so MVC's error handling still decides
                // the response.
                Log.DebugException("Aderir", e);
                throw;
            }
            
        }
        
        /// <summary>
        /// Shows the user's most recent still-valid pending reference, if any, above a form for a
        /// new gateway reference.
        /// </summary>
        public ActionResult CarregarMB()
        {

            // Only rows from the last six days that are Pending and already have a transaction ID
            // count. The newest one wins.
            var doc = App.DB2.Query<DODocumentoAPI>()
                .Where(" Provider in (4, 10) AND Data > DATEADD(d, -6, getdate()) AND Estado = 'Pending' AND len(TransactionID) > 0 AND refUtilizador = @UtilizadorID")
                .Parameters(new { UtilizadorID = this.UserID() })
                .OrderByDescending("Data").FirstOrDefault();

            ViewBag.HaveReferencias = false;

            if (doc != null)
            {
                ViewBag.HaveReferencias = true;
                // Valor is stored in cents. For example, 2500 becomes 25.00 and is formatted as
                // currency in the request culture.
                decimal valor = Convert.ToDecimal(doc.Valor);
                ViewBag.Entidade = doc.Entidade;
                ViewBag.Referencia = doc.Referencia;
                ViewBag.Montante = (valor / 100M).ToString("C");
                // The shown expiry is the creation date plus six days, which matches the six-day
                // window of the query. A null Data starts from DateTime.MinValue.
                ViewBag.DataValidade = doc.Data.GetValueOrDefault().AddDays(6).ToShortDateString();

            }

            // The form always uses the Gateway_Multibanco type, which Carregar and CarregarSPG
            // route to a reference request.
            var vm = new CarregarMBTiposViewModel()
            {
                TipoCarregamento = new TiposCarregamentoVM()
                {
                    Tipo = TiposCarregamentosMultibanco.Gateway_Multibanco,
                    ValorMinimo = App.Parametros.Multibanco.MontanteMinimo,
                    ValorMaximo = App.Parametros.Multibanco.MontanteMaximo
                }
            };
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/Gateway/_REFERENCE.cshtml", vm);
            return View("~/Views/Charging/Gateway/_REFERENCE.cshtml", vm);
        }

        /// <summary>
        /// Builds the gateway MB WAY form. The phone is prefilled from the user's custom data, or
        /// left empty when there is none.
        /// </summary>
        public ActionResult CarregarMBWay()
        {
            var user = DOUtilizador.GetById(App.Operador.UserId);
            var refUser = DOReferenciaUtilizador.GetAtivoByUtilizador(user.ID);

            var vm = new CarregarMBTiposViewModel()
            {
                TipoCarregamento = new TiposCarregamentoVM()
                {
                    Tipo = TiposCarregamentosMultibanco.Gateway_MBWay,
                    ValorMinimo = App.Parametros.Multibanco.MontanteMinimo,
                    ValorMaximo = App.Parametros.Multibanco.MontanteMaximo,
                    NumeroTelemovel = user.GetCustomUtilizador() == null
                        ? ""
                        : user.GetCustomUtilizador().TelemovelMBWay
                }
            };
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/Gateway/_MBWay.cshtml", vm);
            return View("~/Views/Charging/Gateway/_MBWay.cshtml", vm);
        }
        
        public ActionResult MetodosCarregamento()
        {
            
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/Gateway/_MetodosCarregamento.cshtml");
            return View("~/Views/Charging/Gateway/_MetodosCarregamento.cshtml");
        }

        /// <summary>
        /// Single entry point for the gateway forms. Reference types return the new entity and
        /// reference for display, while MB WAY types only confirm that the request was accepted.
        /// </summary>
        public async Task<ActionResult> Carregar(TiposCarregamentoVM tipoCarregamento)
        {
            var utilizador = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
            // The user is loaded by App.UtilizadorID with the flag set to true. An unknown ID
            // stops before any gateway call.
            if (utilizador == null) return Json(Result.Error(MioResources.Strings.Utilizador_nao_encontrado), JsonRequestBehavior.AllowGet);
            var gateway = new GatewayPagamento();
            Result<CarregarResposta> res = null;
            switch (tipoCarregamento.Tipo)
            {
                case TiposCarregamentosMultibanco.Dinamico:
                case TiposCarregamentosMultibanco.SIBS_Multibanco:
                case TiposCarregamentosMultibanco.Gateway_Multibanco:
                    // Valor is passed in currency units. The gateway's Result carries the entity
                    // and reference to show.
                    res = await gateway.CarregarMultibanco(utilizador.UtilizadorID, tipoCarregamento.Valor);
                    if(!res.Ok)
                        return Json(Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao), JsonRequestBehavior.AllowGet);

                    var vm = new CarregarMBTiposViewModel();
                    vm.Texto = MioResources.Strings.Texto_SIBS_Multibanco;
                    vm.TituloTabela = MioResources.Strings.Titulo_SIBS_Multibanco;
                    vm.Entidade = res.Value.Entidade;
                    vm.Referencia = res.Value.Referencia;
                    // Formatted from the requested amount, not from anything the gateway returned.
                    vm.Montante = tipoCarregamento.Valor.ToString("C");
                    vm.TipoCarregamento = tipoCarregamento;
                    vm.Tempo = MioResources.Strings.Imediato;
                    vm.Obs = MioResources.Strings.Obs_SIBS_Multibanco;
                    
                    // This success result has no JsonRequestBehavior.AllowGet, unlike the other
                    // returns. MVC serves it only for non-GET requests.
                    return Json(Result.NewOk(vm));
                case TiposCarregamentosMultibanco.MBWay:
                case TiposCarregamentosMultibanco.SIBS:
                case TiposCarregamentosMultibanco.Gateway_MBWay:
                    // The phone number comes from the form as entered and is not normalised here.
                    res = await gateway.CarregarMBWay(utilizador.UtilizadorID, tipoCarregamento.Valor, tipoCarregamento.NumeroTelemovel);
                    if (!res.Ok)
                        return Json(Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao), JsonRequestBehavior.AllowGet);

                    // No payment data is returned, because the payment is settled later through a
                    // provider callback.
                    return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
                default:
                    return Json(Result.Error(MioResources.Strings.Tipo_inválido), JsonRequestBehavior.AllowGet);
            }
        }

        #endregion

        #region MEOWallet

        /// <summary>
        /// Wallet notification. It parses the posted body, checks that the operation completed,
        /// skips operations already recorded, and then pays the invoice given by ExtInvoiceId
        /// through CallbackMultibanco.
        /// </summary>
        [AllowAnonymous]
        public ActionResult CallbackPTPay()
        {
            Log.Debug("wallet callback start ");
            
            // Rewinds the body stream before reading, because the framework may already have
            // consumed it.
            Request.InputStream.Position = 0;
            TextReader tr_1 = new StreamReader(Request.InputStream);
            string postData = tr_1.ReadToEnd();
            
            Log.Debug("wallet callback: " + postData);
            var client = new WalletClient(App.Parametros.Multibanco.WalletBaseUrl, App.Parametros.Multibanco.WalletApiKey);
            // The call is asynchronous but is blocked on through task.Result. Every later access
            // reuses the same completed result.
            var task = client.ReceiveCallback(postData);
            if (task.Result == null)
            {
                Log.Error("erro wallet: " + postData);
                return Json(Result.Error("Operation not completed"));
            }

            // Only a SUCCESS operation status continues. Every other status gets the same error
            // JSON and nothing is written.
            if (task.Result.OperationStatus != SIGE.Business.Logica.PlataformaPagamentos.MeoWallet.Data.TransactionStatus.SUCCESS)
                return Json(Result.Error("Operation not completed"));

            try
            {
                string erro = string.Empty;
                long processo = 0;
                // The event name is compared in upper case, so a "completed" event in any casing
                // passes.
                if (task.Result.Event.ToUpper() != "COMPLETED")
                {
                    erro = "erro wallet callback - Event not completed " + task.Result.user_error;
                    Log.Error(erro);
                    return Json(Result.Error("Not completed"));
                }

                // ExtInvoiceId must be a numeric DODocumento ID. A non-numeric ID is logged and
                // rejected.
                if (!long.TryParse(task.Result.ExtInvoiceId, out processo))
                {
                    erro = "erro wallet callback - parsing ExtInvoiceId";
                    Log.Error(erro);
                    return Json(Result.Error("erro wallet callback - parsing ExtInvoiceId"));
                }

                // Acts as the duplicate guard. If a movement already exists for this OperationId,
                // the callback returns Ok without issuing another receipt.
                var cp = DODocumentoCarregamentoMB.GetByOperationID(task.Result.OperationId.ToString());
                if (cp != null)
                    return Json(Result.NewOk(""));

                var db = DODocumento.GetByID(processo);
                // The `as` cast yields null when the document is not a FaturaSimplificada.
                var faturaSimplificada = DocumentBase.FromDbDocument(db) as FaturaSimplificada;
                // The operation ID is passed on so that the receipt movement is stored under it.
                // Later repeats of the callback then hit the guard above.
                return CallbackMultibanco(task.Result.Amount, faturaSimplificada, task.Result.OperationId.ToString());
            }
            catch (Exception ex)
            {
                // Any exception is returned as error JSON carrying its message, not as an HTTP
                // error status.
                return Json(Result.Error(ex.Message));
            }
        }

        /// <summary>
        /// Reference-payment notification, authenticated only by the chave query value. The amount
        /// comes in the query as valor.
        /// </summary>
        [AllowAnonymous]
        public ActionResult CallbackIfThenMultibanco(string chave, string entidade, string referencia, decimal valor, string data, string terminal)
        {
            // Any other key gets 401 before anything is read.
            if (chave != "YOUR_CALLBACK_KEY")
            {
                return new HttpStatusCodeResult(HttpStatusCode.Unauthorized);
            }
            try
            {
                // The duplicate guard for this path uses the trimmed reference plus the entity,
                // because no operation ID is available.
                var multibancoCarregamento = DODocumentoCarregamentoMB.GetByReferenciaEntidade(referencia.Trim(), entidade);
                if (multibancoCarregamento != null)
                    return Json(Result.NewOk(""));

                // The invoice lookup also strips inner spaces, so "123 456 789" is matched as
                // "123456789". The duplicate check above only trims the ends.
                var multibanco = DODocumentoMultibanco.GetByEntidadeReferencia(entidade, referencia.Trim().Replace(" ", ""));
                // A reference row without refDocumento looks up ID 0.
                var doc = DODocumento.GetByID(multibanco.refDocumento.GetValueOrDefault());
                var faturaSimplificada = DocumentBase.FromDbDocument(doc)  as FaturaSimplificada;
                // No operation ID is passed, so the movements are stored with the empty default.
                return CallbackMultibanco(valor, faturaSimplificada);

            }
            catch (Exception ex)
            {
                return Json(Result.Error(ex.Message));
            }
        }

        /// <summary>
        /// Settles an invoice from a received amount. The part up to the outstanding balance
        /// becomes a receipt, and any excess becomes an advance receipt for the same billing
        /// entity. For example, with 30 outstanding and 50 paid, the receipt is 30 and the advance
        /// is 20.
        /// </summary>
        private ActionResult CallbackMultibanco(decimal valor, FaturaSimplificada db, string operacao = "")
        {
            decimal montantePagamento = valor;
            var montanteAdiantado = 0.0m;
            // When the amount does not exceed GetPorPagar, the whole amount goes to the receipt
            // and no advance is created.
            if (montantePagamento > db.DbDocumento.GetPorPagar())
            {
                montantePagamento = db.DbDocumento.GetPorPagar();
                montanteAdiantado = valor - montantePagamento;
            }

            ResultDocumento res = null;
            // When nothing is outstanding, montantePagamento is 0, this block is skipped, and the
            // full amount becomes the advance.
            if (montantePagamento > 0)
            {
                // Any early return inside this scope leaves it without Complete, so the receipt,
                // payment and movement written so far are rolled back together.
                using (var transaction = App.DB2.GetTransationScope())
                {
                    // The receipt goes into the Caixa_Multibanco series and the configured
                    // multibanco till.
                    res = db.AddRecibo(DOTipoDocumentoSeriePostoAplicacao.GetSerie(TiposConfiguracaoSerie.Caixa_Multibanco), App.Parametros.Multibanco.CaixaMB);

                    if (res.Ok == false)
                        return Json(res.ToResult());

                    var recibo = DocumentBase.FromDbDocument(res.Value) as Recibo;
                    // The payment line uses the first multibanco payment mode. It is saved only at
                    // the end of this scope.
                    var pagamento = recibo.AddPagemento(DOModoPagamento.GetFirstModoPagamentoMultibanco(), montantePagamento, App.Parametros.Multibanco.CaixaMB.ID);
                    // Links the operation ID to the receipt. CallbackPTPay's duplicate guard looks
                    // for this record.
                    var resultMovimento =
                        DODocumentoCarregamentoMB.InsertMovimento(operacao, recibo.DbDocumento.ID);

                    if (!resultMovimento.Ok)
                        return Json(resultMovimento);

                    // Moves the invoice's reference record to the issued state inside the same
                    // transaction.
                    var pre = DODocumentoMultibanco.EstadoEmitido(db.DbDocumento);
                    if (!pre.Ok)
                        return Json(pre);

                    var resultPagamento = App.DB2.Save(pagamento);
                    // The scope commits only when the payment saves. A failed save rolls back the
                    // whole receipt.
                    if (resultPagamento.Ok)
                        transaction.Complete();
                }
                // With no excess, the response is the receipt's result.
                if (montanteAdiantado <= 0)
                    return Json(res.ToResult());

            }
            if (montanteAdiantado > 0)
            {
                // A separate transaction, so by this point the receipt from the first scope has
                // already been committed on its own.
                using (var transaction = App.DB2.GetTransationScope())
                {
                    //cria adiantamento do montante que esta em excesso
                    var adiantamento = DocumentFactory.Current.NewReciboAdiantamento(db.DbDocumento.GetEntidadeFaturacao(), App.Parametros.Multibanco.CaixaMB,DOTipoDocumentoSeriePostoAplicacao.GetSerie(TiposConfiguracaoSerie.CaixaRAvulso),App.DB2.NowUtc);
                    adiantamento.AddLinhaValor("Adiantamento referente ao excedente do pagamento por Entidade/Referência",montanteAdiantado);

                    ((Recibo)adiantamento).AddPagemento(DOModoPagamento.GetFirstModoPagamentoMultibanco(), montanteAdiantado, App.Parametros.Multibanco.CaixaMB.ID);
                    // Saves the advance document with its line and payment. A failure returns
                    // before the movement is written and before the scope completes.
                    res = adiantamento.Save("", null, null, null);
                    if (!res.Ok)
                        return Json(res.ToResult());

                    // The same operation ID is recorded again for the advance. One operation can
                    // therefore map to both a receipt and an advance.
                    var resultMovimento =
                        DODocumentoCarregamentoMB.InsertMovimento(operacao, adiantamento.DbDocumento.ID);

                    if (!resultMovimento.Ok)
                        return Json(resultMovimento);
                    transaction.Complete();
                }

                return Json(res.ToResult());
            }
            else
            {
                // Reached only when nothing was paid and there is no excess, for example a zero
                // amount. Nothing is written.
                return Json(Result.NewOk(""));

            }
        }

        /// <summary>
        /// Anonymous return endpoint for an operation ID. It verifies the operation with
        /// PlataformaCarregamento and dispatches on the key that the platform returns.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public ActionResult Retorno(string opid)
        {
            lock (lockRetorno)
            {
                Log.Debug("Retorno: OPID  = " + opid);

                // An empty opid or "0" is rejected before any platform call.
                if (string.IsNullOrEmpty(opid) || opid == "0")
                    return Json(Result.Error(MioResources.Strings.invalido));

                // The platform's verification result is returned as is when it fails. On success
                // it carries the key, amount and operation ID.
                var resultCheck = PlataformaCarregamento.VerificaCallback(opid);
                if (!resultCheck.Ok)
                    return Json(resultCheck, JsonRequestBehavior.AllowGet);

                var resposta = resultCheck.Value;

                // The key must have exactly three underscore-separated parts: a prefix, an
                // operation kind, and a numeric ID. For example, "X_CARR_42" tops up user 42.
                var chave = resposta.Chave.Split('_');
                if (chave.Length != 3)
                    return Json(Result.Error(MioResources.Strings.invalido));

                var processo = 0L;
                if (!long.TryParse(chave[2], out processo))
                    return Json(Result.Error(MioResources.Strings.invalido));

                // CARR and USER both top up a user's account, and processo is read as a user ID.
                if (chave[1] == "CARR" || chave[1] == "USER")
                {
                    CarregarUtilizador(resposta, processo);
                }

                else if (chave[1] == "EPAG")
                {
                    PagarDocumento(resposta, processo);
                }

                else if (chave[1] == "PPAG")
                {
                    // For PPAG, processo is a DODocumentoAPI ID, not a user or document ID.
                    PagarPreInscricao(resposta, processo);
                }

                // The handlers return nothing and only log their failures. The caller therefore
                // gets Ok for any well-formed key, including an unknown kind.
                return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
            }
        }
        
        private void PagarDocumento(CallBackResponse resposta, long processo)
        {
        }

        /// <summary>
        /// Settles a pre-registration by running the stored transaction through ProcessarCallback
        /// as a success. It then registers the resulting document's description with the platform.
        /// </summary>
        private void PagarPreInscricao(CallBackResponse resposta, long documentoAPIID)
        {
            var documentoApi = DODocumentoAPI.GetByID(documentoAPIID);
            // The status is forced to "Success", because Retorno has already verified the
            // operation with the platform.
            var res = ProcessarCallback(documentoApi.TransactionID, "Success");
            if (res.Ok)
            {
                // Reloaded because processing sets refDocumento on the stored row, not on the
                // instance read above. refDocumento.Value throws if it is still empty.
                var doc = DODocumentoAPI.GetByID(documentoAPIID);
                var dodoc = DODocumento.GetByID(doc.refDocumento.Value);
                PlataformaCarregamento.RegistaDocumento(resposta.OperationID, dodoc.Descricao);
            }
        }
        
        /// <summary>
        /// Credits a top-up to the user's normal account and links it to the operation ID. It never
        /// throws to the caller: every failure is only logged.
        /// </summary>
        private void CarregarUtilizador(CallBackResponse carregamento, long processo)
        {
           
            // The top-up till must be open before a document can be issued. It is opened on demand
            // at the current post, and the method stops if opening fails.
            if (DOFechoCaixa.CheckCaixaAberta(App.Parametros.Multibanco.CaixaCarregamentoMB) == false)
            {
                var resultAbrir = DOFechoCaixa.AbrirCaixa(App.Parametros.Multibanco.CaixaCarregamentoMB, App.Posto);
                if (resultAbrir.Ok == false)
                {
                    Log.Error("Carregamento MB CarregarUtilizador | Abrir Caixa | " + resultAbrir.Message);
                    return;
                }
            } 

            // processo here is the user ID taken from the Retorno key.
            var utilizador = DOUtilizador.GetById(processo);

            if (utilizador == null)
            {
                Log.Error("Utilizador inválido");
                return;
            }

            var contanormal = utilizador.GetUtilizadorContaNormal();
            if (contanormal == null)
            {
                Log.Error("Utilizador sem conta");
                return;
            }

            var refModoPagamento = 0L;
            
            // The licence decides which payment mode is used. Either branch can leave the mode at
            // 0 when nothing is configured.
            if (DOLicenca.IsDrarafen())
            {
                var modoPag =
                  App.DB2.Query<DOModoPagamento>()
                      .Where("Tipo = 11")
                      .FirstOrDefault();
                
                if(modoPag != null)
                        refModoPagamento = modoPag.ID;
            }
            else
            {
                refModoPagamento = DOModoPagamento.GetFirstModoPagamentoMultibanco();
            }

            // 0 means no usable payment mode was found. Nothing is written in that case.
            if (refModoPagamento == 0)
            {
                Log.Error("O sistema não tem o modo pagamento multibanco configurado");
                return;
            }
           
            // The whole amount is booked as a single payment in the chosen mode.
            var modeViewModel = new ModosPagamentoDetailsViewModel()
            {
                TipoPagamentoId = refModoPagamento,
                DinheiroValor = carregamento.Valor
            };

            // Acts as the duplicate guard. An operation already linked to a document only
            // re-registers that document's description, so a repeated return never creates a
            // second top-up.
            var resultMovimento = DODocumentoCarregamentoMB.GetByOperationID(carregamento.OperationID);
            if (resultMovimento != null)
            {
                var d = DODocumento.GetByID(resultMovimento.refDocumento.Value);
                Log.Debug("Carregamento já realizado: " + d.Descricao);
                PlataformaCarregamento.RegistaDocumento(carregamento.OperationID, d.Descricao);
            }else
            try
            {
                Result<DODocumento> resultado;
                // The top-up document and its movement are committed together. Either early return
                // leaves the scope without Complete, so both are rolled back.
                using (var scope = App.DB2.GetTransationScope())
                {
                    // Issues the top-up document into the user's normal account, using the
                    // configured top-up series and till.
                    resultado = DocOperations.Carregamento(carregamento.Valor, contanormal.ID, modeViewModel,
                            App.Parametros.Multibanco.SerieCarregamentoMB, App.Parametros.Multibanco.CaixaCarregamentoMB,
                            null, false);

                    if (resultado.Ok == false)
                    {
                        Log.Error("Erro ao criar documento carregamento: " + resultado.Message);
                        return;
                    }

                    var movimento = DODocumentoCarregamentoMB.InsertMovimento(carregamento.OperationID, resultado.Value.ID);

                    if (movimento.Ok == false)
                    {
                        Log.Error("Erro ao inserir o movimento: " + movimento.Message);
                        return;
                    }
                    scope.Complete();
                }

                // Registered only after the commit, so the platform is told only about documents
                // that were kept.
                PlataformaCarregamento.RegistaDocumento(carregamento.OperationID, resultado.Value.Descricao);
            }catch(Exception ex) {
                // Exceptions, including those raised while committing the scope, are logged only.
                Log.Error(ex);
            }
        }


        #endregion

        #region privates

        /// <summary>
        /// Returns at most 30000 IDs. A larger list has its first 30000 removed from the caller's
        /// list and returned. Repeated calls on 70000 IDs give 30000, then 30000, then the
        /// remaining 10000 as the same list object.
        /// </summary>
        private List<long> GetCarregamentos(List<long> cp)
        {
            if (cp.Count <= 30000)
                return cp;
            
                var i = 0;
                var list = new List<long>();
                while (cp.Count > 0 && i < 30000)
                {
                    list.Add(cp[0]);
                    cp.RemoveAt(0);
                    i += 1;
                }
                return list;
            
        }
        /// <summary>
        /// Emails the user the entity, reference and amount from a DPG reference response, together
        /// with instructions for paying at an ATM. The amount is appended to the text with a euro
        /// sign as received.
        /// </summary>
        private void SendEmail(DOUtilizador user, SIBSResponse response)
        {
            var Entidade = response.resultDetails.ptmntEntty;
            var Referencia = response.resultDetails.pmtRef;
            var Valor = response.amount;
            // Uses the sender of the default configured email server. No attachments are sent.
            var result = DOConfigEmailServer.GetDefault().GetSender()
                        .Send(user.EmailUtilizador,
                            MioResources.Strings.PedidoReferenciaCarregamento,
                            "<p>O seu pedido de Entidade / Referência MB para carregamento foi efetuado com sucesso:</p>" +
                            "<p>Entidade: " + Entidade + "</p>" +
                            "<p>Referência: " + Referencia + "</p>" +
                            "<p>Montante: " + Valor + "€</p>"+
                             "<br>" +
                            "<p>Para efetuar o carregamento na rede SIBS, selecione a operação PAGAMENTOS e depois PAGAMENTOS de SERVIÇOS / COMPRAS," +
                            " introduzindo em seguida, a entidade, a referencia e o valor. O talão emitido pela caixa automática faz prova de carregamento, " +
                            "Conserve-o</p>", true, false, new System.Net.Mail.Attachment[0]);
        }
        #endregion

        #region sibs payment gateway

        /// <summary>
        /// CarregarDPG
        /// </summary>
        /// <param name="tipoCarregamento"></param>
        /// <returns></returns>
        public ActionResult CarregarDPG(TiposCarregamentoVM tipoCarregamento)
        {
            
            // The user is loaded by App.UtilizadorID with the flag set to true. An unknown ID
            // stops before any validation or gateway call.
            var user = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
            if (user == null) return Json(Result.Error(MioResources.Strings.Utilizador_nao_encontrado), JsonRequestBehavior.AllowGet);

            // Both bounds are inclusive. With a minimum of 5, an amount of 4.99 is rejected and 5
            // is accepted.
            var min = App.Parametros.Multibanco.MontanteMinimo;
            var max = App.Parametros.Multibanco.MontanteMaximo;

            if (tipoCarregamento.Valor < min)
                return Json(
                    Result.Error(MioResources.Strings.Montante_Superior_A + " " + min.ToString()), JsonRequestBehavior.AllowGet);

            if (tipoCarregamento.Valor > max)
                return Json(
                    Result.Error(MioResources.Strings.Montante_Inferior_A + " " + max.ToString()), JsonRequestBehavior.AllowGet);

            switch (tipoCarregamento.Tipo)
            {
                // Reference request. It builds the request, sends it, stores the row as DPG_MB
                // with the returned entity and reference, shows them and emails them.
                case TiposCarregamentosMultibanco.SIBS_Multibanco:

                    var vm = new CarregarMBTiposViewModel();

                    // A reference request needs no phone number, so an empty one is passed.
                    var dpg = new DPGClient(tipoCarregamento.Valor, "");

                    Log.Debug("3");
                    // Builds the request on the client. A failure here stops before anything is
                    // sent.
                    var resultMb = dpg.createMbRequest();
                    if (resultMb.Ok == false)
                        return Json(Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao));
                    Log.Debug("4");

                    var response = DPGClient.Request(dpg);
                    // Both the transport result and the provider's result code must indicate
                    // success before anything is stored.
                    if (!response.Ok || !DPGClient.isSuccess(response.Value.result.Code))
                        return Json(
                            Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao),
                            JsonRequestBehavior.AllowGet);

                    Log.Debug("5");
                    // The row is keyed by the merchant transaction ID, which is what later status
                    // lookups by transaction ID will match.
                    var txId = response.Value.merchantTransactionId;
                    // The amount is stored in cents by truncation, so 12.345 becomes 1234.
                    var res = DODocumentoAPI.InsertMovimento(txId, 0, user.Telemovel, user.ID, (int) (tipoCarregamento.Valor*100M),
                        TipoPaymentProvider.DPG_MB, "001", 0, "", 
                            response.Value.resultDetails.ptmntEntty, response.Value.resultDetails.pmtRef, null);
                    Log.Debug("6");

                    if (!res.Ok)
                        return Json(
                            Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao),
                            JsonRequestBehavior.AllowGet);
                    Log.Debug("7");

                    vm.Texto = MioResources.Strings.Texto_SIBS_Multibanco;
                    vm.TituloTabela = MioResources.Strings.Titulo_SIBS_Multibanco;
                    vm.Entidade = response.Value.resultDetails.ptmntEntty;
                    vm.Referencia = response.Value.resultDetails.pmtRef;
                    vm.Montante = string.Format(response.Value.amount, "C");
                    vm.TipoCarregamento = tipoCarregamento;
                    vm.Tempo = MioResources.Strings.Imediato;
                    vm.Obs = MioResources.Strings.Obs_SIBS_Multibanco;
                        Log.Debug("8");
                    // The email is sent only after the row has been stored. The JSON answer does
                    // not depend on whether the email was sent.
                    SendEmail(user, response.Value);
                    return Json(Result.NewOk(vm));

                // Phone-payment request. Its row is keyed by the response id, not by a merchant
                // transaction ID, and it stores no entity or reference.
                case TiposCarregamentosMultibanco.SIBS:

                    var dpgmbway = new DPGClient(tipoCarregamento.Valor, tipoCarregamento.NumeroTelemovel);
                    var resultMBway = dpgmbway.createMBWayRequest();
                    if (resultMBway.Ok == false)
                        return Json(Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao));

                    var responseMBWay = DPGClient.Request(dpgmbway);
                    if (!responseMBWay.Ok)
                        return Json(
                            Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao),
                            JsonRequestBehavior.AllowGet);

                   var txIdMBWay = responseMBWay.Value.id;
                    var resMBWay = DODocumentoAPI.InsertMovimento(txIdMBWay, 0, tipoCarregamento.NumeroTelemovel, user.ID,
                        (int) (tipoCarregamento.Valor*100M),
                        TipoPaymentProvider.DPG_MBWay, "001", 0, "", "", "", null);
                    
                        if (!resMBWay.Ok)
                            return
                                Json(Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao),
                                    JsonRequestBehavior.AllowGet);
                    
                    return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
            }
            
            // Any other type reaches here, after the amount checks have passed.
            return Json(Result.Error(MioResources.Strings.Tipo_inválido), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region payment gateway associacoes e fora do cinema

        /// <summary>
        /// Wizard step after the type is chosen. It returns JSON with the rendered HTML and the
        /// next step number. Fixed-reference types jump straight to step 3, and the others render
        /// step 2 to ask for the amount.
        /// </summary>
        public ActionResult GoToStep2(TiposCarregamentoVM tipoCarregamento)
        {
            var result = new CarregarResponseViewModel();
            var vm = new CarregarMBTiposViewModel();
            vm.TipoCarregamento = tipoCarregamento;
            var user = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
            // The active reference can be null. The MB WAY and SIBS branches allow for that, and
            // the others read it directly.
            var refUser = DOReferenciaUtilizador.GetAtivoByUtilizador(user.ID);
            switch (tipoCarregamento.Tipo)
            {
                case TiposCarregamentosMultibanco.Dinamico:
                    vm.Texto = MioResources.Strings.Texto_MBDinamico;
                    break;
                // The annual reference is fixed, so step 3 shows it straight away with no amount
                // and no request.
                case TiposCarregamentosMultibanco.Multibanco:
                    
                    vm.Texto = MioResources.Strings.Texto_MB_Anual;
                    vm.TituloTabela = MioResources.Strings.Texto_MB_Anual;
                    vm.Entidade = refUser.Entidade;
                    vm.Referencia = refUser.Referencia;
                    vm.Tempo = MioResources.Strings.Tempo_MBAnual;
                    vm.Obs = MioResources.Strings.Obs_MBAnual;
                    vm.TipoCarregamento = tipoCarregamento;
                    result.Step = 3;
                    result.View = RenderRazorViewToString("~/Views/Charging/_ChargingStep3.cshtml", vm);
                    return Json(result, JsonRequestBehavior.AllowGet);
                // The phone number is prefilled from the active reference, or left empty when
                // there is none.
                case TiposCarregamentosMultibanco.MBWay:

                    vm.Texto = MioResources.Strings.Texto_MBWay;
                    vm.TipoCarregamento.NumeroTelemovel = refUser != null ? refUser.Telemovel : "";
                    break;
                case TiposCarregamentosMultibanco.SIBS:
                    vm.Texto = MioResources.Strings.Texto_SIBS;

                    vm.TipoCarregamento.NumeroTelemovel = refUser != null ? refUser.Telemovel : "";
                    break;
                case TiposCarregamentosMultibanco.MeoWallet:
                    vm.Texto = MioResources.Strings.Texto_MeoWallet;
                    vm.Imagem = 12;
                    break;
                // A PayShop reference is requested only once. It is then saved on the user's
                // active reference and reused on later visits.
                case TiposCarregamentosMultibanco.PayShop:
                    string referenciaPayShop = "";
                    if (string.IsNullOrEmpty(refUser.ReferenciaPayShop))
                    {

                        var r = PlataformaCarregamento.PedidoReferenciaPayShop(user);
                        if (!r.Ok)
                        {
                            result.Ok = false;
                            result.Message = MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao;
                            return Json(result, JsonRequestBehavior.AllowGet);
                        }

                        referenciaPayShop = r.Value.Referencia;
                        refUser.ReferenciaPayShop = referenciaPayShop;
                        // Saved so that the next visit takes the cached branch below.
                        App.DB2.Update(refUser);
                    }
                    else
                    {
                        referenciaPayShop = refUser.ReferenciaPayShop;
                    }

                        vm.Texto = MioResources.Strings.Texto_PayShop;
                        vm.TituloTabela = "";
                        vm.Referencia = referenciaPayShop;
                        vm.Tempo = MioResources.Strings.Imediato;
                        // The observations text is extended with HTML links that the view renders.
                        vm.Obs = MioResources.Strings.Obs_Payshop + @"</br><a href='https://www.payshop.pt/fepsapl/app/open/showSearchAgent.jspx'>https://www.payshop.pt/fepsapl/app/open/showSearchAgent.jspx</a></br>
                                                     <a href='https://www.ctt.pt/feapl_2/app/open/stationSearch/stationSearch.jspx?lang=def'>https://www.ctt.pt/feapl_2/app/open/stationSearch/stationSearch.jspx?lang=def</a>";
                        vm.TipoCarregamento = tipoCarregamento;
                        result.Step = 3;
                        result.View = RenderRazorViewToString("~/Views/Charging/_ChargingStep3.cshtml", vm);
                        result.Ok = true;
                        return Json(result, JsonRequestBehavior.AllowGet);
            }

            // Types that need an amount next land here. Ok is left at its default.
            result.Step = 2;
            result.View = RenderRazorViewToString("~/Views/Charging/_ChargingStep2.cshtml", vm);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Final wizard step. It performs the chosen top-up and tells the client through Step and
        /// Message what to do next.
        /// </summary>
        public ActionResult GoToStep3(TiposCarregamentoVM tipoCarregamento)
        {
            var result = new CarregarResponseViewModel();
            var vm = new CarregarMBTiposViewModel();
            // Echoes the type as an int so that the client can branch on it.
            result.Tipo = (int) tipoCarregamento.Tipo;
            var user = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
            var refUser = DOReferenciaUtilizador.GetAtivoByUtilizador(user.ID);

            switch (tipoCarregamento.Tipo)
            {
                case TiposCarregamentosMultibanco.Dinamico:

                    // Creates a one-off reference for the amount. Step 3 then shows its entity,
                    // reference and the value that the platform returned.
                    var r = PlataformaCarregamento.CarregarUtilizadorNow(refUser, tipoCarregamento.Valor);
                    if (!r.Ok)
                    {
                        result.Ok = false;
                        result.Message = MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao;
                        return Json(result, JsonRequestBehavior.AllowGet);
                    }

                    vm.Texto = MioResources.Strings.Texto_MBDinamico;
                    vm.TituloTabela = MioResources.Strings.Titulo_MBDinamico;
                    vm.Entidade = r.Value.Entidade;
                    vm.Referencia = r.Value.Referencia;
                    vm.Montante = r.Value.Valor.ToString("C");
                    vm.TipoCarregamento = tipoCarregamento;
                    vm.Tempo = MioResources.Strings.Imediato;
                    vm.Obs = MioResources.Strings.Obs_MBDinamico;
                    result.Step = 3;
                    result.View = RenderRazorViewToString("~/Views/Charging/_ChargingStep3.cshtml", vm);
                    break;
                case TiposCarregamentosMultibanco.MBWay:
                    var rMBWay = PlataformaCarregamento.CarregarUtilizador(refUser, tipoCarregamento.Valor, "4", tipoCarregamento.NumeroTelemovel);
                    if (!rMBWay.Ok)
                    {
                        result.Ok = false;
                        result.Message = MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao;
                        return Json(result, JsonRequestBehavior.AllowGet);
                    }

                    // Step 1 together with a message indicates that the request went to the phone
                    // and that there is nothing more to show.
                    result.Message = MioResources.Strings.Message_MBWay;
                    result.Step = 1;
                    break;
                case TiposCarregamentosMultibanco.MeoWallet:
                    var rMeoWallet = PlataformaCarregamento.CarregarUtilizador(refUser, tipoCarregamento.Valor);
                    if (!rMeoWallet.Ok)
                    {
                        result.Ok = false;
                        result.Message = MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao;
                        return Json(result, JsonRequestBehavior.AllowGet);
                    }

                    // Message carries the URL that the platform returned for this top-up, not a
                    // text message.
                    result.Message = rMeoWallet.Value.Url;
                    result.Step = 2;
                    break;
                case TiposCarregamentosMultibanco.AutorizacaoDeCredito:

                    // Credits the normal account directly, using the configured
                    // credit-authorization series and plan, with no payment provider involved.
                    var rAut = DocOperations.AutorizacaoDeCredito(tipoCarregamento.Valor, user.GetUtilizadorContaNormal().ID,
                        App.Parametros.Multibanco.SerieAutorizacaoDeCredito,
                        App.Parametros.Multibanco.PlanoAutorizacaoDeCredito);
                    if (!rAut.Ok)
                    {
                        Log.Warn("Autorização de crédito: " + rAut.Message);
                        result.Ok = false;
                        result.Message = MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao;
                        return Json(result, JsonRequestBehavior.AllowGet);
                    }

                    result.Message = "Autorização de crédito realizada com sucesso";
                    result.Step = 1;

                    break;
            }

            // Every path that gets this far, including types with no case, reports Ok. An
            // unmatched type leaves Step and View unset.
            result.Ok = true;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult CalculateTax(string montante, int tipo)
        {
            // Type 100 short-circuits to a zero fee with a range of 0 to 9999, without calling the
            // platform.
            if (tipo == 100)
            {
                var resultado = QuabeLor.Core.Types.Result.NewOk(new TaxaResponse()
                {
                    Ok = true,
                    Taxa = 0.00M,
                    MontanteMinimo = 0.00M,
                    MontanteMaximo = 9999M
                });

                return Json(resultado);
            }

            // montante is passed on as the raw posted string, and parsing it is left to GetTaxa.
            var result = PlataformaCarregamento.GetTaxa(montante, tipo);

            return Json(result);
        }

        #endregion


        #region privates

        /// <summary>
        /// Render a RAZOR HTML Page / Partial
        /// </summary>
        /// <param name="viewName">"~/Views/this_activity_view.cshtml"</param>
        /// <param name="model"></param>
        /// <returns>RazorViewToString</returns>
        public string RenderRazorViewToString(string viewName, object model = null)
        {
            // Renders a view to a string so that the wizard actions can embed HTML in JSON. The
            // model is set on the controller's ViewData, which the view context then uses.
            ViewData.Model = model;
            using (var sw = new StringWriter())
            {
                // The view is resolved as a partial, so no layout is applied.
                var viewResult = ViewEngines.Engines.FindPartialView(ControllerContext,
                    viewName);
                var viewContext = new ViewContext(ControllerContext, viewResult.View,
                    ViewData, TempData, sw);
                viewResult.View.Render(viewContext, sw);
                // The view is released back to its engine once the output has been captured.
                viewResult.ViewEngine.ReleaseView(ControllerContext, viewResult.View);
                return sw.GetStringBuilder().ToString();
            }
        }

        #endregion

        #region MB Gateway Sigev3

        /// <summary>
        /// Server-to-server top-up for SIGEV3. It is authenticated only by the X-IBM-Client-Id
        /// header matching the configured SIBS entity ID, and it returns the new DocumentoAPI ID
        /// for later status and link calls.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<ActionResult> SIGEV3CarregarSPG(long utilizadorID, decimal valor, string numeroTelemovel, int tipoDocumento)
        {
            var headerValue = Request.Headers.GetValues("X-IBM-Client-Id").FirstOrDefault();
            if (headerValue != App.Parametros.Multibanco.SIBSGatewayEntityId)
                return Json(Result.Error<long>("Autenticação inválida."), JsonRequestBehavior.AllowGet);

            var gateway = new GatewayPagamento();
            // tipoDocumento is cast straight to GatewayTipoDocumento, and the origin is tagged
            // SIGEV3 so that the gateway can tell these requests apart.
            var resMBWay =
                await gateway.CarregarMBWay(utilizadorID, valor, numeroTelemovel, (GatewayTipoDocumento)tipoDocumento, PedidoPagamentoOrigem.SIGEV3);
            
            if (!resMBWay.Ok)
                return Json(Result.Error(resMBWay.Message), JsonRequestBehavior.AllowGet);

            return Json(Result.NewOk(resMBWay.Value.DocumentoApiID), JsonRequestBehavior.AllowGet);
            
        }

        /// <summary>
        /// SPG top-up for the logged-in user. It accepts only the two gateway types, and any
        /// exception is logged and returned as error JSON.
        /// </summary>
        public async Task<ActionResult> CarregarSPG(TiposCarregamentoVM tipoCarregamento)
        {
            try
            {
                if (tipoCarregamento.Tipo != TiposCarregamentosMultibanco.Gateway_MBWay
                    && tipoCarregamento.Tipo != TiposCarregamentosMultibanco.Gateway_Multibanco)
                {
                    Log.Error("SIBS Payment Gateway CarregarSPG | Tipo errado: " + tipoCarregamento.Tipo);
                    return Json(Result.Error(MioResources.Strings.Ocorreu_um_erro_ao_realizar_a_operacao), JsonRequestBehavior.AllowGet);
                }

                var gateway = new GatewayPagamento();
                switch (tipoCarregamento.Tipo)
                {
                    case TiposCarregamentosMultibanco.Gateway_MBWay:
                        var resMBWay = await gateway.CarregarMBWay(App.UtilizadorID, tipoCarregamento.Valor, tipoCarregamento.NumeroTelemovel);

                        if (!resMBWay.Ok)
                            return Json(Result.Error(resMBWay.Message), JsonRequestBehavior.AllowGet);

                        return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
                    case TiposCarregamentosMultibanco.Gateway_Multibanco:
                        
                        // The gateway returns only the row ID, so the row is read back below to
                        // get the entity and reference it stored.
                        var resMB = await gateway.CarregarMultibanco(App.UtilizadorID, tipoCarregamento.Valor);
                        if (!resMB.Ok)
                            return Json(Result.Error(resMB.Message), JsonRequestBehavior.AllowGet);

                        var documentoAPI = DODocumentoAPI.GetByID(resMB.Value.DocumentoApiID);

                        var vm = new CarregarMBTiposViewModel();
                        vm.Texto = MioResources.Strings.Texto_SIBS_Multibanco;
                        vm.TituloTabela = MioResources.Strings.Titulo_SIBS_Multibanco;
                        vm.Entidade = documentoAPI.Entidade;
                        vm.Referencia = documentoAPI.Referencia;
                        vm.Montante = string.Format(tipoCarregamento.Valor.ToString(),"C");
                        vm.TipoCarregamento = tipoCarregamento;
                        vm.Tempo = MioResources.Strings.Imediato;
                        vm.Obs = MioResources.Strings.Obs_SIBS_Multibanco;

                        return Json(Result.NewOk(vm));
                    // Cannot be reached, because the guard above allows only the two handled
                    // types.
                    default:
                        return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
                        
                }
            }
            catch (Exception e)
            {
                Log.Error("SIBS Payment Gateway CarregarSPG | " + e.ToString());
                return Json(Result.Error(e.Message), JsonRequestBehavior.AllowGet);
            }
        }
        
        /// <summary>
        /// Cancels an SPG payment for SIGEV3 behind the same header check. When the configured API
        /// is not SPG, the preset failure result is returned.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<ActionResult> SIGEV3CancelarSPG(long id, decimal amount)
        {
            var headerValue = Request.Headers.GetValues("X-IBM-Client-Id").FirstOrDefault();
            if (headerValue != App.Parametros.Multibanco.SIBSGatewayEntityId)
                return Json(Result.Error<long>("Autenticação inválida."), JsonRequestBehavior.AllowGet);

            Result result = Result.Error("Falha ao cancelar!");

            if (App.Parametros.Multibanco.APIPagamentoTipos == APIPagamentoTipos.SIBSPaymentGateway)
                result = await SPGHelper.Cancelar(id, amount);

            return Json(result, JsonRequestBehavior.AllowGet);
        }
        
        /// <summary>
        /// Refund counterpart of SIGEV3CancelarSPG. Only the ID is passed to SPGHelper.Reembolsar.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<ActionResult> SIGEV3ReembolsarSPG(long id, decimal amount)
        {
            var headerValue = Request.Headers.GetValues("X-IBM-Client-Id").FirstOrDefault();
            if (headerValue != App.Parametros.Multibanco.SIBSGatewayEntityId)
                return Json(Result.Error<long>("Autenticação inválida."), JsonRequestBehavior.AllowGet);

            Result result = Result.Error("Falha ao cancelar!");

            if (App.Parametros.Multibanco.APIPagamentoTipos == APIPagamentoTipos.SIBSPaymentGateway)
                result = await SPGHelper.Reembolsar(id);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

     

        /// <summary>
        /// Returns the stored DocumentoAPI row as a ChargingSIGE3Documento, so that SIGEV3 can poll
        /// a payment's Estado.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<ActionResult> SIGEV3EstadoSPG(long id)
        {
            var headerValue = Request.Headers.GetValues("X-IBM-Client-Id").FirstOrDefault();
            if (headerValue != App.Parametros.Multibanco.SIBSGatewayEntityId)
                return Json(Result.Error<ChargingSIGE3Documento>("Autenticação inválida."), JsonRequestBehavior.AllowGet);

            var documentoAPI = DODocumentoAPI.GetByID(id);
            if (documentoAPI == null)
                return Json(Result.Error<ChargingSIGE3Documento>("Registo não encontrado"), JsonRequestBehavior.AllowGet);
            var result = new ChargingSIGE3Documento()
            {
                ID = documentoAPI.ID,
                Data = documentoAPI.Data,
                TransactionID = documentoAPI.TransactionID,
                Telemovel = documentoAPI.Telemovel,
                Identificador = documentoAPI.Identificador,
                refUtilizador = documentoAPI.refUtilizador,
                refTerceiro = documentoAPI.refTerceiro,
                Entidade = documentoAPI.Entidade,
                Referencia = documentoAPI.Referencia,
                Estado =  documentoAPI.Estado,
                DataEstado = documentoAPI.DataEstado,
                Provider = documentoAPI.Provider.Value,
                refDocumento = documentoAPI.refDocumento,
                Valor = documentoAPI.Valor,
                Tipo = documentoAPI.Tipo.Value
            };

            return Json(Result.NewOk(result), JsonRequestBehavior.AllowGet);
            
        }
        
        /// <summary>
        /// Links a SIGEV3 document ID to the API row and returns the save result.
        /// </summary>
        [HttpGet, AllowAnonymous]
        public async Task<ActionResult> SIGEV3DocumentoSPG(long id, long documentoid)
        {
            var headerValue = Request.Headers.GetValues("X-IBM-Client-Id").FirstOrDefault();
            if (headerValue != App.Parametros.Multibanco.SIBSGatewayEntityId)
                return Json(Result.Error<long>("Autenticação inválida."), JsonRequestBehavior.AllowGet);

            var documentoAPI = DODocumentoAPI.GetByID(id);
            if (documentoAPI == null)
                return Json(Result.Error<long>("Registo não encontrado"), JsonRequestBehavior.AllowGet);

            documentoAPI.refDocumento = documentoid;
            var result = App.DB2.Save(documentoAPI);
            return Json(result, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Static lock, so SPG notifications in this process are handled one at a time. This keeps
        /// the Estado checks in ProcessarCallback from running concurrently with each other.
        /// </summary>
        private static object s_dpgCallback = new System.Object();
       

        /// <summary>
        /// SPG webhook. It decrypts the body using the IV and tag headers, ignores test and
        /// non-PURS notifications, and passes purchases to ProcessarCallback.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public ActionResult CallbackSPG(int type = 0)
        {
            lock (s_dpgCallback)
            {
                // Every exit returns this same acknowledgement, including processing failures and
                // exceptions. NotificationID is filled in once the payload has been parsed.
                var response = new PaymentStatusNotificationCallback()
                {
                    NotificationID = "",
                    StatusCode = "200",
                    StatusMsg = "Success"
                };
                try
                {
                    var initializationVector = Request.Headers.GetValues("X-Initialization-Vector").FirstOrDefault();
                    var authenticationTag =  Request.Headers.GetValues("X-Authentication-Tag").FirstOrDefault();

                    Request.InputStream.Position = 0;
                    TextReader tr_1 = new StreamReader(Request.InputStream);
                    var encryptedBody = tr_1.ReadToEnd();
                    Log.Debug("X-Initialization-Vector > " + initializationVector);
                    Log.Debug("authenticationTag > " + authenticationTag);
                    Log.Debug("encryptedBody > " + encryptedBody);
                    
                    // type selects the SPG configuration used for decryption. Decryption with the
                    // IV and the authentication tag yields the JSON notification.
                    var notificationString =
                        SPGHelper.DecryptNotification((SPGType) type, initializationVector, authenticationTag, encryptedBody);
                    
                    JsonTextReader reader_1 = new JsonTextReader(new StringReader(notificationString));
                    JsonSerializer serializer_1 = new JsonSerializer();

                    Log.Debug("SIBS Payment Gateway Webhook | Notification | " + notificationString);
                    var postbackPayload = serializer_1.Deserialize<PaymentStatusNotification>(reader_1);
                    response.NotificationID = postbackPayload.NotificationID;
                    // A successful notification whose TransactionID is "WebhookTest" is
                    // acknowledged without any lookup.
                    if (postbackPayload.PaymentStatus == "Success" && postbackPayload.TransactionID == "WebhookTest")
                    {
                        return Content(JsonConvert.SerializeObject(response), "application/json");
                    }

                    // Only PURS payments are processed. Every other payment type is acknowledged
                    // and ignored.
                    if (postbackPayload.PaymentType != "PURS")
                    {
                        return Content(JsonConvert.SerializeObject(response), "application/json");
                    }

                    // The PaymentStatus string is passed through unchanged. ProcessarCallback
                    // decides whether it is a failure, a success, or neither.
                    var res = ProcessarCallback(postbackPayload.TransactionID, postbackPayload.PaymentStatus);
                    if (!res.Ok)
                    {
                        Log.Error("SIBS Payment Gateway Webhook | ProcessNotification | " + res.Message);
                        return Content(JsonConvert.SerializeObject(response), "application/json");
                    }

                    Log.Debug("SIBS Payment Gateway Webhook | End | " + JsonConvert.SerializeObject(response));
                    return Content(JsonConvert.SerializeObject(response), "application/json");
                }
                catch (Exception ex)
                {
                    Log.Error("SIBS Payment Gateway Webhook | " + ex.ToString());
                    return Content(JsonConvert.SerializeObject(response), "application/json");
                }
            }
        }

        /// <summary>
        /// Static lock that serializes Easypay notifications in this process.
        /// </summary>
        private static object easypayCallback = new System.Object();

        [AllowAnonymous]
        [HttpPost]
        public ActionResult CallbackEasypay()
        {
            lock (easypayCallback)
            {

                try
                {

                    // The header check applies only when a code is configured and the request has
                    // headers at all.
                    if (!string.IsNullOrEmpty(App.Parametros.Multibanco.EasypayCode))
                    {
                        if (Request.Headers.Count > 0)
                        {
                            // A missing header gives null, which never equals a configured code
                            // and so is rejected.
                            var code = Request.Headers.GetValues("x-easypay-code")?.FirstOrDefault();
                            if (code != App.Parametros.Multibanco.EasypayCode)
                            {
                                Log.Error("Easypay Webhook | código de autenticação não é válido!");
                                return new HttpStatusCodeResult(HttpStatusCode.InternalServerError);
                            }
                        }
                        
                    }
                    Request.InputStream.Position = 0;
                    TextReader tr_1 = new StreamReader(Request.InputStream);
                    var notificationString = tr_1.ReadToEnd();
                    
                    Log.Debug("Easypay Webhook | Notification | " + notificationString);
                    
                    var notification = JsonConvert.DeserializeObject<Notification>(notificationString);
                  
                    // "success" maps to Success and "failed" to Error. Any other status stays
                    // empty, which ProcessarCallback treats as not successful and answers with Ok
                    // without writing anything.
                    string status = "";
                    if (notification.Status == "success")
                        status = "Success";
                    if (notification.Status == "failed")
                        status = "Error";
                    var res = ProcessarCallback(notification.Id, status);
                    if (!res.Ok)
                    {
                        Log.Error("Easypay Webhook | ProcessNotification | " + res.Message);
                        // A processing failure answers 500, unlike CallbackSPG, which always
                        // acknowledges.
                        return new HttpStatusCodeResult(HttpStatusCode.InternalServerError);
                    }

                    return new HttpStatusCodeResult(HttpStatusCode.OK);
                }
                catch (Exception ex)
                {
                    Log.Error("Easypay Webhook | " + ex.ToString());
                    return new HttpStatusCodeResult(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Paypay webhook. It verifies the signature over the raw body before parsing. It has no
        /// lock, unlike the other webhooks.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public ActionResult CallbackPaypay()
        {
            
            var sig =  Request.Headers.GetValues("PayPay-Signature")?.FirstOrDefault();
            
            Log.Debug("Paypay Webhook | signature | " + sig);
            
            Request.InputStream.Position = 0;
            TextReader tr_1 = new StreamReader(Request.InputStream);
            var notificationString = tr_1.ReadToEnd();
            
            Log.Debug("Paypay Webhook | Dody | " + notificationString);

            // The signature is checked against the exact text that was read, so the body must not
            // be altered before this point.
            var validSignature = PaypayClient.HasValidSignature(notificationString, sig);
            if (!validSignature)
            {
                Log.Error("Paypay Webhook | ProcessNotification | falha na validação da assinatura");
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            var notification = JsonConvert.DeserializeObject<Payment>(notificationString);

            
            // The raw state is the starting point. Only the cases below are renamed, and any other
            // state reaches ProcessarCallback as is.
            string status = notification.stateDetails?.state;
            if (notification.stateDetails?.state == "confirmed") 
                status = "Success";
            // A cancelled state, or a pending state with either of the two listed result codes, is
            // treated as Canceled.
            if (notification.stateDetails?.state == "cancelled" || 
                (notification.stateDetails?.state == "pending" && 
                 (notification.paymentMethod?.result?.code == "e02189" ||
                  notification.paymentMethod?.result?.code == "e02433")))
                status = "Canceled";
            
            if (status == "pending") // ignorar notificações sem estado final do pagamento
            {
                return new HttpStatusCodeResult(HttpStatusCode.OK);
            }
            // customUniqueId lets ProcessarCallback find the row by ID when no row yet matches the
            // transaction ID.
            var res = ProcessarCallback(notification.id, status, notification.customUniqueId);
            if (!res.Ok)
            {
                Log.Error("Paypay Webhook | ProcessNotification | " + res.Message);
                return new HttpStatusCodeResult(HttpStatusCode.InternalServerError);
            }

            return new HttpStatusCodeResult(HttpStatusCode.OK);
        }
        
        /// <summary>
        /// NonAction, so MVC never routes to it. It exposes ProcessarCallback to direct callers.
        /// </summary>
        [NonAction]
        public Result Teste(string transactionID, string paymentStatus)
        {
            return ProcessarCallback(transactionID, paymentStatus);
        }
        
        /// <summary>
        /// Applies a provider status to its DocumentoAPI row. Failures update Estado and
        /// DataEstado. A first success goes to the Inovar invoicing or to
        /// GatewayPagamento.Pagamento. Unknown statuses and already-final rows return Ok without
        /// change.
        /// </summary>
        public static Result ProcessarCallback(string transactionID, string paymentStatus, string customerUniqueID = null)
        {
         
            // The row is looked up by transaction ID first. customerUniqueID is tried only when
            // that finds nothing, and long.Parse throws if it is not numeric.
            var documentoAPI = DODocumentoAPI.GetByTransactionID(transactionID);
            if (documentoAPI == null)
            {
                if (!string.IsNullOrEmpty(customerUniqueID))
                {
                    documentoAPI = DODocumentoAPI.GetByID(long.Parse(customerUniqueID));
                }

                if (documentoAPI == null)
                {
                    Log.Error("SIBS Payment Gateway Webhook | DocumentoAPI null | TransactionID: " + transactionID);
                    return Result.Error("DocumentoAPI não encontrado");
                }
                // Stores the provider's transaction ID on the row found by ID, so later
                // notifications match it directly.
                App.DB2.UpdateProperties<DODocumentoAPI>(new {TransactionID = transactionID}, documentoAPI.ID);
            }

            if (paymentStatus == "Error" || paymentStatus == "Canceled" || paymentStatus == "Declined" ||
                paymentStatus == "Timeout" || paymentStatus == "Error")
            {
                // The failure status is written as the new Estado, using local time, and reported
                // as Ok.
                App.DB2.UpdateProperties<DODocumentoAPI>(new {Estado = paymentStatus, DataEstado = DateTime.Now}, documentoAPI.ID);
                return Result.NewOk("");
            }

            // Statuses that are neither failures nor Success, such as an empty string, are
            // acknowledged without change.
            if (paymentStatus != "Success")
                return Result.NewOk("O estado do pagamento não é sucesso!");
            
            // A row already in one of these final states is not processed again. Canceled is not
            // in the list, so a later Success on a canceled row still goes through.
            if (documentoAPI.Estado == "Success" || documentoAPI.Estado == "Declined" ||
                documentoAPI.Estado == "Timeout" || documentoAPI.Estado == "Error")
                return Result.NewOk("Transação já processada");

            // Pre-registration rows are invoiced locally. All other rows go to the gateway's
            // payment handling.
            if (documentoAPI.Tipo == (int) TipoPreInscricoesAPI.PreInscricoesInovar)
            {
                return ProcessarPreInscricoesInovar(documentoAPI, paymentStatus);
            }

            return GatewayPagamento.Pagamento(documentoAPI, paymentStatus, false);
        }

        #endregion


        #region INOVAR
        
        /// <summary>
        /// Invoices a paid pre-registration. It reads the billing data from Inovar, finds or
        /// creates the client by NIF, issues a sale, marks the row Success in the same transaction,
        /// and then reports the payment back to Inovar.
        /// </summary>
        private static Result ProcessarPreInscricoesInovar(DODocumentoAPI documentoAPI, string status)
        {
            // For these rows, Identificador holds the Inovar pre-registration ID. Convert.ToInt64
            // throws if it is not numeric.
            var inscricaoId = Convert.ToInt64(documentoAPI.Identificador);
            
            //confirmar dados
            var inovarApiService = new InovarApiService(true);
            var resulDados = inovarApiService.PreInscricao_GetDadosFaturar(inscricaoId);
            if (!resulDados.Ok)
                return Result.Error("falha a obter dados...");

            // The client is matched by NIF. A new client is created from the returned data only
            // when no match is found.
            var terceiro = DOTerceiro.GetClienteByNIF(resulDados.Value.Nif);
            if (terceiro == null)
            {
                terceiro = DOTerceiro.CriarCliente(resulDados.Value.Nome, resulDados.Value.Nif, resulDados.Value.Morada,
                    resulDados.Value.CodigoPostal, resulDados.Value.Localidade);
                if (terceiro == null)
                    return Result.Error(MioResources.Strings.ErroInserirTerceiro);
            }

            // Valor is stored in cents. For example, 4500 becomes 45.00, which is used as both the
            // line price and the treasury amount.
            var valorPagamento = documentoAPI.Valor.GetValueOrDefault() / 100M;
            var units = new List<ItemVendaIV>(); 
            units.Add(new ItemVendaIV()
            {
                id = 21715,    //id artigo que quando estamos a faturar pre inscricoes
                price = valorPagamento,
                pricePerUnit = valorPagamento,
                quantity = 1, 
                
            });
            // The treasury line is added only when a multibanco payment mode exists. Otherwise the
            // sale is issued with no payment lines.
            List<LinhaTesouraria> linhasTesouraria = null;
            if (DOModoPagamento.GetFirstModoPagamentoMultibanco() > 0)
            {
                linhasTesouraria = new List<LinhaTesouraria>(new[]
                {
                    new LinhaTesouraria()
                    {
                        // The plan is the multibanco till's ID, or null when no till is
                        // configured.
                        refPlano         = App.Parametros.Multibanco.CaixaMB?.ID ?? null,
                        refModoPagamento = DOModoPagamento.GetFirstModoPagamentoMultibanco(),
                        Valor            = valorPagamento
                    }
                });            
            }
           DODocumento documento = null;
            
            //emitir fatura no sige
            using (var transaction = App.DB2.GetTransationScope())
            {
                // Issues the invoice for the single item, the client and the optional treasury
                // line.
                var resultFD =
                    DocOperations.Venda(terceiro, units, null, "", false, null,
                        null, null, false, null, false, null, false, false, null, false, false
                        , null, null, true, false, false, linhasTesouraria);
            
               documento = resultFD.Value;
               // The row is linked to the invoice and the client and marked Success before the
               // commit. A later notification therefore finds it already processed.
               documentoAPI.refDocumento = documento.ID;
               documentoAPI.refTerceiro = terceiro.ID;
               documentoAPI.Estado = "Success";
               documentoAPI.DataEstado = DateTime.Now;
            
               App.DB2.Save(documentoAPI);
               transaction.Complete();    
            }
            //enviar confirmacao para inovar
            var confirmarPagamento = inovarApiService.PreInscricao_Paga(inscricaoId, documento.ID, documento.Total.GetValueOrDefault());
            // A failed confirmation still returns Ok, with only a message. The invoice and the row
            // update are already committed at this point.
            if (!confirmarPagamento.Ok)
                return Result.NewOk("falhaa confirmar pagamento...");
            
            return Result.NewOk("");
        }


        #endregion
    }
}
