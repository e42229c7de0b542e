/*
 * Wizard actions for consuming meals. ConsumirSeleccionadas consumes meals chosen in the grid by
 * meal id. ConsumirTodas consumes every booked meal for a canteen and period, optionally narrowed
 * by year, class and escalão. Both call DORefeicao.ConsomeRefeicao once per meal and report the
 * outcome as JSON.
 */
#region Using directives

using SIGE.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.Composition;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using SIGERefeitorio.Models;

using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages;
using SIGE.Business.Data;
using SIGERefeitorio.ViewModels;
using System.Data.Common;
using SIGE.Business.Apps;

using SIGE.Business.Data.Projections;
using SIGE.Business.Logica.Refeitorio;
using SIGE.Business.Apps.Security;
#endregion

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class WizardConsumirRefeicoesController : Controller
    {
        public ActionResult Index()
        {
            // The form starts from an empty ConsumirRefeicoesViewModel.
            return PartialView("_WizardConsumirRefeicoesForm", new ConsumirRefeicoesViewModel());
        }

        /// <summary>
        /// Stops at the first meal that fails and returns only its message as plain JSON, not a
        /// Result. Meals already consumed earlier in the loop stay processed. An empty list reports
        /// success with count 0; a null list throws when the foreach starts.
        /// </summary>
        public ActionResult ConsumirSeleccionadas(List<long> selectedIds)
        {
            foreach (var selectedId in selectedIds)
            {
                var result = DORefeicao.ConsomeRefeicao(selectedId);                
                if (!result.Ok)
                {
                    return Json(result.Message, JsonRequestBehavior.AllowGet);
                }
            }
            // The count in the message is the number of ids received. The early return above means
            // every one of them succeeded.
            return Json(Result.NewOk(string.Format(CalteviaResources.Strings.As_refeicoes_selecionadas__NUM__foram_consumidas, selectedIds.Count().ToString())), JsonRequestBehavior.AllowGet);
        }

        public ActionResult ConsumirTodas(long? anoId, long? turmaId, long? escaloesId, [ParameterValidation(FilterTypes.Refeitorios)] long refeitorioId, long periodoId)
        {
            // Invalid canteen or period ids are rejected before any query runs.
            if(refeitorioId<=0)
                return Json(Result.Error(CalteviaResources.Strings.Refeitorio_invalido), JsonRequestBehavior.AllowGet);

            if (periodoId <= 0)
                return Json(Result.Error(CalteviaResources.Strings.periodo_invalido), JsonRequestBehavior.AllowGet);

            // Selects users with a meal booked in this canteen and period. The meal id is aliased
            // to ID so each row carries the key passed to ConsomeRefeicao.
            BaseQuery<DOUtilizador> query = DOUtilizador.GetUtilizadoresActivosComRefeicaoMarcada(anoId, turmaId, escaloesId, refeitorioId, periodoId)
                                                .Columns(
                                                "tblRefeicao.ID as ID",
                                                "tblCartao.CardNumber as Cartao",
                                                "tblUtilizador.Processo",
                                                "tblUtilizador.Nome",
                                                "tblAno.Nome as Ano",
                                                "turmas.Nome as Turma",
                                                "tblEscaloes.Nome as Escalao");
            List<RefeitorioConsumirRefeicoesViewModel> result = query.ToList<RefeitorioConsumirRefeicoesViewModel>();

            int TotalNaoConsumidas = 0;

            // Unlike ConsumirSeleccionadas, a failure here does not stop the loop; failures are
            // only counted. For example, with 10 booked meals of which 2 fail, the remaining 8 are
            // still processed.
            foreach (var regra in result)
            {
                long id = regra.ID;
                var resultobj = DORefeicao.ConsomeRefeicao(id);
                if (!resultobj.Ok)
                    TotalNaoConsumidas = TotalNaoConsumidas + 1;
            }
            // Both outcomes are returned as Ok results. With any failures the message gives only
            // the failure count, e.g. 2; otherwise it gives the total number of rows, e.g. 10.
            if (TotalNaoConsumidas > 0)
                return Json(Result.NewOk(string.Format(CalteviaResources.Strings.Existem_N_refeicoes_que_nao_foram_consumidas, TotalNaoConsumidas.ToString())), JsonRequestBehavior.AllowGet);
            else
                return Json(Result.NewOk(string.Format(CalteviaResources.Strings.Todas_as_refeicoes_da_lista__NUM__foram_consumidas, result.Count().ToString())), JsonRequestBehavior.AllowGet);
        }
    }
}
