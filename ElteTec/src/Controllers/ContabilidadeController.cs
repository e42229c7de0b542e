/*
 * Accounting endpoints over the document and meal tables, each guarded by InovarSecurity. The
 * query methods build SQL through App.DB2 and wrap their sums or lists in Result. They turn the
 * requested days into a half-open window that runs from the start day's midnight to the midnight
 * after the end day. Movement totals per family gain two canteen rows, read from the meal table,
 * when App.Parametros.Integracao.IntegracaoSIGAActiva is off. The report methods map the Reports
 * folder, render a named .trdx report to PDF with named parameters, and hand the output to
 * GetFileResponse.
 */
using ElteTec.Enums;
using ElteTec.Models;
using QuabeLor.Core.Types;
using Newtonsoft.Json;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace ElteTec.Controllers
{
    public partial class ContabilidadeController : ApiController
    {
        [HttpGet]
        [InovarSecurity]
        public Result GetTotalCarregamentos(DateTime dataInicio, DateTime dataFim)
        {
            // The time parts are dropped and the end moves to the next midnight, so the >= start
            // and < end test covers every moment of the end day. When start and end fall on the
            // same day, the window spans exactly that day.
            DateTime dInicio = dataInicio.Date;
            DateTime dFim = dataFim.Date.AddDays(1);

            // This is a signed sum: document types 9 and -12 add their Total, and -9 and 12
            // subtract it. For example, a type 9 row of Total 20 and a type 12 row of Total 5 give
            // 15. Only non-deleted documents with Status 30 whose account has tipo 1 count, and
            // the inner join drops documents with no matching account.
            decimal totalCarregamentos = App.DB2.Query<DODocumento>()
                    .Columns("sum(case when tblDocumento.TipoDocumentoTipo IN ( 9, -12) then tbldocumento.Total " +
                                   "when tblDocumento.TipoDocumentoTipo IN (-9, 12) then -tbldocumento.Total end) as TotalCarregamentos")
                    .InnerJoin<DOUtilizadorConta>("tblUtilizadorConta.ContaUtilizadorID = tbldocumento.refUtilizadorConta")
                    .Where(@"tblDocumento.TipoDocumentoTipo in (9, -9, 12, -12) AND tblUtilizadorConta.tipo = 1
                                    AND tbldocumento.deleted=0 AND tbldocumento.Status = 30 
                                    AND tbldocumento.Data >= @dInicio AND tbldocumento.Data < @dFim")
                    .Parameters(new { dInicio, dFim })
                    .Scalar<decimal>();

            return Result.NewOk<decimal>(totalCarregamentos);
        }

        [HttpGet]
        [InovarSecurity]
        public Result<List<ContabilidadeFamiliaReceita>> MovimentosPorFamilia(DateTime dataInicio, DateTime dataFim, ContabilidateTipoConta tipo)
        {
            // Each family gets one row. A line's value is TotalSemIva minus Total2SemIva plus
            // TotalIva, negated for document types -1, -5 and 7 and kept as is for the other
            // listed types. For example, TotalSemIva 10, Total2SemIva 2 and TotalIva 1.84 give
            // 9.84, or -9.84 on a type -1 document. Only Status 30 documents inside the day window
            // are read, and the inner joins drop lines whose product or family has no match.
            var queryDocs = App.DB2.Query<DODocumento>()
                            .InnerJoin<DODocumentoLinha>("tblDocumentoLinha.refDocumento = tblDocumento.DocumentoID")
                            .InnerJoin<DOProduto>("tblProduto.ProdutoID = tblDocumentoLinha.refProduto")
                            .InnerJoin<DOFamilia>("tblFamilia.ID = tblProduto.refFamilia")
                            .Columns("tblFamilia.ID", "tblFamilia.Nome", "tblFamilia.Codigo",
                                        @"sum(case when tblDocumento.TipoDocumentoTipo in (-1, -5, 7) 
										then - (tblDocumentoLinha.TotalSemIva - tblDocumentoLinha.Total2SemIva + tblDocumentoLinha.TotalIva)
                                        else (tblDocumentoLinha.TotalSemIva - tblDocumentoLinha.Total2SemIva + tblDocumentoLinha.TotalIva)
                                   end) as Total", "tblFamilia.Nome as Familia")
                            .Where(@"tblDocumento.TipoDocumentoTipo in (1, -1, 5, -5, 2, 3, 7, 8 )
                         AND tblDocumento.Status = 30
                         AND tblDocumento.Data >= @Inicio 
                         AND tblDocumento.Data < @Fim")
                            .Parameters(new { Inicio = dataInicio.Date, Fim = dataFim.Date.AddDays(1) })
                            .GroupBy("tblFamilia.ID", "tblFamilia.Nome", "tblFamilia.Codigo");


            // The account condition depends on the set of non-deleted accounts with Tipo 9. Normal
            // asks for documents whose account is outside that set and SIGA for those inside it.
            // Any other tipo adds no condition.
            if (tipo == ContabilidateTipoConta.Normal)
                queryDocs.Where("refUtilizadorConta not in (select ContaUtilizadorID from tblUtilizadorConta where deleted = 0 and Tipo = 9)");
            else if (tipo == ContabilidateTipoConta.SIGA)
                queryDocs.Where("refUtilizadorConta in (select ContaUtilizadorID from tblUtilizadorConta where deleted = 0 and Tipo = 9)");

            // converte para o modelo de retorno de valores
            var lstResult = queryDocs
                            .Convert<ContabilidadeFamiliaReceita>("_Converted")
                            .ToList();

            // Valores de refeição
            if (!App.Parametros.Integracao.IntegracaoSIGAActiva)
            {
                // The inner query gives one row per meal record in the window, and only products
                // with Tipo 2 join. PrecoUnitario is CustoRefeicao less ValorMulta. Multa is
                // ValorMulta when the record is flagged or ValorMulta is non-zero, otherwise
                // MultaPreco minus Preco when the escalão has MultaActiva, otherwise 0. The left
                // join keeps meals with no escalão row, and ISNULL then yields 0 for them.
                var qryRefeicoes = App.DB2.Query<DORefeicao>()
                                .InnerJoin<DOProduto>("tblProduto.ProdutoID = tblrefeicao.refProduto AND tblProduto.Tipo = 2")
                                .LeftJoin<DOProdutoEscalao>("tblProdutoEscalao.refProduto = tblRefeicao.refProduto AND tblProdutoEscalao.refEscalao = tblRefeicao.refEscalao")
                                .Columns(@"tblrefeicao.CustoRefeicao - tblrefeicao.ValorMulta as PrecoUnitario", "tblrefeicao.RefeicoesMarcadas as Quantidade",
                                @"ISNULL(case when tblRefeicao.IsMulta = 1 or tblRefeicao.ValorMulta <> 0 then tblRefeicao.ValorMulta
                                                            when tblProdutoEscalao.MultaActiva = 1 then tblProdutoEscalao.MultaPreco - tblProdutoEscalao.Preco
                                                            else 0 end, 0) as Multa", "tblrefeicao.IsMulta")
                                .Where(@"tblrefeicao.DataRefeicao >= @Inicio
                                           AND tblrefeicao.DataRefeicao < @fim")
                                .Parameters(new { Inicio = dataInicio.Date, Fim = dataFim.Date.AddDays(1) });


                // The outer query sums over the inner query's aliased columns. Meals count
                // Quantidade times PrecoUnitario, and fines count Quantidade times Multa only
                // where IsMulta is 1. With 2 meals marked, CustoRefeicao 3, ValorMulta 1 and
                // IsMulta 1, meals add 4 and fines add 2.
                var total = App.DB2.Query<DORefeicao>(qryRefeicoes, "refeicoes")
                        .Columns(@"SUM(Quantidade * PrecoUnitario) as TotalRefeicoes", @"SUM(case when IsMulta = 1 then Quantidade * Multa else 0 end) as TotalMultas")
                        .FirstOrDefault<ContabilidadeRefeicaoTotal>();

                // The canteen totals are appended after the family rows as two extra rows with ID
                // 0 and an empty Codigo, meals first and fines second.
                lstResult.Add(new ContabilidadeFamiliaReceita() { ID = 0, Codigo = "", Nome = "Refeitório - Refeições (vendas)", Total = total.TotalRefeicoes });
                lstResult.Add(new ContabilidadeFamiliaReceita() { ID = 0, Codigo = "", Nome = "Refeitório - Multas (vendas)", Total = total.TotalMultas });
            }
            return Result.NewOk<List<ContabilidadeFamiliaReceita>>(lstResult);
        }

        /// <summary>
        /// Takes canteen totals straight from DORefeicao.GetRefeicoes over the given days. Here the
        /// price subtracts ISNULL(ValorMulta, 0), and fines sum RefeicoesMarcadas times ValorMulta
        /// on every row. Unlike MovimentosPorFamilia, there is no IsMulta condition and no escalão
        /// fine price.
        /// </summary>
        [HttpGet]
        [InovarSecurity]
        public Result<ContabilidadeRefeicaoTotal> InovarReceitasRefeitorioTotal(DateTime inicio, DateTime fim)
        {
            // Valores do refeitório
            var result = DORefeicao.GetRefeicoes(inicio.Date, fim.Date)
                            .Columns(@"SUM(RefeicoesMarcadas * (CustoRefeicao - ISNULL(ValorMulta,0))) as TotalRefeicoes", @"SUM(RefeicoesMarcadas * ValorMulta) as TotalMultas")
                            .FirstOrDefault<ContabilidadeRefeicaoTotal>();

            return Result.NewOk<ContabilidadeRefeicaoTotal>(result);
        }

        [HttpGet]
        [InovarSecurity]
        public HttpResponseMessage RelatorioResumoPorDia(DateTime dia)
        {
            // Reports are read from the site's Reports folder. HttpContext.Current must be set, so
            // this runs only inside a web request.
            var reportsPath = HttpContext.Current.Server.MapPath("~/Reports/");

            // Fonts are fully embedded in the PDF. The name DataInicio must match the parameter
            // declared in the report, and the day is passed with its time part exactly as
            // received.
            var deviceInfo = new Hashtable { { "FontEmbedding", "Full" } };
            var dInicio = new Telerik.Reporting.Parameter("DataInicio", dia);

            var renderingResult = QuabeLor.Reports.Helpers.ReportsHelper.RenderReport(reportsPath, "Movimentos_Resumo_do_dia.trdx",
                                                        new HttpRequestWrapper(HttpContext.Current.Request), deviceInfo, QuabeLor.Core.Enums.ReportFormat.PDF, dInicio);

            // GetFileResponse turns the rendering result into the returned HTTP response.
            return GetFileResponse(renderingResult);
        }

        [HttpGet]
        [InovarSecurity]
        public HttpResponseMessage RelatorioMovimentosPorFamiliaResumo(DateTime inicio, DateTime fim)
        {
            var reportsPath = HttpContext.Current.Server.MapPath("~/Reports/");


            var deviceInfo = new Hashtable { { "FontEmbedding", "Full" } };
            var dataI = new Telerik.Reporting.Parameter("DataInicio", inicio);
            var dataF = new Telerik.Reporting.Parameter("DataFim", fim);
            // Internal documents are always left out of this report.
            var incluirInternos = new Telerik.Reporting.Parameter("IncluirDocumentosInternos", false);


            List<Telerik.Reporting.Parameter> lst = new List<Telerik.Reporting.Parameter>() { dataI, dataF, incluirInternos };

            // The start and end dates go to the report as received, without the day-window
            // adjustment that the query methods apply.
            var renderingResult = QuabeLor.Reports.Helpers.ReportsHelper.RenderReport(reportsPath, "Movimentos_por_familia_contas_resumo.trdx",
                                                        new HttpRequestWrapper(HttpContext.Current.Request), deviceInfo, QuabeLor.Core.Enums.ReportFormat.PDF, lst.ToArray());

            return GetFileResponse(renderingResult);
        }

        [HttpGet]
        [InovarSecurity]
        public HttpResponseMessage RelatorioReceitasRefeitorioPorSubsidio(DateTime inicio, DateTime fim)
        {
            var reportsPath = HttpContext.Current.Server.MapPath("~/Reports/");


            var deviceInfo = new Hashtable { { "FontEmbedding", "Full" } };
            var dataI = new Telerik.Reporting.Parameter("DataInicio", inicio);
            var dataF = new Telerik.Reporting.Parameter("DataFim", fim);


            List<Telerik.Reporting.Parameter> lst = new List<Telerik.Reporting.Parameter>() { dataI, dataF };

            // This follows the same pattern, with only DataInicio and DataFim, for the canteen
            // revenue report broken down by escalão.
            var renderingResult = QuabeLor.Reports.Helpers.ReportsHelper.RenderReport(reportsPath, "Refeicao_receita_por_escalao.trdx",
                                                        new HttpRequestWrapper(HttpContext.Current.Request), deviceInfo, QuabeLor.Core.Enums.ReportFormat.PDF, lst.ToArray());

            return GetFileResponse(renderingResult);
        }

        [HttpGet]
        [InovarSecurity]
        public HttpResponseMessage RelatorioCarregamentosPorFuncionarioResumo(DateTime inicio, DateTime fim)
        {
            var reportsPath = HttpContext.Current.Server.MapPath("~/Reports/");


            var deviceInfo = new Hashtable { { "FontEmbedding", "Full" } };
            var dataI = new Telerik.Reporting.Parameter("DataInicio", inicio);
            var dataF = new Telerik.Reporting.Parameter("DataFim", fim);


            List<Telerik.Reporting.Parameter> lst = new List<Telerik.Reporting.Parameter>() { dataI, dataF };

            // This follows the same pattern again, rendering the summary of top-ups per employee.
            var renderingResult = QuabeLor.Reports.Helpers.ReportsHelper.RenderReport(reportsPath, "Movimentos_Carregamentos_por_funcionario_resumo.trdx",
                                                        new HttpRequestWrapper(HttpContext.Current.Request), deviceInfo, QuabeLor.Core.Enums.ReportFormat.PDF, lst.ToArray());

            return GetFileResponse(renderingResult);
        }
    }
}
