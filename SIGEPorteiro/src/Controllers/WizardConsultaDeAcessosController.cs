/*
 * Serves the access-consultation wizard. Index returns the wizard's form partial with an empty
 * model. Utilizadores_Read feeds the user grid with a filtered projection.
 * UtilizadorSelecionado_Info returns a chosen user's id and name as JSON. The actions share no
 * state, and each one reads the data layer again.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages;
using MioResources;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGEPorteiro.Models;
using System;
using System.ComponentModel.Composition;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using QuabeLor.Pages.Extensions;
using QuabeLor.Core.Enums;
using SIGE.Business.Enums;
using SIGEPorteiro.Models.Wizards;
using QuabeLor.Core.Types;
using QuabeLor.Core.Models;
using SIGE.Business.Logica.Acessos;
using IntegracoesDeDados.Logica.Inovar.Models;
using IntegracoesDeDados.Logica.Inovar;
using SIGEPorteiro.ViewModels;

namespace SIGEPorteiro.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardConsultaDeAcessosController : Controller
    {
        private Logger Log = LogManager.GetCurrentClassLogger();

        public ActionResult Index()
        {
            return PartialView("_ConsultaDeAcessosWizardForm", new ConsultaDeAcessosWizardModel());
        }

        /// <summary>
        /// All four filters are nullable and are passed to the data query as they arrive.
        /// ToDataSourceResult then applies the grid request's paging, sorting and filtering to the
        /// converted rows.
        /// </summary>
        public ActionResult Utilizadores_Read([DataSourceRequest] DataSourceRequest request, [ParameterValidation(FilterTypes.Equals)]long? grupoID, long? estabId, long? turmaID, string nomeOuCartaoOuProcesso)
        {
            // (as the consult grid's rows: a user's lazy members would be serialized without end)
            var query = DOUtilizador.GetUtilizadoresConsulta(grupoID, estabId, turmaID, nomeOuCartaoOuProcesso).Convert<SIGE.Business.Data.Projections.UtilizadorConsulta>("_Converted");

            return Json(query.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult UtilizadorSelecionado_Info(long uid, long? card)
        {
            ConsultaDeAcessosWizardModel model = new ConsultaDeAcessosWizardModel();
            var usr = DOUtilizador.GetById(uid);
            
            model.WizardUserId = uid;

            // An unknown user and a user with a null Nome both yield an empty name. WizardUserId
            // is still set to the requested uid, so this JSON alone cannot tell those two cases
            // apart.
            model.Name = (usr != null && usr.Nome != null) ? usr.Nome : "";

            return Json(model, JsonRequestBehavior.AllowGet);
        }        
    }
}
