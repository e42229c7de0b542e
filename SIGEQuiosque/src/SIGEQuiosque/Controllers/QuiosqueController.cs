/*
 * Serves the kiosk single-page app: its start page, a generated script holding the route table,
 * one bundle of client-side templates, the list of operator options an operator lacks, a meals
 * link for a user, and a sink for browser errors. Before any action runs, OnActionExecuting checks
 * the "AppQuiosque" permission. If the check fails, it marks no app as selected and swaps the
 * result for the SemPermissao view. The route script pairs the RouteInfoConstructor text with one
 * constructor call per route, so the argument order in GetRoutes must match the constructor's
 * parameter list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.ComponentModel.Composition;
using QuabeLor.Pages;
using SIGE.Pages.Classes;
using System.Web.UI;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using Newtonsoft.Json;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Apps;
using CalteviaResources;
using SIGE.Business.SIGA;
using QuabeLor.Pages.MVC;
using SIGE.Pages.Enums;
using NLog;

namespace SIGEQuiosque.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public partial class QuiosqueController : Controller
    {
        /// <summary>
        /// Class-scoped NLog logger; in this controller only LogErrorJavaScript writes to it.
        /// </summary>
        private readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// JavaScript constructor text that GetRoutes emits ahead of the route array. It stores
        /// path, then builds routeParams from the layout arguments. When isPagingMode is true it
        /// adds a pagingMode block with the page and pager templates; otherwise it adds a
        /// nonPagingMode block with the left-side template. Each step deep-merges with
        /// $.extend(true, ...). Its fourteen parameters map one-to-one, in order, to placeholders
        /// {0}..{13} of the template in GetRoutes.
        /// </summary>
        public const string RouteInfoConstructor = @"
                quabelor.quiosque.routes.RouteInfo = function(path,
                        isFullWidthMode,
                        fullWidthTemplateFilename,
                        fullWidthTemplateIdToUse,
                        rightSideTemplateFilename,
                        rightSideTemplateIdToUse,
                        isPagingMode,
                        pageTemplateFilename,
                        pageTemplateIdToUse,
                        pagerTemplateFilename,
                        pagerTemplateIdToUse,
                        leftSideTemplateFilename,
                        leftSideTemplateIdToUse,
                        afterShowingViewsCallback) {
                        this.path = path;

                        var temporaria = {
                            isFullWidthMode: isFullWidthMode,
                            fullWidthTemplateFilename: fullWidthTemplateFilename,
                            fullWidthTemplateIdToUse: fullWidthTemplateIdToUse,
                            rightSideTemplateFilename: rightSideTemplateFilename,
                            rightSideTemplateIdToUse: rightSideTemplateIdToUse
                        };
                        if (isPagingMode) {
                            var aux = {
                                isPagingMode: isPagingMode,
                                pagingMode: {
                                    pageTemplateFilename: pageTemplateFilename,
                                    pageTemplateIdToUse: pageTemplateIdToUse,
                                    pagerTemplateFilename: pagerTemplateFilename,
                                    pagerTemplateIdToUse: pagerTemplateIdToUse
                                }
                            };
                            temporaria = $.extend(true, temporaria, aux);
                        } else {
                            var aux = {
                                isPagingMode: isPagingMode,
                                nonPagingMode: {
                                    leftSideTemplateFilename: leftSideTemplateFilename,
                                    leftSideTemplateIdToUse: leftSideTemplateIdToUse
                                }
                            };
                            temporaria = $.extend(true, temporaria, aux);
                        }
                        temporaria = $.extend(true, temporaria, { afterShowingViewsCallback: afterShowingViewsCallback });
                        this.routeParams = $.extend(true, this.routeParams, temporaria);
                    };
            ";

        /// <summary>
        /// Returns the default view; like every action without AllowAnonymous, it is reached only
        /// after the permission check in OnActionExecuting.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Loads the user by id and returns the meals link as JSON. It uses MVC's default
        /// JsonRequestBehavior, which refuses GET requests, so callers must POST.
        /// </summary>
        public ActionResult GetSIGAUrl(Int64 utilizadorID)
        {
            return Json(SIGALogin.GetLinkRefeicoes(DOUtilizador.GetById(utilizadorID)));
        }

        /*
         * Log erros JavaScript
         */
        public ActionResult LogErrorJavaScript(SIGE.Pages.ViewModels.ErroJavaScriptModel errorEvent)
        {
            // Logs at Warn level with the host name and the whole client error model serialized to
            // JSON, so all fields the browser sent end up in one log line.
            Log.Warn("JavaScript | Quiosque | {0} | {1}", App.HostName, JsonConvert.SerializeObject(errorEvent));
            // Returns a constant true so the client can tell the post was received; this also uses
            // the default deny-GET JSON behaviour.
            return Json(true);
        }


        /// <summary>
        /// Runs before every action of this controller. Only the action's own attributes are
        /// checked for AllowAnonymous, because inherit is false and the controller-level attributes
        /// are not read. Setting filterContext.Result ends the request without running the action.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var authorizeAttribute = filterContext.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), false).FirstOrDefault();

            // The security check is skipped entirely for anonymous actions, and those actions
            // still get Quiosque marked as the selected app.
            if (authorizeAttribute == null && App.CheckSecurity("AppQuiosque") == false)
            {
                SIGE.Pages.AppManager.SetAppSelected(AppIDs.None);

                // An AJAX call gets a partial view so the no-permission fragment can be inserted
                // into the current page; a normal navigation gets the full page.
                if (filterContext.HttpContext.Request.IsAjaxRequest())
                {
                    filterContext.Result = new PartialViewResult { ViewName = "SemPermissao" };
                }
                else
                {
                    filterContext.Result = new ViewResult { ViewName = "SemPermissao" };
                }
            }
            else
            {
                SIGE.Pages.AppManager.SetAppSelected(AppIDs.Quiosque);
                base.OnActionExecuting(filterContext);
            }
        }

        #region Operador Functions

        /**
         * GET - Get Operator Not Permited Options
         */
        [HttpGet]
        public ActionResult GetNotPermitedOptions(Int64 operadorid)
        {
            // The fixed set of operator-only options whose availability this method reports; the
            // result is always a subset of this array.
            string[] securityKeys = { "FecharCaixa", "RegistoDeAssiduidade", "TestarImpressora", "TestarMoneyReader", "DesligarPosto", "DesligarAplicacao", "MudarDeOperador" };
            // Joins the profile keys to keys marked Disponivel=1 and to the profiles linked to
            // this operator. It keeps only the listed keys, so the query yields the options the
            // operator is granted. The IN list is built from the constants above, for example
            // 'FecharCaixa','RegistoDeAssiduidade',…
            var key = App.DB2.Query<DOSecurityProfileKey>()
                   .InnerJoin<DOSecurityKey>("tblSecurityProfileKey.SecurityKey = tblSecurityKey.Value AND Disponivel=1")
                   .InnerJoin<DOSecurityOperatorProfile>(@"tblSecurityOperatorProfile.refSecurityProfile = tblSecurityProfileKey.refSecurityProfile AND 
                   tblSecurityOperatorProfile.refOperador=@refOperador").Parameters(new { refOperador = operadorid })
                   .Columns("tblSecurityProfileKey.SecurityKey")
                   .Where("tblSecurityProfileKey.SecurityKey in (" + string.Join(",", securityKeys.Select(j => "'" + j + "'")) + ")");
            var inOperatorSecurityKeys = key.ToValueList("", true);
            //trouxe as que tem
            var securitiesNotProvided = securityKeys.Where(j => !inOperatorSecurityKeys.Contains(j));
            return Json(securitiesNotProvided, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Routes

        /// <summary>
        /// Emits a script that defines the RouteInfo constructor and then
        /// quabelor.quiosque.routes.AllRoutes, holding one RouteInfo per route available to the
        /// current operator.
        /// </summary>
        [HttpGet]
        public ActionResult GetRoutes()
        {
            // Placeholders {0} (path) and {13} (callback body) go in as raw script. {1} and {6}
            // are lower-cased booleans, and the rest are wrapped in single quotes. Doubled braces
            // escape to a literal function body. Values are inserted without escaping, so quoted
            // ones must not contain a single quote or a line break.
            string _scriptTemplateRoute = @"new quabelor.quiosque.routes.RouteInfo({0},{1},'{2}','{3}','{4}','{5}',{6},'{7}','{8}','{9}','{10}','{11}','{12}',function(){{{13}}})";

            string data = "";

            // The "x = x || {}" pattern reuses namespace objects that already exist. The
            // constructor assignment that follows needs quabelor.quiosque.routes to be present, so
            // these lines must come first.
            data += "var quabelor = quabelor || {};";
            data += "quabelor.quiosque = quabelor.quiosque || {};";
            data += "quabelor.quiosque.routes = quabelor.quiosque.routes || {};\r\n";

            data += RouteInfoConstructor;

            data += "quabelor.quiosque.routes.AllRoutes = [";

            // Routes are filtered by App.DOOperador.ID, so each operator's script lists only their
            // own routes. ToString().ToLower() turns True/False into valid script literals.
            var listaRoutes = RouteInfo.GetQuiosqueRoutes(App.DOOperador.ID)
                .Select(j => string.Format(_scriptTemplateRoute, j.Path, j.IsFullWidthMode.ToString().ToLower(), j.FullWidthTemplateFilename, j.FullWidthTemplateIdToUse, 
                j.RightSideTemplateFilename, j.RightSideTemplateIdToUse, j.IsPagingMode.ToString().ToLower(), 
                j.PageTemplateFilename, j.PageTemplateIdToUse, j.PagerTemplateFilename, j.PagerTemplateIdToUse, 
                j.LeftSideTemplateFilename, j.LeftSideTemplateIdToUse, j.AfterShowingViewsCallback));

            // Separates the calls with commas. With no routes the script ends as "AllRoutes =
            // [];".
            data += string.Join(",\r\n", listaRoutes);
            data += "];";

            return JavaScript(data);
        }        

        #endregion

        /// <summary>
        /// Passes every kiosk template partial to MultipleViewResult so the client can fetch them
        /// all in one request. A new screen template must be added to this list to reach the
        /// client.
        /// </summary>
        public MultipleViewResult RenderQuiosqueTemplatesFiles()
        {
            return new MultipleViewResult(
                PartialView("~/Views/Templates/_quiosqueStandBy.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosquePagamentoVendaDireta.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueDadosVendaDireta.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueAcessos.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueAlterarPin.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueComprar.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueComprarRightSide.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueDesmarcarRefeicoes.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueEscolhaConta.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueFecharCaixa.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueHorario.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueLogin.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueMarcarRefeicoes.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueMarcarRefeicoesRightSide.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueMensagens.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueMovimentos.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueOperadorMenu.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosquePager.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosquePay.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosquePedirDocumentos.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosquePreVisualizarDocumento.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueRegistoAssiduidade.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueSaldo.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueConsultarSaldo.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueAssociarCartao.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueSemPaginas.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueStandByPublicidade.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueTesteMoneyReaders.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueUserMenu.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueMenuMeals.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueTakeAway.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueEntradaManual.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueRefeicoesSIGA.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueOperadorMovimentos.tmpl.cshtml"),
                PartialView("~/Views/Templates/_quiosqueServicosSenhas.tmpl.cshtml"),
                PartialView("~/Views/Templates/_posDetalhesEmentaRefeicao.tmpl.cshtml"));
        }
    }
}
