/*
 * Serves the attendance screens of an authenticated portal: each page action returns a partial
 * view for AJAX requests and a full view otherwise, and two JSON actions feed Kendo grids. The
 * events page reuses the shared access history view, while its rows come from the access
 * controller's history query for the current user ID.
 */
using SIGE.Business.Data2.Projections;
using JalroDex.Filters;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace JalroDex.Controllers
{
    [Authorize]
    public class AssiduidadeController : Controller
    {
        // GET: Assiduidade
        [MenuType(Enums.MainMenuTipos.Assiduidade)]
        public ActionResult Index(int Select = 1)
        {
            // Handed to the view unchanged; it defaults to 1 when the request omits it.
            ViewBag.Select = Select;

            // AJAX loads get only the fragment, which is injected into the page that is already
            // open.
            if (Request.IsAjaxRequest()) return PartialView();

            return View();
        }

        public ActionResult _Eventos()
        {
            // The shared history view reads this flag, and false marks this attendance use of it.
            ViewBag.IsAcessos = false;

            if (Request.IsAjaxRequest()) return PartialView("~/Views/Access/_History.cshtml");

            return View("~/Views/Access/_History.cshtml");
        }

        public ActionResult _QuadroMensal()
        {
            if (Request.IsAjaxRequest()) return PartialView("_QuadroMensal");

            return View("_QuadroMensal");
        }

        public ActionResult ReadQuadroMensal([DataSourceRequest] DataSourceRequest request)
        {
            // Builds three rows in memory, with every date and time field set to the moment of the
            // request; ToDataSourceResult then applies the grid's paging, sorting and filtering to
            // them.
            List<QuadroMensal> dados = new List<QuadroMensal> {  new QuadroMensal { ID = 1,DiaSemana="Quarta",Data= DateTime.Now,EntradaManha=DateTime.Now,EntradaTarde=DateTime.Now,SaidaTarde=DateTime.Now,SaidaManha=DateTime.Now,HorasFeitas=DateTime.Now,Estado="teste"} ,
                                                                 new QuadroMensal { ID = 2,DiaSemana="Quarta",Data= DateTime.Now,EntradaManha=DateTime.Now,EntradaTarde=DateTime.Now,SaidaTarde=DateTime.Now,SaidaManha=DateTime.Now,HorasFeitas=DateTime.Now,Estado="teste"},
                                                                 new QuadroMensal { ID = 3,DiaSemana="Quarta",Data= DateTime.Now,EntradaManha=DateTime.Now,EntradaTarde=DateTime.Now,SaidaTarde=DateTime.Now,SaidaManha=DateTime.Now,HorasFeitas=DateTime.Now,Estado="teste"} };

            return Json(dados.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [MenuType(Enums.MainMenuTipos.Assiduidade)]
        public ActionResult GetEventosByUtilizador([DataSourceRequest] DataSourceRequest request, bool home = false)
        {
            // UserID() returns the selected account, else the signed-in user, else the kiosk
            // session user (0 if none); home is passed on as received.
            var result = AccessController.GetHistoryAcessosByUtilizador(request, this.UserID(), home, true);

            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
