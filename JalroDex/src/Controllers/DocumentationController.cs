/*
 * Serves the documentation area of the portal: page views plus JSON endpoints that list, count and
 * submit document requests for the current user, all read through DORequisicao filtered by
 * this.UserID(). OnActionExecuting runs before every action and, when the documents web menu is
 * turned off or the operator is a client, sets a result that replaces the action, so no action
 * body runs.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Data.SqlClient;

using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages;
using QuabeLor.Pages.Controllers;

using SIGE.Business.Apps;
using SIGE.Business.Enums;
using SIGE.Business.Data;
using SIGE.Business.Logica.Autenticacao;

using SIGE.Business.Data2.Projections;

using JalroDex.Enums;
using JalroDex.Filters;
using System.Web.Mvc;

#endregion

namespace JalroDex.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class DocumentationController : Controller
    {

        #region Pages

        public ActionResult Index(int Select = 1)
        {
            // Select reaches the view through ViewBag and is 1 when the query string omits it.
            ViewBag.Select = Select;

            return View();
        }

        /// <summary>
        /// Página de documento solicitado
        /// </summary>
        public ActionResult _Requested()
        {
            // AJAX calls get the view without its layout so it can be loaded into an existing
            // page; a direct navigation gets the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView("~/Views/Documentation/_Requested.cshtml");
            }
            return View("~/Views/Documentation/_Requested.cshtml");
        }

        /// <summary>
        /// Página de documento pronto
        /// </summary>
        public ActionResult _Ready()
        {
            if (Request.IsAjaxRequest())
            {
                return PartialView("~/Views/Documentation/_Ready.cshtml");
            }
            return View("~/Views/Documentation/_Ready.cshtml");
        }

        /// <summary>
        /// Página de documento por solicitar
        /// </summary>
        public ActionResult _ForAsking()
        {
            if (Request.IsAjaxRequest())
            {
                return PartialView("~/Views/Documentation/_ForAsking.cshtml");
            }
            return View("~/Views/Documentation/_ForAsking.cshtml");
        }

        #endregion

        #region Methods

        [HttpGet]
        public ActionResult DocumentosProntos_Count()
        {
            // Only requests in the Pronta state for the current user are counted.
            int quant = DORequisicao.GetRequisicoesPorEstado(this.UserID(), RequisicaoUtilizadorEstado.Pronta).WithNoLock().Count();

            // AllowGet is required because MVC rejects JSON results on GET requests by default.
            return Json(Result.NewOk(quant), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Devolver os códigos de requisição para os documentos que o cliente tem atualmente na sua lista
        /// </summary>
        [MenuType(MainMenuTipos.Documentos)]
        public ActionResult GetDocumentos([DataSourceRequest]DataSourceRequest request, RequisicaoUtilizadorEstado estado = RequisicaoUtilizadorEstado.Nenhum)
        {
            // DataPrevista is DataPedido plus DiasDePreparacao days; a request made on the 10th
            // with 3 preparation days gives the 13th.
            List<RequisicaoViewModel> requisicao = DORequisicao.GetRequisicoesPorEstado(this.UserID(), estado).WithNoLock()
                .Columns("tblRequisicao.Nome as Nome"
                        , "tblRequisicao.ID, tblRequisicaoUtilizador.DataPedido, tblRequisicaoUtilizador.DataConclusao"
                        , DbFunctions.AddDays("tblRequisicaoUtilizador.DataPedido", "DiasDePreparacao") + " as DataPrevista"
                        , "tblRequisicao.refProduto"
                    ).ToList<RequisicaoViewModel>();

            requisicao.ForEach(p =>
            {
                // Rows with a null or zero product reference keep Preco unset. Every other row
                // does two key lookups, one for the product and one for the user.
                if(p.refProduto != null && p.refProduto != 0)
                {
                    DOProduto produto = App.DB2.FindByKey<DOProduto>(p.refProduto);
                    // The price is the one for the current user, priced as a client account.
                    p.Preco = produto.GetPrecoSeNaoForRefeicao(App.DB2.FindByKey<DOUtilizador>(this.UserID(), true), UtilizadorContaTipos.Cliente, 0L, null, false).Preco;
                }
            });

            // Kendo paging, sorting and filtering are applied in memory, after every row has been
            // loaded and priced.
            return Json(requisicao.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [MenuType(MainMenuTipos.Documentos)]
        public ActionResult PedirDocumento(long reqid)
        {
            // If the document is already in the Solicitada state, this empty Ok is returned, so a
            // repeated request is not reported as an error.
            Result res = Result.NewOk("");

            //Verificar se esse documento já está pedido
            if (!DORequisicao.GetRequisicoesPorEstado(this.UserID(), RequisicaoUtilizadorEstado.Solicitada).WithNoLock().ToList().Exists(r => r.ID == reqid))
            {
                // Requests in other states do not block a new one; the result of Pedir is returned
                // unchanged.
                res = DORequisicaoUtilizador.Pedir(this.UserID(), reqid);
            }

            // Without AllowGet, MVC refuses this JSON on GET, so callers must use another verb.
            return Json(res);
        }

        #endregion

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            PortalUserInfo user = App.Operador as PortalUserInfo;

            if (!App.Parametros.Web.WebMenuDocumentos || user.IsCliente())
            {
                if (User.Identity.IsAuthenticated)
                {
                    // Signed-in users are redirected to Home/Index instead.
                    filterContext.Result = new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary(new { controller = "Home", action = "Index" }));
                }
                else
                {
                    // Anonymous callers receive 401.
                    filterContext.Result = new HttpUnauthorizedResult();
                }
            }

        }
    }
}
