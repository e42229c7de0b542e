/*
 * Controller for a take-away meal menu. OnActionExecuting gates every action. The menu and cart
 * actions read products and the signed-in user's cart for one day, and the post action books the
 * cart's meals with two print callbacks. Consumir marks today's open orders as served and logs a
 * canteen access; the card and process lookups resolve a user first and then reuse Consumir.
 */
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.ViewModels;
using SIGE.Pages;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;

namespace JalroDex.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class TakeAwayController : Controller
    {

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            PortalUserInfo operador = App.Operador as PortalUserInfo;
            // If the take-away web menu is off, or the operator is a client, the action is
            // replaced: signed-in users are redirected to Home/Index and anonymous ones get 401.
            // Otherwise Result stays unset and the requested action runs.
            if (!App.Parametros.Web.WebMenuTakeAway || (operador != null && operador.IsCliente())) // (the kiosk's operator is no portal user)
            {
                if (User.Identity.IsAuthenticated)
                {
                    filterContext.Result = new System.Web.Mvc.RedirectToRouteResult(
                       new System.Web.Routing.RouteValueDictionary(new { controller = "Home", action = "Index" }));

                }
                else
                {
                    filterContext.Result = new HttpUnauthorizedResult();
                }

            }
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult MenuProductsList_Read([DataSourceRequest]DataSourceRequest request, string date)
        {
            // The date must be exactly eight digits, year then month then day. Any other format
            // makes ParseExact throw instead of returning an empty list.
            DateTime df = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
            return Json(TakeAwayHelper.GetMenuProductsList(df, App.Operador.UserId).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetCartTableByDate(DateTime? date)
        {
            // A missing date becomes DateTime.MinValue through GetValueOrDefault, not today.
            List<LvCartIten> cart = DOTakeawayEncomendas.GetCartByDate(App.UtilizadorID, date.GetValueOrDefault());
            return PartialView("~/Views/TakeAway/_CartTable.cshtml", cart);
        }

        [HttpPost]
        public ActionResult _POST_MarcarRefeicoes(List<CartItem> cart, DateTime date)
        {
            // One callback prints a document and the other a preparation ticket; the helper's
            // result is returned unchanged as JSON.
            var result = TakeAwayHelper.POST_MarcarRefeicoes(this.UserID(), cart, date, true, x => DocPrinter.Print(x), z => DocPrinter.PrintSenhaPreparacao(z));

            return this.Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Consumir(long ID)
        {
            // Selects the user's orders dated on the database server's current day whose Estado is
            // neither 2 nor 3; ID is bound as a parameter, not concatenated.
            var encomendas = App.DB2.Query<DOTakeawayEncomendas>()
                .Where(DbFunctions.IsSameDate("Data", "getdate()") + " AND Estado not in ( 2,3) AND refUtilizador=@ID")
                .Parameters(new { ID })
                .ToList();
            // Every matching order is marked served with the database time, but only one success
            // access entry is written; with no match a failed entry carries the no-meal message.
            if (encomendas.Count > 0)
            {
                foreach (var enc in encomendas)
                    App.DB2.UpdateProperties<DOTakeawayEncomendas>(new { Estado = TakeawayEncomendasEstados.Servido, DataServido = App.DB2.Now }, enc.ID);
                DOAcessoRefeitorio.RegistoAcesso(ID, RefeitorioServicos.Takeaway, true, "");
            }
            else
            {
                DOAcessoRefeitorio.RegistoAcesso(ID, RefeitorioServicos.Takeaway, false, MioResources.Strings.Nao_tem_refeicao_marcada);
            }

            // The reply is always Ok; whether a meal was found is recorded only in the access log.
            return Json(QuabeLor.Core.Types.Result.NewOk(""));
        }

        [HttpPost]
        public ActionResult ConsumirPorCartao(string cartao)
        {

            // Convert.ToInt64 throws on a non-numeric card; if several active users share a card,
            // the first one is used.
            DOUtilizador utilizador = DOUtilizador.GetUtilizadoresActivoByCartao(Convert.ToInt64(cartao)).FirstOrDefault();
            if (utilizador != null) return Consumir(utilizador.UtilizadorID);
            return Json(QuabeLor.Core.Types.Result.Error(MioResources.Strings.Sem_informacao_para_apresentar));
        }

        [HttpPost]
        public ActionResult PesquisarPorProcesso(long processo)
        {
            // Takes the first user whose Processo equals the value; no match returns an error
            // result.
            DOUtilizador utilizador = App.DB2.FindByReference<DOUtilizador>("Processo", processo).FirstOrDefault();
            if (utilizador != null) return Consumir(utilizador.UtilizadorID);
            return Json(QuabeLor.Core.Types.Result.Error(MioResources.Strings.Sem_informacao_para_apresentar));
        }
    }
}
