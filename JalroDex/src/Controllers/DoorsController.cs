/*
 * Serves the doors section: an index page, two partial views, a POST that asks ControloRemotoPorta
 * to open one access point, and a Kendo grid data source listing the access history of one point.
 * The history query picks the user name, direction, access point, result, reason and notes columns
 * and reads without locks. It always orders rows newest first, within whatever paging and sorting
 * the grid request carries.
 */
using SIGE.Business.Apps;

using SIGE.Business.Data;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Acessos;

using QuabeLor.Core;
using QuabeLor.Core.DataObjects;

using QuabeLor.Pages.Extensions;
using QuabeLor.Pages.MVC;

using Kendo.Mvc;
using Kendo.Mvc.UI;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;

using System.Web.Mvc;
using QuabeLor.Core.Enums;
using System.Web;
using QuabeLor.Core.Types;
using JalroDex.Filters;

namespace JalroDex.Controllers
{
    [Export(typeof(IController))]
    [Authorize]
    public class DoorsController : Controller
    {
        [MenuType(Enums.MainMenuTipos.Portas)]
        public ActionResult Index(int Select = 1)
        {
            // The Select value is 1 unless the query string gives another, and it is passed to the
            // view unchanged through ViewBag.
            ViewBag.Select = Select;
            return View();
        }

        public ActionResult _History()
        {
            return PartialView("~/Views/Doors/_History.cshtml");
        }

        public ActionResult _RemoteControl()
        {
            return PartialView("~/Views/Doors/_RemoteControl.cshtml");
        }

        [HttpPost]
        [MenuType(Enums.MainMenuTipos.Portas)]
        public ActionResult RemoteControlOpenDoor(long id)
        {
            var controloRemoto = new ControloRemotoPorta();
            // The open request always uses AcessoTipos.Ambos, and whatever AbrirPorta returns is
            // serialized straight to JSON for the caller.
            return Json(controloRemoto.AbrirPorta(id, QuabeLor.Core.Enums.AcessoTipos.Ambos  ),JsonRequestBehavior.AllowGet);
        }

        [MenuType(Enums.MainMenuTipos.Acessos)]
        public ActionResult GetHistoryByAcessoPonto([DataSourceRequest] DataSourceRequest request,long id)
        {

             var query = DOUtilizadorAcesso.GetByAcessoPonto(id).Columns(
                "Data",
                "COALESCE(tblUtilizador.NomeCompleto,'') as Nome",
                "tblUtilizadorAcesso.UtilizadorAcessoID as ID",
                "tblUtilizadorAcesso.InOut as Tipo",
                "tblAcessoPonto.Nome as PontoAcesso",
                "tblUtilizadorAcesso.TipoAcesso as Permitido",
                "Motivo",
                "Obs"
                ).WithNoLock();

            // The descending Data sort is appended after any sorts the grid already sent. It fixes
            // the order when the grid sends none and only breaks ties otherwise.
            request.Sorts.Add(new SortDescriptor { Member = "Data", SortDirection = ListSortDirection.Descending });

            var mycollection = query.ToDataSourceResult<DOAcessoLocal, SIGE.Business.Data2.Projections.AcessoInfoUtilizador>(request, false);
           
            return Json(mycollection, JsonRequestBehavior.AllowGet);
        }
    }
}
