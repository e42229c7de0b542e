/*
 * Builds each widget of the management dashboard. Every action pulls counts, totals or name and
 * quantity rows from data-access calls and wraps them in a widget model made of a title, values as
 * strings and hex colours. It then passes that model to WidgetView along with the name of a
 * partial view. WidgetView is the shared exit, so one action serves both an Ajax refresh and a
 * direct request. The actions keep no state between calls and are independent of each other, and
 * some of them run one query per period or per agenda row.
 */
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using CalleNor;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using SIGEGestor.Areas.Gestor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace SIGEGestor.Areas.Gestor.Controllers
{
    public class DashboardController : Controller
    {
        /// <summary>
        /// Ajax requests get only the partial markup, so the dashboard can insert it into a page
        /// that is already loaded. Any other request gets the view rendered with its layout, so a
        /// widget URL can also be opened on its own.
        /// </summary>
        public ActionResult WidgetView(string NomeDaView, object customModel)
        {
            if (Request.IsAjaxRequest())
                return PartialView(NomeDaView, customModel);
            return View(NomeDaView, customModel);
        }

        public ActionResult UtilizadoresNaEscola()
        {
            // The entry total is turned into a string because the single-category widget takes its
            // value as text; the two trailing arguments are its colours.
            var model = new DashboardWidgetSingleCategory(Strings.UtilizadoresNaEscola, DOAcessoLocalUtilizador.GetTotalEntradas().ToString(), "#FFFFFF", "#3066BE");
            return WidgetView("_DashboardWidgetSingleCategory", model);
        }

        public ActionResult AcessosValidosENegados()
        {
            //Obter número de Acessos Válidos e número de Acessos negados

            var model = new DashboardWidgetChart(
                Strings.NumeroDeAcessosValidosENegados,
                new DashboardWidgetCategory[]{
                    new DashboardWidgetCategory(Strings.AcessosValidos,
                        DOUtilizadorAcesso.GetAcessosAutorizados(true).ToList().Count().ToString()),

                    new DashboardWidgetCategory(Strings.AcessosNegados,
                        DOUtilizadorAcesso.GetAcessosNegados(true).ToList().Count().ToString()
                    )
                }, new string[] { "#358600", "#F24236" }
                )
            {
                FrontColor = "#ecf0f1",
                BackColor = "#496DDB"
            };

            return WidgetView("_DashboardWidgetPieChart", model);
        }

        public ActionResult UtilizadoresPorTipoNaEscola()
        {
            var acessos = DOAcessoLocalUtilizador.GetTotalEntradasPorTipo().ToList();

            // Each row becomes one bar labelled by its Name, with its Quantity as text; an empty
            // result gives a chart with no categories.
            var acessosSeries = acessos.Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString()));

            var model = new DashboardWidgetChart(Strings.UtilizadoresNaEscola, acessosSeries.ToArray(), new string[] { "#29B942", "#238694" })
            {
                FrontColor = "#ecf0f1",
                BackColor = "#F24236"
            };

            return WidgetView("_DashboardWidgetBarChart", model);
        }

        public ActionResult RefeicoesEPrato()
        {
            var today = DateTime.Today;
            // These per-dish lists are filled in step inside the loop, one entry per agenda row
            // each, so entries at the same index belong to the same dish.
            var listaResumoPrato = new List<DashboardWidgetCategory>();
            var listaRefeicoesMarcadas = new List<DashboardWidgetCategory>();
            var listaRefeicoesConsumidas = new List<DashboardWidgetCategory>();

            // Agenda rows for today's date; each row drives two count queries below, so the work
            // grows with the number of rows.
            var produtos = DORefeicaoAgenda.GetRefeicaoAgendas(today).ToList();

            var totalRefeicoesMarcadas = 0;
            var totalRefeicoesConsumidas = 0;

            // Example: dish A with 10 booked and 7 consumed and dish B with 5 booked and 5
            // consumed give totals of 15 booked and 12 consumed, so 3 are not consumed.
            foreach (var produto in produtos)
            {
                var refeicoesMarcadas = DORefeicao.CountRefeicoesMarcadas(today, produto.Periodo, produto.Produto, null);
                var refeicoesConsumidas = DORefeicao.CountRefeicoesConsumidas(today, produto.Periodo, produto.Produto, null);
                var refeicoesMarcadasLeft = refeicoesMarcadas - refeicoesConsumidas;

                totalRefeicoesMarcadas += refeicoesMarcadas;
                totalRefeicoesConsumidas += refeicoesConsumidas;

                listaResumoPrato.Add(new DashboardWidgetCategory(produto.Produto.Descricao, refeicoesMarcadas.ToString()));
                listaRefeicoesMarcadas.Add(new DashboardWidgetCategory(produto.Produto.Descricao, (refeicoesConsumidas).ToString()));
                listaRefeicoesConsumidas.Add(new DashboardWidgetCategory(produto.Produto.Descricao, (refeicoesMarcadasLeft).ToString()));
            }

            // The not-consumed total is taken from the two totals rather than summed per dish;
            // both give the same number, since each per-dish value is the same subtraction.
            var totalRefeicoesMarcadasLeft = totalRefeicoesMarcadas - totalRefeicoesConsumidas;

            // The first series in PratoSeriesCollection holds booked counts per dish and the
            // second holds consumed counts per dish, both in agenda order, so their entries line
            // up by dish.
            var model = new DashboardWidgetRefeicoesEPrato
            {
                Title = Strings.Refeicoes_e_prato,
                RefeicoesMarcadas = totalRefeicoesMarcadas,
                RefeicoesSeries = new DashboardWidgetCategory[]{
                    new DashboardWidgetCategory(Strings.Consumidas, totalRefeicoesConsumidas.ToString()),
                    new DashboardWidgetCategory(Strings.NaoConsumidas, totalRefeicoesMarcadasLeft.ToString()),
                },
                PratoSeriesCollection = new DashboardWidgetChartSeries[]{
                    new DashboardWidgetChartSeries(Strings.Marcadas,listaResumoPrato.ToArray()),
                    new DashboardWidgetChartSeries(Strings.Consumidas, listaRefeicoesMarcadas.ToArray())
                },
                Colors = new string[] { "#2E933C", "#297045" },
                FrontColor = "#1C3041",
                BackColor = "#F2C14E"
            };

            return WidgetView("_DashboardWidgetRefeicoesEPrato", model);
        }

        public ActionResult Refeicoes()
        {
            // The column aliases rename the period key and name to ID and Name so that each row
            // fills a NamedItem.
            var periodos = DOProdPeriodo.GetPeriodos().Columns("ProdPeriodoID as ID, Nome as Name").ToList<NamedItem>();

            var seriesCollection = new List<DashboardWidgetChartSeries>();

            // Builds one series per period, named after that period; this makes one query per
            // period.
            foreach (var periodo in periodos)
            {
                var series = DORefeicaoAgenda.GetMarcacoesDoDia(periodo.ID);
                var series2 = series.Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString()));
                seriesCollection.Add(new DashboardWidgetChartSeries(periodo.Name, series2.ToArray()));
            }

            var model = new DashboardWidgetChartMultiSeries(Strings.Refeicoes, seriesCollection.ToArray())
            {
                FrontColor = "#1C3041",
                BackColor = "#07A0C3"
            };

            return WidgetView("_DashboardWidgetDonutChartMultiSeries", model);
        }

        public ActionResult TotalDeCarregamento()
        {
            var model = new DashboardWidgetSingleCategory(Strings.TotalDeCarregamento, DODocumento.TotalCarregamentoDoDia().Currency().ToString(), "#FFFFFF", "#27ae60");
            return WidgetView("_DashboardWidgetSingleCategory", model);
        }

        public ActionResult SaldoActual()
        {
            var model = new DashboardWidgetSingleCategory(Strings.ValorDoSaldoEmConta, DOPlanoCC.GetSaldoEmCaixaAbertos().Currency().ToString(), "#FFFFFF", "#3498db");
            return WidgetView("_DashboardWidgetSingleCategory", model);
        }

        public ActionResult AlertaDeStockMinimo()
        {
            // Each product row below the minimum becomes a list entry of name and quantity; an
            // empty result gives an empty list.
            var alertaDeStockMinimo = DOProduto.GetNameQuantityProdutosAbaixoStockMinimo().ToList();

            var categorias = alertaDeStockMinimo.Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString())).ToArray();

            var model = new DashboardWidgetCategoryList(Strings.StockMinimo, categorias, "#1C3041", "#E87E04");

            return WidgetView("_DashboardWidgetCategoryList", model);
        }

        public ActionResult AcessoAoPortalDeAlunosEEncarregadosDeEducacao()
        {
            // Both portal series use this same span of days, so changing it here changes both.
            int dias = 15;
            var acessosMensaisDeAlunos = DOAcessoPortalValido.GetListOfLastLoginsByDay(dias, AuthenticationTypes.Estudante).ToList()
                .Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString())).ToArray();

            var acessosMensaisDeEE = DOAcessoPortalValido.GetListOfLastLoginsByDay(dias, AuthenticationTypes.EE).ToList()
                .Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString())).ToArray();

            // The series are added in a fixed order, students then guardians, which is also the
            // order of the two colours passed below.
            var seriesCollection = new List<DashboardWidgetChartSeries>();
            seriesCollection.Add(new DashboardWidgetChartSeries(Strings.Alunos, acessosMensaisDeAlunos));
            seriesCollection.Add(new DashboardWidgetChartSeries(Strings.EncarregadoEducacao, acessosMensaisDeEE));

            var model = new DashboardWidgetChartMultiSeries(Strings.AcessoAoPortalDeAlunosEEncarregadosDeEducacao,
                seriesCollection.ToArray(),
                new string[] { "#0FA3B1", "#3066BE" })
            {
                FrontColor = "#1C3041",
                BackColor = "#EB9532"
            };
            return WidgetView("_DashboardWidgetBarChartMultiSeries", model);
        }

        public ActionResult SaldoDeCaixa()
        {
            // The aliases Value1 and Value2 match the CTuple members, so each row reads as a plan
            // name and a summed amount, sorted by name. The amount is formatted with Currency
            // before it becomes the category value.
            var saldosCaixasDiponiveis = DOPlano.GetSaldosCaixas().Columns("tblPlano.Nome AS Value1", "sum(Valor) as Value2").OrderBy("tblPlano.Nome").ToList<CTuple<string, decimal>>();
            var categorias = saldosCaixasDiponiveis.Select(s => new DashboardWidgetCategory(s.Value1, s.Value2.Currency())).ToArray();
            var model = new DashboardWidgetCategoryList(Strings.SaldoCaixa, categorias, "#1C3041", "#9BC53D");
            return WidgetView("_DashboardWidgetCategoryList", model);
        }

        public ActionResult CountUtilizadoresPorGrupo()
        {
            var querys = DOUtilizadorGrupo.GetCountUtilizadoresPorGrupo();

            var categorias = querys.Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString()));

            var model = new DashboardWidgetChart(Strings.NumeroDeUtilizadoresPorGrupo,
                categorias.ToArray(),
                new string[] { "#FE9F26", "#1AB168", "#206FA2", "#DA7B03", "#029850", "#0A598C", "#FFB14F", "#3ABD7E", "#3E84B1" }
            )
            {
                FrontColor = "#ecf0f1",
                BackColor = "#FE5D26"
            };

            return WidgetView("_DashboardWidgetPieChart", model);
        }

        public ActionResult CountAlunosPorEscalao()
        {
            var querys = DOEscaloes.GetCountAlunosPorEscalao();

            var categorias = querys.Select(s => new DashboardWidgetCategory(s.Name, s.Quantity.ToString()));

            var model = new DashboardWidgetChart(Strings.Numero_de_alunos_por_escalao,
                categorias.ToArray(),
                new string[] { "#2E27A8", "#5C1DA3" }
            )
            {
                FrontColor = "#1C3041",
                BackColor = "#FFD447"
            };

            return WidgetView("_DashboardWidgetBarChart", model);
        }
    }
}
