/*
 * Backs two user-search grids for the refectory. Each grid has a view action and a read action.
 * The view action returns a partial view with a GridProcuraGenericaViewModel that names this
 * controller and the grid's read action, so the client grid knows where to request rows. The read
 * action queries DOUtilizador, picks columns whose aliases match the row model's property names,
 * converts the rows and returns them as Kendo data source JSON. Every action requires an
 * authenticated user.
 */
using System.Web.Mvc;

using Kendo.Mvc.UI;

using QuabeLor.Pages.Extensions;

using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using System.Linq;
using SIGE.Pages.ViewModels;
using System;
using SIGERefeitorio.Models;
using System.Web.UI.WebControls;
using QuabeLor.Core.DataObjects;

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class GridsRefeitorioController : Controller
    {
        /// <summary>
        /// The defaults fit a single grid on a page; callers can pass other grid and selection ids
        /// to get distinct element names.
        /// </summary>
        public ActionResult GridProcuraUtilizadoresComRefeicaoRefeitorio(string gridName = "gridProcuraUtilizadoresComRefeicaoRefeitorio", string selectedId = "selectedProcuraUtilizadoresComRefeicaoRefeitorio")
        {
            var model = new GridProcuraGenericaViewModel<RefeitorioConsumirRefeicoesViewModel>
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "GridsRefeitorio",
                ActionName = "GridProcuraUtilizadoresComRefeicaoRefeitorio_Read",
            };

            return PartialView("_GridProcuraUtilizadoresComRefeicaoRefeitorio", model);
        }

        /// <summary>
        /// Column aliases match the RefeitorioConsumirRefeicoesViewModel properties so Convert can
        /// fill them, and ID is the meal record's id, not the user's. Distinct drops identical rows
        /// that the joins may repeat. The refeitorioId parameter goes through ParameterValidation
        /// with the Refeitorio filter type.
        /// </summary>
        public ActionResult GridProcuraUtilizadoresComRefeicaoRefeitorio_Read([DataSourceRequest] DataSourceRequest request, long? anoId, long? turmaId, long? escalaoId, [ParameterValidation(FilterTypes.Refeitorio)] long? refeitorioId, long? periodoId, long? turnoId, long? produtoId)
        {
            // turnoId is passed through, so the shift filter narrows the result when selected.
            var resultado = DOUtilizador.GetUtilizadoresActivosComRefeicaoMarcada(anoId, turmaId, escalaoId, refeitorioId, periodoId, turnoId, produtoId)
                .Columns(new[]
                {
                    "tblRefeicao.ID as ID",
                    "tblCartao.CardNumber as Cartao",
                    "tblUtilizador.Processo",
                    "tblUtilizador.Nome",
                    "tblAno.Nome as Ano",
                    "turmas.Nome as Turma",
                    "tblEscaloes.Nome as Escalao"
                }
                )
                .Distinct()
                .Convert<RefeitorioConsumirRefeicoesViewModel>("_Converted");

            // ToDataSourceResult applies the grid request's paging, sorting and filtering.
            // AllowGet is needed because MVC refuses to return JSON to a GET request without it.
            return Json(resultado.ToDataSourceResult(request, false), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Same pattern as the meal grid, but the rows are UtilizadorFirstCartao items.
        /// </summary>
        public ActionResult GridProcuraUtilizadoresRefeitorio(string gridName = "gridProcuraUtilizadoresRefeitorio", string selectedId = "selectedProcuraUtilizadoresRefeitorio")
        {
            var model = new GridProcuraGenericaViewModel<UtilizadorFirstCartao>()
            {
                GridId = gridName,
                SelectedId = selectedId,
                ControllerName = "GridsRefeitorio",
                ActionName = "GridProcuraUtilizadoresRefeitorio_Read",
            };

            return PartialView("_GridProcuraUtilizadoresRefeitorio", model);
        }


        /// <summary>
        /// The inner join to tblEstablecimento through tblUtilizadorAnoLectivo adds the
        /// establishment name. Here ID is the user's UtilizadorID. The grupoId parameter is checked
        /// with the Grupo filter type.
        /// </summary>
        public ActionResult GridProcuraUtilizadoresRefeitorio_Read([DataSourceRequest] DataSourceRequest request, [ParameterValidation(FilterTypes.Grupo)] long? grupoId, long? turmaId, string cartaoProcessoNome, int? processoOuCartaoTipo, int? processoOuCartaoSearchBox)
        {
            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            var resultado = DOUtilizador.GetUtilizadoresActivosGrupoTurmaProcessoCartao(grupoId, turmaId, cartaoProcessoNome, processoOuCartaoTipo, processoOuCartaoSearchBox).InnerJoin<DOEstablecimento>("tblUtilizadorAnoLectivo.refEstabelecimento = tblEstablecimento.ID", "",true ,true)
                .Columns(new[]
                {
                    "tblUtilizador.UtilizadorID as ID", "tblUtilizador.Processo as NumProcesso","tblCartao.CardNumber as NumCartao", "tblUtilizador.NomeCompleto as Nome", "tblEstablecimento.Nome as Estabelecimentos", "tblUtilizador.BI as BI", "tblUtilizador.refImagem as refImagemUtilizador"
                })
                .Convert<UtilizadorFirstCartao>("_Converted");

            // Sent as JSON over GET for the same reason as the first read action.
            return Json(resultado.ToDataSourceResult(request, false), JsonRequestBehavior.AllowGet);
        }
    }
}
