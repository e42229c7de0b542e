/*
 * MVC controller for the canteen (refeitório) module. It renders the main screen and a
 * permission-driven left menu. It serves partial views and Kendo grid JSON reads for users, meals
 * and dietary restrictions, and records a single meal consumption after validation. Every action
 * passes through OnActionExecuting first. That check requires the AppRefeitorio permission unless
 * the action carries AllowAnonymous, and it records which app is selected in AppManager. Reads are
 * scoped by the current posto (App.Posto/App.PostoID). Dates come from the database clock
 * App.DB2.Now rather than the web server clock.
 */
#region Using directives

using SIGE.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Kendo.Mvc.UI;
using System.Web.Mvc;
using System.ComponentModel.Composition;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Refeitorio;
using SIGE.Business.Logica.Refeicoes;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;

using SIGERefeitorio.Models;
using QuabeLor.Pages;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Apps.Security;
#endregion

namespace SIGERefeitorio.Controllers
{
    /// <summary>
    /// Authorize requires an authenticated user. The MEF Export lets a composition container
    /// discover this class as an IController.
    /// </summary>
    [Authorize]
    [Export(typeof(IController))]
    public class RefeitorioController : Controller
    {


        public ActionResult Index()
        {
            // Index has no view of its own, so requests to the controller root land on the
            // horizontal layout.
            return RedirectToAction("RefeitorioHorizontal");
        }

        public ActionResult RefeitorioHorizontal()
        {
            // When the station has no posto the view gets an empty name instead of calling the
            // lookup with a null posto.
            ViewData["NomeRefeitorio"] = App.Posto == null ? "" : DORefeitorio.GetNomeRefeitorioByPostoID((App.Posto.PostoID));

            return View();
        }

        #region Cached Actions

