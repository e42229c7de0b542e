/*
 * Backs the timetable-consultation wizard. Index renders the form partial with a fresh view model,
 * and Utilizadores_Read supplies the user grid from a UtilizadorFirstCartao projection. Validar
 * lets the client check the posted model against its binding rules before it continues.
 */
using MioResources;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGEPorteiro.Models;
using SIGEPorteiro.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using X = QuabeLor.Pages.Extensions.KendoExtensions;

namespace SIGEPorteiro.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardConsultarHorarioController : Controller
    {
        public ActionResult Index()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            return PartialView("_WizardConsultarHorarioForm", new ConsultarHorarioViewModel());
        }

        public ActionResult Utilizadores_Read([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, [ParameterValidation(QuabeLor.Core.DataObjects.FilterTypes.Equals)] long? grupoId, long? turmaId, string nomeOuCartaoOuProcesso)
        {
            var query = DOUtilizador.GetUtilizadoresFirstCartao(grupoId, turmaId, nomeOuCartaoOuProcesso).Convert<UtilizadorFirstCartao>("_Converted");

            // Calls the aliased KendoExtensions.ToDataSourceResult, which applies the grid
            // request's paging, sorting and filtering to the converted query.
            return Json(X.ToDataSourceResult(query, request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public string Validar(ConsultarHorarioViewModel model)
        {
            if (ModelState.IsValid)
            {
                return "OK";
            }
            else
            {
                string message = string.Join("<br />", ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage));

                return message;
            }
        }

    }
}
