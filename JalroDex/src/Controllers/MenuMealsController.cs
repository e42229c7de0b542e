/*
 * Provides the web meal-booking page and its JSON endpoints for loading and saving a user's meals,
 * all passing the current user ID to MenuRefeicoesBusiness. OnActionExecuting runs before every
 * action and stops the request when web meal menus are switched off or the operator is a portal
 * client.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.ViewModels;
using JalroDex.Filters;

namespace JalroDex.Controllers
{
    [Authorize]
    public class MenuMealsController : Controller
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            PortalUserInfo portalUser = App.Operador as PortalUserInfo;

            // Access is blocked when WebMenuRefeicoes is off, or when the operator is a
            // PortalUserInfo whose IsCliente returns true; for a null or non-portal operator, only
            // the parameter decides.
            if (!App.Parametros.Web.WebMenuRefeicoes || (portalUser != null && portalUser.IsCliente()) )
            {
                // Signed-in users are redirected to Home/Index and anonymous ones get a 401;
                // setting Result keeps the action itself from running.
                if (User.Identity.IsAuthenticated)
                {
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "Home", action = "Index" }));
                }
                else
                {
                    filterContext.Result = new HttpUnauthorizedResult();
                }
            }
        }

        public ActionResult Index()
        {
            // The page always opens editable and non-base, and HoraFimMarcacao is filled from
            // GetMensagemEmenta.
            MenuMealsOptions menuMealsOptions = new MenuMealsOptions() { Base=false, ReadOnly=false, RefeicoesMultiplas= DOUtilizador.HasRefeicoesMultiplas(this.UserID()), HoraFimMarcacao= MenuRefeicoesBusiness.GetMensagemEmenta() };
            return View("~/Views/MenuMeals/Index.cshtml", menuMealsOptions);
        }

        [HttpPost]
        public ActionResult SaveMeals(List<RefeicoesBusiness> lista)
        {
            Result result = MenuRefeicoesBusiness.SaveMeals(this.UserID(),lista);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A Duration of 0 means responses are never reused from cache, so each load shows the
        /// current bookings.
        /// </summary>
        [OutputCache(Duration = 0, VaryByParam = "targetDate")]
        public ActionResult LoadMenuMeals(string targetDate, bool readOnly = false)
        {
            // targetDate is passed on as the raw string, and LoadMenuMeals does the parsing.
            List<RefeicoesBusiness> result = MenuRefeicoesBusiness.LoadMenuMeals(this.UserID(), targetDate, readOnly);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