        /// <summary>
        /// ChildActionOnly means this can only be rendered from inside another view, never
        /// requested by URL. Each block below adds menu items only if App.CheckSecurity grants the
        /// named permission. A user with no permissions therefore gets an empty menu rather than an
        /// error.
        /// </summary>
        [ChildActionOnly]
        public ActionResult MenuModuleLeft()
        {
            ViewBag.Message = "leftMenu";
            QuabeLor.Pages.Menus.CMenu menu = new QuabeLor.Pages.Menus.CMenu() { Name = "Refeitorio.LeftMenu" };

            // Read once up front; it gates the two SIGA items further down, which also need their
            // own permissions.
            bool integracaoSIGA = App.Parametros.Integracao.IntegracaoSIGAActiva;

            if (App.CheckSecurity("RefeitorioConsumirMultiplas"))
            {
                var item = menu.AddItem();
                item.Text = CalteviaResources.Strings.ConsumirRefeicoes;
                item.IconClass = "icon-consumir-refeicoes";
                item.Action = "ConsumirRefeicoes";
                item.Controller = "Refeitorio";
                // Ajax items load their partial view into the left container. The success and
                // failure callbacks receive the action and the displayed text as single-quoted
                // JavaScript string literals.
                item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("1", "Atalho para consumir refeições/n (teclas: [1], [keypad 1])", new int[] { 49, 97 });// [1], [keypad 1]
            }

            if (App.CheckSecurity("EntradaManual"))
            {
                var item = menu.AddItem();
                item.Text = CalteviaResources.Strings.Pesquisa;
                item.IconClass = "icon-entrada-manual";
                item.Action = "PesquisaRefeitorio";
                item.Controller = "Refeitorio";
                item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("2", "Atalho para acessos (teclas: [2], [keypad 2])", new int[] { 50, 98 });//[2], [keypad 2]

                // The same EntradaManual permission also grants this second item, so the Pesquisa
                // and Entrada Manual entries always appear together.
                item = menu.AddItem();
                item.Text = CalteviaResources.Strings.EntradaManual;
                item.IconClass = "icon-entrada-manual";
                item.Action = "EntradaManualRefeitorio";
                item.Controller = "Refeitorio";
                item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("3", "Atalho para acessos (teclas: [3], [keypad 3])", new int[] { 51, 99 });
            }

            if (App.CheckSecurity("RefeicaoVenda"))
            {
                var item = menu.AddItem();
                item.Text = CalteviaResources.Strings.VendaRefeicao;
                item.IconClass = "icon-vender-refeicoes";
                item.Action = "VenderRefeicoes";
                item.Controller = "Refeitorio";
                item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("4", "Atalho para estatísticas (teclas: [4], [keypad 4])", new int[] { 52, 100 });

            }

            if (App.CheckSecurity("RefeitorioEstatisticas"))
            {
                var item = menu.AddItem();
                item.Text = CalteviaResources.Strings.Estatisticas;
                item.IconClass = "icon-estatisticas";
                item.Action = "Estatisticas";
                item.Controller = "Refeitorio";
                item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("5", new int[] { 53, 101 });
            }

            // Periodo and Turno items make no Ajax request; JavaScriptCall runs a client handler
            // instead, so no AjaxOptions are set.
            if (App.CheckSecurity("RefeitorioPeriodo"))
            {
                var item = menu.AddItem();
                item.Text = CalteviaResources.Strings.Periodo;
                item.IconClass = "icon-periodo";
                item.Action = "Periodo";
                item.Controller = "Refeitorio";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("6", new int[] { 54, 102 });
                item.JavaScriptCall = "refeitorioPeriodosChange(event);";

            }

            // Turno a servir is gated by the same RefeitorioPeriodo permission as the Periodo
            // item, so the two always appear together.
            if (App.CheckSecurity("RefeitorioPeriodo"))
            {
                var item = menu.AddItem();
                item.Text = CalteviaResources.Strings.Turno;
                item.IconClass = "icon-turno-a-servir";
                item.Action = "TurnoAServir";
                item.Controller = "Refeitorio";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("7", new int[] { 55, 103 });
                item.JavaScriptCall = "refeitorioTurnosChange(event);";
            }
            // SIGA import and restriction items appear only when the integration parameter is
            // active and the specific permission is granted.
            if (integracaoSIGA)
            {
                if (App.CheckSecurity("RefeitorioImportarRefeicoeSIGA"))
                {
                    var item = menu.AddItem();
                    item.Text = CalteviaResources.Strings.Importacao_de_Refeicoes_SIGA;
                    item.IconClass = "icon-importar-refeicoes";
                    item.Action = "ImportarRefeicoesSiga";
                    item.Controller = "Refeitorio";
                    item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                    item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                    item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                    item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("8", new int[] { 56, 104 });
                }
                if (App.CheckSecurity("RefeitorioRestricoesSIGA"))
                {
                    var item = menu.AddItem();
                    item.Text = CalteviaResources.Strings.Restricoes;
                    item.IconClass = "icon-restricoes";
                    item.Action = "Restricoes";
                    item.Controller = "Refeitorio";
                    item.AjaxOptions.UpdateTargetId = "#left-menu-ajax-container";
                    item.AjaxOptions.OnSuccess = "showMenuContentAjax('" + item.Action + "','" + item.Text + "')";
                    item.AjaxOptions.OnFailure = "showMenuContentAjaxOnError('" + item.Action + "','" + item.Text + "')";
                    item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("9", new int[] { 57, 105 });
                }
            }

            if (App.CheckSecurity("DesligarPosto"))
            {
                var item = menu.AddItem();
                // Every question mark is removed from the resource text before it is used as a
                // menu label.
                item.Text = CalteviaResources.Strings.DesligarComputador.Replace("?", "");
                item.IconClass = "icon-desligar-posto";
                // This item has no Action or Controller; clicking it only runs the client-side
                // posto shutdown call.
                item.JavaScriptCall = "quabelor.hardware.posto.fecharPosto()";
                item.ShortcutKey = new QuabeLor.Pages.Models.ShortcutKey("0", new int[] { 96, 48 });
            }

            return PartialView("_MenuModuleLeft", menu);
        }
        #endregion

        #region LeftPartialViews

        /// <summary>
        /// These actions only return partial views for the left container. The grids inside them
        /// fetch data separately through the _Read actions below.
        /// </summary>
        public ActionResult ConsultarRefeicoes()
        {
            return PartialView("_ConsultarRefeicoes");
        }

        public ActionResult ConsumirRefeicoes()
        {
            return PartialView("_ConsumirRefeicoes");
        }

        public ActionResult EntradaManualRefeitorio()
        {
            return PartialView("_EntradaManualRefeitorio");
        }

        public ActionResult PesquisaRefeitorio()
        {
            return PartialView("_PesquisaRefeitorio");
        }

        public ActionResult VenderRefeicoes()
        {
            return PartialView("_VenderRefeicoes");
        }

        public ActionResult Estatisticas()
        {
            return PartialView("_EstatisticasRefeitorio");
        }

        public ActionResult ImportarRefeicoesSiga()
        {
            return PartialView("_ImportarRefeicoesSiga");
        }

        public ActionResult Restricoes()
        {
            return PartialView("_Restricoes");
        }


        #endregion

        #region Read

