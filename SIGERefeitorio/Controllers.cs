/*
 * Canteen read endpoints answering JSON. The grid actions return a DataSourceResult built from a
 * fully loaded list; the dropdown actions return Result.NewOk lists or named item lists. The SQL
 * is assembled on App.DB2's query builder. Estatisticas_Read drops the return values of its Where,
 * Parameters and LeftJoin calls, so it relies on each call adding to the same query object. Only
 * the kiosk actions carry Secure with the AppQuiosque key; the rest just require a signed-in user.
 * "Today" comes from App.DB2.Now, except in GetRefeicoesParaDesmarcar, which uses the database's
 * current_date.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;

namespace SIGERefeitorio.Controllers
{
    /// <summary>The canteen's meal statistics; the kiosk's user's booked meals it may still cancel.</summary>
    [Authorize]
    public class RefeicoesController : Controller
    {
        /// <summary>The user's booked meals it may still cancel (from today, not all eaten): the kiosk's.</summary>
        [Secure("AppQuiosque", ReturnResultType = QuabeLor.Pages.Enums.ActionResultType.DataSourceResult)]
        public ActionResult GetRefeicoesParaDesmarcar([DataSourceRequest] DataSourceRequest request, long utilizadorId)
        {
            // current_date is the database's date, not App.DB2.Now. Canteen and period are
            // left-joined, so missing ones give null names. PrecoTotal is the unit cost times the
            // booked count, not the remaining count: 3 booked, 1 eaten at 2.50 each lists the meal
            // with PrecoTotal 7.50.
            var refeicoes = App.DB2.Query<DORefeicao>()
                .LeftJoin<DORefeitorio>("tblRefeitorio.ID = tblRefeicao.refRefeitorio")
                .LeftJoin<DOProdPeriodo>("tblProdPeriodo.ProdPeriodoID = tblRefeicao.refPeriodo")
                .Where("tblRefeicao.refUtilizador = @Utilizador and tblRefeicao.DataRefeicao >= current_date and tblRefeicao.RefeicoesMarcadas > tblRefeicao.RefeicoesConsumidas")
                .Parameters(new { Utilizador = utilizadorId })
                .Columns("tblRefeicao.ID as Id", "tblRefeicao.DataRefeicao as Data", "tblRefeitorio.Nome as Refeitorio", "tblProdPeriodo.Nome as Periodo",
                         "tblRefeicao.RefeicoesMarcadas", "tblRefeicao.RefeicoesConsumidas", "tblRefeicao.CustoRefeicao * tblRefeicao.RefeicoesMarcadas as PrecoTotal")
                .OrderBy("tblRefeicao.DataRefeicao").ToList<SIGE.Business.Data.Projections.RefeicaoParaDesmarcar>();
            return Json(refeicoes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The day's (default today) booked meals at the canteen, in the period and shift, of the product, when given, per
        /// meal (and per group of the agrupador: 1 fee band, 2 period, 3 cycle, 4 class): booked, served, to serve without
        /// and with a fine, and whether any has dietary restrictions.
        /// </summary>
        public ActionResult Estatisticas_Read([DataSourceRequest] DataSourceRequest request, [ParameterValidation(FilterTypes.Refeitorio)] long? refeitorioId,
                                              long? periodoId, long? turnoId, long? agrupadorId, DateTime? data, long? produtoId)
        {
            // The time part is dropped, and the range [day, next day) counts every meal timestamp
            // within that day. With no date given, today on App.DB2.Now is used.
            var dia = (data ?? App.DB2.Now).Date;
            var query = App.DB2.Query<DORefeicao>().InnerJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicao.refProduto")
                .Where("tblRefeicao.DataRefeicao >= @Dia and tblRefeicao.DataRefeicao < @Seguinte").Parameters(new { Dia = dia, Seguinte = dia.AddDays(1) });
            // On a long? the lifted > returns false for null, so both null and 0 mean no filter.
            // The same holds for the next three filters.
            if (refeitorioId > 0) query.Where("tblRefeicao.refRefeitorio = @Refeitorio").Parameters(new { Refeitorio = refeitorioId });
            if (periodoId > 0) query.Where("tblRefeicao.refPeriodo = @Periodo").Parameters(new { Periodo = periodoId });
            if (turnoId > 0) query.Where("tblRefeicao.refTurno = @Turno").Parameters(new { Turno = turnoId });
            if (produtoId > 0) query.Where("tblRefeicao.refProduto = @Produto").Parameters(new { Produto = produtoId });
            // The SQL literal '' gives every row an empty Grupo when no grouping is chosen. It is
            // a constant, so it may be selected without being in the GROUP BY.
            var grupo = "''";
            // A null agrupadorId becomes 0 and matches no case. So does any value above 4; both
            // group by product only.
            switch (agrupadorId.GetValueOrDefault())
            {
                case 1:
                    // The left join keeps meals with no fee band; their Grupo is null.
                    query.LeftJoin<DOEscaloes>("tblEscaloes.EscalaoID = tblRefeicao.refEscalao");
                    grupo = "tblEscaloes.Nome";
                    break;
                case 2:
                    query.LeftJoin<DOProdPeriodo>("tblProdPeriodo.ProdPeriodoID = tblRefeicao.refPeriodo");
                    grupo = "tblProdPeriodo.Nome";
                    break;
                case 3:
                case 4:
                    // Cases 3 and 4 share one join path: the user's enrolment in the active school
                    // year, then its class and the class's cycle. With no active year the
                    // parameter is 0, the joins find nothing, and Grupo is null for every row.
                    var ano = DOAnoLectivo.GetAnoLectivoActivo();
                    query.LeftJoin<DOUtilizadorAnoLectivo>("tblUtilizadorAnoLectivo.refUtilizador = tblRefeicao.refUtilizador and tblUtilizadorAnoLectivo.refAnoLectivo = @AnoLectivo")
                         .LeftJoin<DOTurma>("tblTurma.TurmaID = tblUtilizadorAnoLectivo.refTurma").LeftJoin<DOTurmaCiclo>("tblTurmaCiclo.ID = tblTurma.refCiclo")
                         .Parameters(new { AnoLectivo = ano == null ? 0 : ano.ID });
                    grupo = agrupadorId == 3 ? "tblTurmaCiclo.Nome" : "tblTurma.Nome";
                    break;
            }
            // Worked example for one group. Take a non-fine row with 2 booked and 1 eaten, and a
            // fine row with 1 booked and 0 eaten. This gives TotalMarcadas 3, TotalServidas 1,
            // PorServirNormal 1 and PorServirMulta 1. TemRestricoes is true when any row's
            // Restricoes is non-empty; coalesce makes null count as empty. Grupo joins the GROUP
            // BY only for 1 to 4, and the rows are ordered by column 2 (meal name), then column 3
            // (group).
            var linhas = query.Columns("tblProduto.ProdutoID as ID", "tblProduto.Descricao as NomeRefeicao", grupo + " as Grupo",
                                       "bool_or(coalesce(tblRefeicao.Restricoes, '') <> '') as TemRestricoes",
                                       "cast(sum(tblRefeicao.RefeicoesMarcadas) as integer) as TotalMarcadas",
                                       "cast(sum(tblRefeicao.RefeicoesConsumidas) as integer) as TotalServidas",
                                       "cast(sum(case when tblRefeicao.IsMulta then 0 else tblRefeicao.RefeicoesMarcadas - tblRefeicao.RefeicoesConsumidas end) as integer) as PorServirNormal",
                                       "cast(sum(case when tblRefeicao.IsMulta then tblRefeicao.RefeicoesMarcadas - tblRefeicao.RefeicoesConsumidas else 0 end) as integer) as PorServirMulta")
                .GroupBy(agrupadorId > 0 && agrupadorId <= 4 ? new[] { "tblProduto.ProdutoID", "tblProduto.Descricao", grupo } : new[] { "tblProduto.ProdutoID", "tblProduto.Descricao" })
                .OrderBy("2", "3").ToList<RefeitorioEstatisticasViewModel>();
            return Json(linhas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The canteen's meal periods.</summary>
    [Authorize]
    public class ProdPeriodosController : Controller
    {
        /// <summary>The periods (by start) with their start today, the running one selected (none running: the first).</summary>
        public ActionResult GetPeriodosSelecionado_Read()
        {
            // The first period running at this hour is selected. With none running, the first
            // period of GetPeriodos is selected, and an empty list gives 0, so no item is marked
            // Selected.
            var agora = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault();
            var periodos = DOProdPeriodo.GetPeriodos().ToList();
            var selecionado = agora != null ? agora.ID : periodos.Select(p => p.ID).FirstOrDefault();
            var hoje = App.DB2.Now.Date;
            // HoraInicio is today's date plus the stored start time, so a start of 12:30 becomes
            // today at 12:30. A missing start becomes midnight.
            return Json(Result.NewOk(periodos.Select(p => new { p.ID, Name = p.Nome, HoraInicio = hoje + p.HoraInicio.GetValueOrDefault(), Selected = p.ID == selecionado }).ToList()),
                        JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The canteen's shifts (the periods' rows as shifts).</summary>
    [Authorize]
    public class ProdTurnosController : Controller
    {
        public ActionResult GetTurnos_Read()
        {
            // All shifts as a named list by Nome, wrapped in Result.NewOk for the dropdown.
            return Json(Result.NewOk(App.DB2.Query<DOProdTurno>().ToNamedItemList("Nome", null, false)), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The products the canteen lists; the point of sale's pages and their products, priced for the kiosk's user.</summary>
    [Authorize]
    public class ProdutosController : Controller
    {
        [Secure("AppQuiosque", ReturnResultType = QuabeLor.Pages.Enums.ActionResultType.DataSourceResult)]
        public ActionResult GetPaginasPOS([DataSourceRequest] DataSourceRequest request, int? tipoConta, bool incluirRefeicoes = false, bool isQuiosque = false)
        {
            // Every POS page, ordered by name. An empty or null Cor is sent as "0".
            var paginas = App.DB2.Query<DOPOSPagina>().OrderBy("Nome").ToList()
                .Select(p => new SIGE.Pages.ViewModels.POS.POSPaginaInfoViewModel { POSPaginaID = p.ID, Nome = p.Nome, Cor = string.IsNullOrEmpty(p.Cor) ? "0" : p.Cor, refImagem = p.refImagem, POSPaginaTipo = p.Tipo });
            return Json(paginas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The page's products (corPosPaginaProduto) as sale lines of one unit at the user's price.</summary>
        [Secure("AppQuiosque", ReturnResultType = QuabeLor.Pages.Enums.ActionResultType.DataSourceResult)]
        public ActionResult GetProdutosPagina([DataSourceRequest] DataSourceRequest request, long paginaId, long userId)
        {
            var utilizador = DOUtilizador.GetById(userId);
            // The page condition sits in the inner join, so only products placed on that page come
            // back. They are ordered by their position on the page, then by description, and only
            // tblProduto's columns are loaded.
            var produtos = App.DB2.Query<DOProduto>()
                .InnerJoin<DOPOSPaginaProduto>("corPosPaginaProduto.refProduto = tblProduto.ProdutoID and corPosPaginaProduto.refPOSPagina = @Pagina")
                .Parameters(new { Pagina = paginaId }).Columns("tblProduto.*").OrderBy("corPosPaginaProduto.Ordem", "tblProduto.Descricao").ToList()
                .Select(p =>
                {
                    // Each product is priced for this user through PrecoPara. Each line is one
                    // unit, so price equals pricePerUnit.
                    var preco = DOProdutoEscalao.PrecoPara(p.ID, utilizador);
                    return new ItemVendaIV { id = p.ID, name = p.Descricao, quantity = 1, pricePerUnit = preco, price = preco };
                });
            return Json(produtos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The meals of the meal schedules (tblRefeicaoAgenda).</summary>
        public ActionResult PlanosDeRefeicao()
        {
            // Products referenced by at least one non-deleted meal schedule. The in-subquery lists
            // each product once, however many schedules use it.
            return Json(App.DB2.Query<DOProduto>().Where("ProdutoID in (select refProduto from tblRefeicaoAgenda where deleted = false)").ToNamedItemList("Descricao"),
                        JsonRequestBehavior.AllowGet);
        }

        /// <summary>The meals booked today.</summary>
        public ActionResult GetProdutosMarcadosDoDia()
        {
            // Products of non-deleted meals booked in [today, tomorrow) on App.DB2.Now, each
            // listed once.
            return Json(App.DB2.Query<DOProduto>().Where("ProdutoID in (select refProduto from tblRefeicao where deleted = false and DataRefeicao >= @Hoje and DataRefeicao < @Amanha)")
                                                  .Parameters(new { Hoje = App.DB2.Now.Date, Amanha = App.DB2.Now.Date.AddDays(1) }).ToNamedItemList("Descricao"),
                        JsonRequestBehavior.AllowGet);
        }
    }
}
