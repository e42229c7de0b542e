/*
 * MVC controller behind the portal's home pages, with output caching turned off and login required
 * for every action except Error and GetVersion. Index and MenuPrincipal pick where a signed-in
 * user lands: the selected app's main page, or the one app the user may open. The message actions
 * merge the user's stored unread messages with notices built from live database checks, then hand
 * the list to Kendo grids through ToDataSourceResult. Other actions check the licence, reconcile
 * unpaid billing rows, force a background task to run and report the build string. Apart from the
 * logger, all state is reached through the static App and AppManager helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using SIGEPortal.Models;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using CalteviaResources;
using System.ComponentModel.Composition;
using SIGE.Pages.ViewModels;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using SIGE.Pages;
using SIGE.Business;
using QuabeLor.Core.Models;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using QuabeLor.Core.Types;

namespace SIGEPortal.Controllers
{
    /// <summary>
    /// MVC Controller atribuido a página Home
    /// </summary>
    [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
    [Authorize]
    [Export(typeof(IController))]
    public class HomeController : Controller
    {
        /// <summary>
        /// Shared by every action; only SetMensagemLida writes to it, when marking a message read
        /// throws.
        /// </summary>
        readonly NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Ação que apresenta a página da informação de erro da aplicação
        /// </summary>
        [AllowAnonymous]
        public ActionResult Error()
        {
            // Returned as a partial view, so it renders without the site layout. AllowAnonymous
            // keeps it reachable when the error happens before login.
            return PartialView("Error");
        }

        /// <summary>
        /// [HttpGet] Ação inicial da aplicação
        /// </summary>
        public ActionResult Index()
        {
            // The Gestor app lives in the "Gestor" MVC area and every other app in "Apps". The
            // action and controller names come from AppManager for the current app, so only the
            // area is chosen here.
            if (AppManager.GetAppID() == SIGE.Business.Enums.AppIDs.Gestor)
                return RedirectToAction(AppManager.GetAppMainAction(), AppManager.GetAppMainController(), new { area = "Gestor" });
            else
                return RedirectToAction(AppManager.GetAppMainAction(), AppManager.GetAppMainController(), new { area = "Apps" });
        }

        /// <summary>
        /// Exposes the licence state to client scripts. AllowGet is needed because MVC refuses JSON
        /// results for GET requests by default.
        /// </summary>
        public ActionResult CheckLicense()
        {
            // The value is whatever LicenseChecker.Instance.Ok() returns, serialized as-is.
            return Json(LicenseChecker.Instance.Ok(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Marks unpaid billing rows (Pago = 0) as paid once the account's credit, plus later
        /// documents on the same account, covers the billed document. Returns a count of processed
        /// and updated rows.
        /// </summary>
        public ActionResult UpdateAAAFPagos()
        {
            List<DOApoioFamiliaFaturacao> list = App.DB2.Query<DOApoioFamiliaFaturacao>().Where("Pago = 0").OrderBy("ID").ToList();
            int n = 0;
            foreach (DOApoioFamiliaFaturacao item in list)
            {
                // Balances are read from the user's normal account, and its plan reference is what
                // GetSaldoAData queries.
                DOUtilizadorConta conta = item.Utilizador.GetUtilizadorContaNormal();
                DODocumento doc = item.Documento;

                // The balance is taken one second before the document date so the document itself
                // is not counted. It is negated so that a credit becomes a positive amount.
                // Example: a balance of -40 gives valor = 40.
                decimal valor = -DOPlanoCC.GetSaldoAData(conta.refPlano.GetValueOrDefault(), doc.Data.GetValueOrDefault().AddSeconds(-1));
                // Credit already larger than the document total: the row is marked paid as of the
                // document's own date and the later-document scan is skipped.
                if (valor > doc.Total)
                {
                    App.DB2.UpdateProperties<DOApoioFamiliaFaturacao>(new { Pago = true, DataPagamento = doc.Data.Value }, item.ID);
                    n++;
                    continue;
                }

                // Fetches documents of the same account dated strictly after the billed document.
                // They are walked in the order the query returns them.
                List<DODocumento> docsPosteriores = App.DB2.Query<DODocumento>().Where("Data > @Data and refUtilizadorConta = @Conta").Parameters(new { Data = doc.Data.GetValueOrDefault(), Conta = conta.ContaUtilizadorID }).ToList();
                decimal total = 0;

                foreach (var docP in docsPosteriores)
                {
                    total += (decimal)docP.Total;
                    // Running sum: with valor 10 and a document total of 30, later totals of 15
                    // and 10 give 25 and then 35. Only 35 exceeds 30, so the payment date is the
                    // second document's date.
                    if(valor + total > (decimal)doc.Total)
                    {
                        App.DB2.UpdateProperties<DOApoioFamiliaFaturacao>(new { Pago = true, DataPagamento = docP.Data.Value }, item.ID);
                        n++;
                        // One payment date per row; further documents are not examined once the
                        // total is covered.
                        break;
                    }
                }
            }


            // If no later document closes the gap, the row stays unpaid and is not counted in n.
            return Json(Result.NewOk($"processodos: {list.Count} > dado como pagos {n}"), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Forcar execucao das tarefas em background (as que correm de x em x segundos sao ignoradas)
        /// </summary>
        public ActionResult RunTasks()
        {
            // Runs the ZKTeco data task synchronously inside the request, so the response waits
            // for it to finish.
            new SIGE.TaskScheduler.Tasks.ZKteco.ZKTecoDataConnection().Execute();
            
            // Without JsonRequestBehavior.AllowGet, MVC only returns this result to non-GET
            // requests.
            return Json(Result.NewOk("")); ;
        }

        /// <summary>
        /// Builds the list of app home pages the user is allowed to open. With exactly one, the
        /// user goes straight there; otherwise the menu view is shown.
        /// </summary>
        public ActionResult MenuPrincipal()
        {
            var appHomes = new List<string> { "AppGestor", "AppPorteiro" };
            // The guided-call app is offered only when a licence key exists for it.
            if (DOLicenca.GetChaveUtilizacao(AppIDs.AppChamadaAcompanhada) != null) appHomes.Add("AppChamadaAcompanhada");
            appHomes.Add("AppPOS");
            appHomes.Add("AppRefeitorio");
            appHomes.Add("AppQuiosque");

            var userApps = new List<string>();
            foreach (var s in appHomes)
            {
                // Each candidate is checked separately by its security name; the order of appHomes
                // decides the order of userApps.
                var v = App.CheckSecurity(s);
                if (v) userApps.Add(s);
            }

            // Direct redirect only for exactly one app. Zero or several apps fall through to the
            // menu view.
            if (userApps.Count == 1)
            {
                string appsArea = "Apps";
                switch (userApps.First())
                {
                    case "AppGestor":
                        return Redirect(Url.Action("Index", "Main", new { area = "Gestor" }));
                    case "AppKids":
                        return Redirect(Url.Action("Index", "Main", new { area = "Kids" }));
                    case "AppPorteiro":
                        return Redirect(Url.Action("Index", "Porteiro", new { area = appsArea }));
                    case "AppChamadaAcompanhada":
                        return Redirect(Url.Action("Index", "ChamadaAcompanhada", new { area = appsArea }));
                    case "AppPOS":
                        return Redirect(Url.Action("Index", "POS", new { area = appsArea }));
                    case "AppRefeitorio":
                        return Redirect(Url.Action("Index", "Refeitorio", new { area = appsArea }));
                    case "AppQuiosque":
                        return Redirect(Url.Action("Index", "Quiosque", new { area = appsArea }));

                }
            }

            // Clearing the selected app means the menu is shown with no app context. Later calls
            // such as ListaModulos then see AppIDs.Nenhuma.
            AppManager.SetAppSelected(AppIDs.Nenhuma); // Reset App escolhida (idem a clicar no icone de utilizador)

            return View();
        }

        public ActionResult MenuOperacoesModulo()
        {
            return PartialView("_ModuleOperationsMenu");
        }

        /// <summary>
        /// Sidebar module list for the current app. Only the Gestor app asks GetModulosGestor for
        /// entries; every other app starts from an empty list.
        /// </summary>
        public ActionResult ListaModulos()
        {
            IList<ModuloAplicacaoViewModel> loAuths = new List<ModuloAplicacaoViewModel>();
            AppIDs app = AppManager.GetAppID();
            switch (app)
            {
                case AppIDs.Gestor:
                    loAuths = GetModulosGestor();
                    break;
                default:
                    break;
            }
            // The home entry is inserted at index 0, so it is always first and is present even
            // when no modules are returned. It links back to MenuPrincipal in the root area.
            loAuths.Insert(0, new ModuloAplicacaoViewModel() { ID = 0, Nome = Strings.Pagina_inicial, IconUrl = Url.Content(@"~/Content/icons/Modulos/home_gestor_temp.svg"), ControllerUrl = Url.Action("MenuPrincipal", "Home", new { area = "" })});

            IEnumerable<ModuloAplicacaoViewModel> loAuthsOrdenado = loAuths.AsEnumerable();
            return PartialView("_ModulesList", loAuthsOrdenado);
        }

        /// <summary>
        /// Returns an empty list, so the Gestor sidebar holds only the home entry added by
        /// ListaModulos.
        /// </summary>
        private IList<ModuloAplicacaoViewModel> GetModulosGestor()
        {
            return new List<ModuloAplicacaoViewModel>();
        }

        /// <summary>
        /// Reads pending portal sales as grid rows. The columns are SQL expressions shaped to
        /// POSMensagem, with a fixed subject and a message of the line description plus its
        /// quantity.
        /// </summary>
        public ActionResult Mensagens_Read_POS([DataSourceRequest] DataSourceRequest request)
        {
            // estas vendas são sempre para cliente final, por isso não filtramos por utilizador
            var query = DOVendaPortalEstado.VendasPortalPendentes().Columns("tblUtilizador.Nome as NomeRemetente",
                    "'Venda Portal' as Assunto",
                    "tblDocumentoLinha.Descricao + ' : ' + CAST(tblDocumentoLinha.Quant AS VARCHAR) + ' unidade(s) ' as Mensagem",
                    "tblDocumento.Data as Data", "tblDocumentoLinha.ID as ID")
                .Convert<POSMensagem>("_Converted")
                .ToList();
            // The query is materialized first, so Kendo paging, sorting and filtering run in
            // memory over all pending rows.
            return Json(query.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Picks the notice set by the session's app ID: 4 routes to the POS reader and every other
        /// value to the Gestor reader.
        /// </summary>
        public ActionResult MensagensNovas_Read([DataSourceRequest] DataSourceRequest request)
        {
            var appId = App.SessionProvider.GetAppID();
            if (appId == 4)
                return MensagensNovas_Read_POS(request);

            return MensagensNovas_Read_Gestor(request);
        }

        /// <summary>
        /// Starts from the user's unread messages and appends system notices for each condition
        /// found. Synthesized notices carry ID 0 and the current time and are not stored, so they
        /// reappear on every read while the condition holds.
        /// </summary>
        private ActionResult MensagensNovas_Read_Gestor([DataSourceRequest] DataSourceRequest request)
        {
            // Mensagens
            UserInfo ui = ((SigeWebIdentity)User.Identity).UserInfo;
            // A row counts as unread when DataLeitura is null or falls in the year 1990.
            // MensagensNovas_Count uses the same rule, so the badge and this list agree.
            var query = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(ui.UserId).Where("(DataLeitura is null OR year(DataLeitura) = 1990)").ToList();

            // Mensagens de sistema
            var numCartoesPendentes = DOSIGACartaoSegundaVia.GetPedidosDeCartoesEEPorEmitir().Count();
            if (numCartoesPendentes > 0)
            {
                query.Add(new MensagemDestinoDetails
                {
                    MensagemDestinoID = 0,
                    Assunto = Strings.CartoesPendentesEE,
                    DataEnvio = DateTime.Now,
                    NomeRemetente = Strings.Sistema,
                    Tipo = MensagemTipo.CartoesPendetesEE,
                    Texto = string.Format(Strings.TemNCartoesPendentesSolicitadosEE, numCartoesPendentes)
                });

            }

            // The SIGA user-link notice is checked only while SIGA integration is enabled.
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
            {
                if(DOSIGAErro.GetErrosUtilizadores().Count() > 0)
                {
                    query.Add(new MensagemDestinoDetails
                    {
                        MensagemDestinoID = 0,
                        Assunto = "Utilizadores sem ligação ao SIGA",
                        DataEnvio = DateTime.Now,
                        NomeRemetente = Strings.Sistema,
                        Tipo = MensagemTipo.SIGAUtilizadoresErro,
                        Texto = ""
                    });
                }
            }


            // Looks for active series of document types 2, 3, 7 or 8 that belong to the operator's
            // entity and are missing a validation code of at least 8 characters. A series counts
            // only if it has no end limit or its end date is not yet past. Any() stops at the
            // first match, so one notice is raised however many series qualify.
            var anyInvalidSeries = App.DB2
                .Query<DOTipoDocumentoSerie>()
                .InnerJoin<DOTipoDocumento>("refTipoDocumento = TipoDocumentoID", inner: true, readOnly: true)
                .Where(@"Tipo in (2,3,7,8) and Activa = 1 
                                                                and (tblTipoDocumentoSerie.CodigoValidacao IS NULL OR LEN(tblTipoDocumentoSerie.CodigoValidacao) < 8)
                                                                and (tblTipoDocumentoSerie.FimActivo = 0 OR  tblTipoDocumentoSerie.DataFim >= GETDATE())
                                                                and tblTipoDocumentoSerie.refEntidade = @EntidadeID")
                .Parameters(new { EntidadeID = App.Operador.EntidadeID }).Any();

            if(anyInvalidSeries)
            {
                query.Add(new MensagemDestinoDetails
                {
                    MensagemDestinoID = 0,
                    Assunto = "Série(s) sem código de validação configurado",
                    DataEnvio = DateTime.Now,
                    NomeRemetente = Strings.Sistema,
                    Tipo = MensagemTipo.SemCodigoDeValidacao,
                    Texto = ""
                });
            }

            // Terminais de porta offline
            var offlineTerminals = DOBioActualizarUPD.GetOfflineTerminals().Count();
            // The subject text changes with the count: one terminal gives the singular wording,
            // two or more give the plural with the number.
            if (offlineTerminals > 0)
            {
                if (offlineTerminals == 1)
                {
                    query.Add(new MensagemDestinoDetails
                    {
                        MensagemDestinoID = 0,
                        Assunto = "Há 1 terminal offline.",
                        DataEnvio = DateTime.Now,
                        NomeRemetente = Strings.Sistema,
                        Tipo = MensagemTipo.LeitoresBioOffline,
                        Texto = ""
                    });
                }
                else
                {
                    query.Add(new MensagemDestinoDetails
                    {
                        MensagemDestinoID = 0,
                        Assunto = "Há " + offlineTerminals.ToString() + " terminais offline.",
                        DataEnvio = DateTime.Now,
                        NomeRemetente = Strings.Sistema,
                        Tipo = MensagemTipo.LeitoresBioOffline,
                        Texto = ""
                    });
                }
            }

            // produtos importados não confirmados
            var produtosImportados = DOProdutoImportado.GetProdutosImportadosNaoConfirmados().Count();
            if (produtosImportados > 0)
            {
                query.Add(new MensagemDestinoDetails
                {
                    MensagemDestinoID = 0,
                    Assunto = "Produtos importados para confirmação",
                    DataEnvio = DateTime.Now,
                    NomeRemetente = Strings.Sistema,
                    Tipo = MensagemTipo.ProdutoImportado,
                    Texto = ""
                });
            }

            // Alertas
            var alert1 = DOOperadorAlerta.GetAlertasByRefOperadorAndTipo(App.OperadorID, OperadorAlertaTipos.UtilizadoresComRefeicoesEmDivida).ToList();
            // At most one meal-debt notice is added. The loop stops at the first alert bracket
            // (escalão) that has users with unconsumed meals at threshold 3.
            if(alert1.Any())
            {
                // Ativamos uma única vez a mensagem de alerta respetiva, caso existam utilizadores de algum dos escalões selecionados.
                foreach (var item in alert1)
                {
                    var escalao = App.DB2.FindByKey<DOEscaloes>(item.refEscalao);
                    var escalaoNameRefeicoes = DOUtilizador.GetUtilizadoresComXRefeicoesNaoConsumidas(escalao, 3).Any();

                    if (escalaoNameRefeicoes)
                    {
                        query.Add(new MensagemDestinoDetails
                        {
                            MensagemDestinoID = 0,
                            Assunto = "Há utilizadores com mais de 3 refeições não consumidas",
                            DataEnvio = DateTime.Now,
                            NomeRemetente = Strings.Sistema,
                            Tipo = MensagemTipo.UtilizadoresComRefeicoesEmDivida,
                            Texto = ""
                        });

                        break;
                    }
                }
            }

            // The remaining alerts are looked up by the operator resolved from the current user
            // ID, and only their first row is used.
            long opId = DOOperador.GetOperadorByUtilizador(App.UtilizadorID);

            var alert2 = DOOperadorAlerta.GetAlertasByRefOperadorAndTipo(opId, OperadorAlertaTipos.CartoesComValidadeAExpirar).FirstOrDefault();
            if(alert2 != null)
            {
                var cardsByValidity = DOCartao.GetCartoesComValidadeAExpirar().Count();
                // The notice text carries the count of expiring cards through a resource format
                // string.
                if(cardsByValidity > 0)
                {
                    query.Add(new MensagemDestinoDetails
                    {
                        MensagemDestinoID = 0,
                        Assunto = "Existem cartões com validade a expirar",
                        DataEnvio = DateTime.Now,
                        NomeRemetente = Strings.Sistema,
                        Tipo = MensagemTipo.CartoesComValidadeAExpirar,
                        Texto = string.Format(Strings.ExistemNCartoesComValidadeAExpirar, cardsByValidity)
                    });
                }
            }

            var alert3 = DOOperadorAlerta.GetAlertasByRefOperadorAndTipo(opId, OperadorAlertaTipos.ProdutosComStockMinimoDefinidoIgualOuInferiorAoActual).FirstOrDefault();
            // The stock alert is also gated on its Visual flag; a null Visual counts as off.
            if(alert3 != null && alert3.Visual == true)
            {
                var prodsAbaixoStockMin = DOProduto.GetNameQuantityProdutosAbaixoStockMinimo();
                if (prodsAbaixoStockMin != null && prodsAbaixoStockMin.Any())
                {
                    query.Add(new MensagemDestinoDetails
                    {
                        MensagemDestinoID = 0,
                        Assunto = "Há produtos cujo stock atual é igual ou inferior ao stock mínimo definido",
                        DataEnvio = DateTime.Now,
                        NomeRemetente = Strings.Sistema,
                        Tipo = MensagemTipo.ProdutosComStockMinimoDefinidoIgualOuInferiorAoActual,
                        Texto = string.Join(", ", prodsAbaixoStockMin.Select(x => x.Name))
                    });
                }
            }

            // The Kendo request is applied to the merged list, and each entry is projected to the
            // simple view model. A null Tipo becomes MensagemTipo.Normal.
            var result = query.ToDataSourceResult(request, m => new MensagemSimplesViewModel(m.MensagemDestinoID, m.DataEnvio, m.NomeRemetente, m.refImagemUtilizador,
                                                                                             m.Assunto, m.FlagLida, m.MensagemOrigemID, m.Tipo.GetValueOrDefault(MensagemTipo.Normal)));
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Kiosk reader listing all received messages, read and unread, newest first. A userId of 0
        /// means the signed-in user.
        /// </summary>
        public ActionResult MensagensQuiosque_Read([DataSourceRequest] DataSourceRequest request, long userId = 0)
        {
            if (userId == 0)
            {
                // Mensagens
                UserInfo ui = ((SigeWebIdentity)User.Identity).UserInfo;
                userId = ui.UserId;
            }
            else if (userId != ((SigeWebIdentity)User.Identity).UserInfo.UserId && !App.CheckSecurity("AppQuiosque"))
                return new HttpStatusCodeResult(403);
            // Unlike the unread reader, there is no DataLeitura filter and no Tipo is passed to
            // the view model.
            var query = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(userId).OrderByDescending("DataEnvio");
            var result = query.ToDataSourceResult(request, m => new MensagemSimplesViewModel(m.MensagemDestinoID, m.DataEnvio, m.NomeRemetente, m.refImagemUtilizador,
                                                                                             m.Assunto, m.FlagLida, m.MensagemOrigemID));
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Only one possible notice: it is added when any pending portal sale exists. Otherwise the
        /// grid receives an empty list.
        /// </summary>
        private ActionResult MensagensNovas_Read_POS([DataSourceRequest] DataSourceRequest request)
        {

            var query = new List<MensagemDestinoDetails>();
            //Mensagens de pagamentos Padrao do sistema
            if (DOVendaPortalEstado.GetVendasPendentes().ToList().Count > 0)
            {
                query.Add(new MensagemDestinoDetails
                {
                    MensagemDestinoID = 0,
                    Assunto = "Vendas portal pendentes",
                    DataEnvio = DateTime.Now,
                    NomeRemetente = Strings.Sistema,
                    Tipo = MensagemTipo.VendasPortalPendentes,
                    Texto = ""
                });
            }

            var result = query.ToDataSourceResult(request, m => new MensagemSimplesViewModel(m.MensagemDestinoID, m.DataEnvio, m.NomeRemetente, m.refImagemUtilizador,
                                                                                             m.Assunto, m.FlagLida, m.MensagemOrigemID, m.Tipo.GetValueOrDefault(MensagemTipo.Normal)));
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the unread count for the given userId in a Result wrapper, using the same unread
        /// rule as the Gestor reader.
        /// </summary>
        public ActionResult MensagensNovas_Count(long userId)
        {
            var query = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(userId).Where("(DataLeitura is null OR year(DataLeitura) = 1990)").Count();
            return Json(Result.NewOk(query), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult Mensagem_Read(int mid, long userId = 0)
        {
            // Zero selects the signed-in user, the same convention as MensagensQuiosque_Read.
            if(userId == 0)
            {
                UserInfo ui = ((SigeWebIdentity)User.Identity).UserInfo;
                userId = ui.UserId;
            }
            else if (userId != ((SigeWebIdentity)User.Identity).UserInfo.UserId && !App.CheckSecurity("AppQuiosque"))
                return Json(Result.Error<MensagemCompletaViewModel>(Strings.Mensagem_nao_encontrada), JsonRequestBehavior.AllowGet);

            // The ID is matched only among messages received by userId, so an ID that belongs to
            // another user yields no row and the not-found error.
            var mensagemViewModel = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(userId).Where("tblMensagemDestino.ID = @MensagemID").Parameters(new { MensagemID = mid })
                        .ToList().Select(m => new MensagemCompletaViewModel(m.MensagemDestinoID, m.DataEnvio, m.NomeRemetente, m.refImagemUtilizador,
                                                                             m.Assunto, m.Texto, m.FlagLida, m.MensagemOrigemID)).FirstOrDefault();
            Result<MensagemCompletaViewModel> result;
            if (mensagemViewModel != null)
                result = Result.NewOk(mensagemViewModel);
            else
                result = Result.Error<MensagemCompletaViewModel>(Strings.Mensagem_nao_encontrada);

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sets DataLeitura to the database's current time. After that the message no longer passes
        /// the unread filter used by the Gestor reader and the count.
        /// </summary>
        [HttpPost]
        public ActionResult SetMensagemLida(int id)
        {
            Result result;
            try
            {
                DOMensagemDestino msg = App.DB2.FindByKey<DOMensagemDestino>(id);
                App.DB2.UpdateProperties<DOMensagemDestino>(new { DataLeitura = App.DB2.Now }, id);
            }
            catch
            {
                _log.Error("HomeController SetMensagemLida(id=" + id.ToString() + ")");
                result = new Result { Ok = false, Message = "Erro ao marcar a mensagem como lida." };
                return Json(result, JsonRequestBehavior.AllowGet);
            }

            result = new Result { Ok = true, Message = "" };
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Anonymous so the build string can be read before login.
        /// </summary>
        [AllowAnonymous]
        public ActionResult GetVersion()
        {
            // The version string is fixed in code, so it changes only when this line is edited.
            return Json("3.6.1.538", JsonRequestBehavior.AllowGet);
        }

        
    }
}