        /// <summary>
        /// Lists active users, optionally narrowed by year, class and escalão; a null id leaves
        /// that filter off. The aliases name the card, year, class and escalão columns before
        /// Convert turns rows into RefeitorioConsumirRefeicoesViewModel. Kendo applies paging and
        /// sorting from the request.
        /// </summary>
        public ActionResult ConsumirRefeicoes_Read([DataSourceRequest] DataSourceRequest request, long? anoId, long? turmaId, long? escalaoId)
        {
            FinalQuery<RefeitorioConsumirRefeicoesViewModel> query = DOUtilizador.GetUtilizadoresActivos(anoId, turmaId, escalaoId)
                                                                            .Columns(
                                                                            "tblCartao.CardNumber as Cartao",
                                                                            "tblUtilizador.Processo",
                                                                            "tblUtilizador.Nome",
                                                                            "tblAno.Nome as Ano",
                                                                            "turmas.Nome as Turma",
                                                                            "tblEscaloes.Nome as Escalao"
                                                                            ).Convert<RefeitorioConsumirRefeicoesViewModel>();

            return Json(query.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fixed grouping options for the statistics screen. The ids 1 to 4 are what the client
        /// sends back to identify escalão, period, cycle and class.
        /// </summary>
        public ActionResult GetAgrupadores_Read()
        {
            var agrupadores = new List<NamedItem>()
            {
                new NamedItem(1, CalteviaResources.Strings.Escalao),
                new NamedItem(2, CalteviaResources.Strings.Periodo),
                new NamedItem(3, CalteviaResources.Strings.Ciclo),
                new NamedItem(4, CalteviaResources.Strings.Turma),
            };

            var result = Json(agrupadores, JsonRequestBehavior.AllowGet);
            return result;
        }

        /// <summary>
        /// Search-mode options: id 1 searches by process number, id 2 by card.
        /// </summary>
        public ActionResult GetPesquisaProcessoCartao()
        {
            var pesquisas = new List<NameIdentity>()
            {
                new NameIdentity(){ID=1,Name = CalteviaResources.Strings.Processo},
                new NameIdentity(){ID=2,Name = CalteviaResources.Strings.Cartao},

            };

            return Json(pesquisas, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns meals with a non-empty restriction text for one day, limited to the canteens
        /// linked to the current posto. The refeitorioId argument is not used in the query.
        /// </summary>
        public ActionResult Restricoes_Read([DataSourceRequest] DataSourceRequest request, long? periodoId, DateTime? data, [ParameterValidation(FilterTypes.Refeitorios)] long? refeitorioId)
        {
            // With no date supplied the grid shows today's restrictions, using the database
            // clock's date.
            if (!data.HasValue) data = App.DB2.Now.Date;

            var post = SIGE.Business.Data.DORefeitorio.GetIDRefeitoriosByPostoID(App.PostoID);

            // IsNull(Restricoes, '') makes a NULL restriction count as empty, so only meals with
            // actual text are returned. The date parameter is truncated to midnight to match
            // DataRefeicao.
            var query = (((App.DB2.Query<DORefeicao>().
                InnerJoin<DOUtilizador>("tblRefeicao.refUtilizador = tblUtilizador.UtilizadorID").
                InnerJoin<DOProduto>("tblRefeicao.refProduto = tblProduto.ProdutoID")).
                Where(@"IsNull(Restricoes, '') <> '' and tblRefeicao.DataRefeicao=@data").
                Columns("tblRefeicao.ID, tblUtilizador.Processo, tblUtilizador.Nome, tblProduto.Descricao as Prato, tblRefeicao.Restricoes")).
                Parameters(new { periodoId, data = data.Value.Date }));
            // periodoId is always bound as a parameter, but the period filter is added only when a
            // value is given; otherwise all periods of that day are returned.
            if (periodoId.HasValue)
                query.Where("tblRefeicao.refPeriodo = @periodoId");
            // Restricts rows to the posto's canteen ids. Meals from canteens not linked to this
            // station are never shown.
            query.In<long>("tblRefeicao.refRefeitorio", post);

            var result2 = query.Convert<RefeitorioRestricoesViewModel>();

            return Json(result2.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion






        /// <summary>
        /// The canteen is resolved from App.HostName, which replaces whatever was passed in name.
        /// With several matches the first id is returned. With none, FirstOrDefault on the empty
        /// list gives 0, so the error result carries 0 together with the "no canteens configured"
        /// message.
        /// </summary>
        public ActionResult GetRefeitorioIDByMachineName(string name)
        {
            name = App.HostName;
            var index = DORefeitorio.GetRefeitorioIDsByMachineName(name);
            if (index.Count > 0)
            {
                return Json(Result<long>.NewOk(index.FirstOrDefault()), JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(Result<long>.Error(index.FirstOrDefault(), CalteviaResources.Strings.Posto_sem_refeitorios_configurados), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Runs before every action in this controller. Only the action's own AllowAnonymous
        /// attribute is checked, because inherit is false and the class attributes are not read.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var attrs = (object[])filterContext.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), false);
            var attr = attrs.FirstOrDefault();

            if (attr == null && !App.CheckSecurity("AppRefeitorio"))
            {
                // Setting filterContext.Result short-circuits MVC, so the requested action never
                // runs. Ajax callers get the SemPermissao view as a partial so it fits inside
                // their container; full requests get the whole page.
                AppManager.SetAppSelected((AppIDs)(-1000));

                if (filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())
                    filterContext.Result = new PartialViewResult() { ViewName = "SemPermissao" };
                else
                    filterContext.Result = new ViewResult() { ViewName = "SemPermissao" };
            }
            else
            {
                // The module is marked as selected in AppManager before the action runs.
                AppManager.SetAppSelected(AppIDs.Refeitorio);
                base.OnActionExecuting(filterContext);
            }
        }

        #region Helpers Consumir Refeições

        /// <summary>
        /// Feeds the dish list for a canteen and period at the current database time. Without both
        /// ids it returns an empty Kendo result rather than querying.
        /// </summary>
        public ActionResult Refeicoes_Read([DataSourceRequest] DataSourceRequest request, [ParameterValidation(FilterTypes.Refeitorios)] long? refeitorioId = null, long? periodoId = null, long? utilizadorId = null)
        {
            List<NameTypeIdentity<decimal>> result = null;

            if (!refeitorioId.HasValue || !periodoId.HasValue)
                return Json(Kendo.Mvc.Extensions.QueryableExtensions.ToDataSourceResult(new List<NameTypeIdentity<decimal>>(), request), JsonRequestBehavior.AllowGet);

            // A missing utilizadorId, or 0, selects the generic list. It contains only products
            // with PodeVender=1; the name is the dish title when prato1 has one, else the product
            // description; Type carries the base price. A real user id uses that user's own agenda
            // instead.
            if (!utilizadorId.HasValue || utilizadorId == 0)
            {
                result = DORefeicaoAgenda.GetRefeicaoAgendas(refeitorioId, periodoId, App.DB2.Now)
                                          .Where("tblProduto.PodeVender=1")
                                          .Columns(
                                              "tblRefeicaoAgenda.ID as ID",
                                              "COALESCE(prato1.Titulo,tblProduto.Descricao) as Name",
                                              "tblProduto.PrecoBase as Type"
                                           )
                                          .ToList<NameTypeIdentity<decimal>>();
            }
            else
                result = DORefeicaoAgenda.GetRefeicaoAgendasByUtilizador(App.DB2.Now, refeitorioId.GetValueOrDefault(), periodoId.GetValueOrDefault(), utilizadorId.Value, true);

            DataSourceResult json = Kendo.Mvc.Extensions.QueryableExtensions.ToDataSourceResult(result, request);
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Consumes one meal for a user in the given canteen, period and shift. The ids default to
        /// 0 when omitted and are passed on unchanged to the validator.
        /// </summary>
        [HttpPost]
        public ActionResult Consumir(long utilizadorID, long refeitorioId = 0, long periodoId = 0, long turnoId = 0)
        {
            Result result = null;

            // An unknown user id produces an error result instead of reaching the validator.
            DOUtilizador utilizador = App.DB2.FindByKey<DOUtilizador>(utilizadorID, true);



            if (utilizador == null)
            {
                result = Result.Error(CalteviaResources.Strings.UtilizadorDesconhecido);
            }
            else
            {
                // Validation uses today's date from the database clock, with the fixed arguments
                // 1, true and false and the configured canteen mode.
                DateTime today = App.DB2.Now.Date;
                Result<ConsumoRefeitorioResult> resultvalida = new RefeitorioHelper().ValidaConsumoRefeicao
                                                        (today, refeitorioId, periodoId, utilizador, turnoId, 1, true, App.Parametros.Refeitorio.RefeitorioModo, false);
                if (resultvalida.Ok)
                    result = Result<RefeicaoResult>.NewOk(resultvalida.Value.RefeicaoResult);
                else
                {
                    // On failure, a zero allowed quantity returns the validator's message. Any
                    // other quantity is returned as the error value with the marker "MULTIREF", so
                    // the client can tell this case apart. For example, QuantidadePodeConsumir 2
                    // yields Error(2, "MULTIREF").
                    if (resultvalida.Value.QuantidadePodeConsumir == 0)
                        result = Result.Error(resultvalida.Message);
                    else
                        result = Result.Error(resultvalida.Value.QuantidadePodeConsumir, "MULTIREF");
                }
            }
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
