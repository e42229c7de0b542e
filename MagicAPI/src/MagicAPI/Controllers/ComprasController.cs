/*
 * Lists the open purchase balances of a user found by process number, as ApiCompra items shaped by
 * the ImprimePreVenda setting. A grouped subquery totals quantities per delivery and product. The
 * main query joins those totals back through detail, document line, document and product, keeping
 * only that user's documents still within their validity window. The rows are then grouped per
 * document, split into one item per unit or mapped one to one, and paged in memory.
 */
using Magic;
using Magic.Models;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace MagicAPI.Controllers
{
    public class ComprasController : ApiController
    {
        [ApiSecurity]
        [HttpGet]
        public List<ApiCompra> ByProcesso(long processo, int linesPerPage, int page)
        {
            var utilizador = DOUtilizador.GetByProcesso(processo);

            // Balance per refEntregaPai and refProduto, summed over all detail rows; HAVING drops
            // pairs whose total is zero or negative, so rows of +3 and -3 vanish while +3 and -1
            // leave 2.
            BaseQuery<DOEntregaIncrementalDetalhe> saldos = App.DB2.Query<DOEntregaIncrementalDetalhe>()
                                            .GroupBy("refEntregaPai", "refProduto")
                                            .Columns("cast(SUM(Quantidade) as int) as Quantidade",
                                                    "refEntregaPai",
                                                    "refProduto")
                                            .Having("SUM(Quantidade)>0");

            // Joined back to detail rows with Tipo 0 to reach the purchase line, and the
            // Quantidade returned is the summed balance. Validity adds days to the document date:
            // SenhaValidadeDias, or the product's ValidadeDias when SenhaMostraValidadeProduto is
            // 1 and that value is smaller. Example: 30 days overall, 7 for the product, flag set,
            // bought on the 1st: the 8th must be after today, so the item shows through the 7th.
            List<ApiEntregaIncremental> lista = App.DB2.Query<DOEntregaIncremental>()
                                .InnerJoin(saldos, "saldos", "saldos.refEntregaPai=tblEntregaIncremental.ID")
                                .InnerJoin<DOEntregaIncrementalDetalhe>(@"tblEntregaIncrementalDetalhe.refEntregaPai=saldos.refEntregaPai and 
                                                                       tblEntregaIncrementalDetalhe.refProduto=saldos.refProduto and 
                                                                        tblEntregaIncrementalDetalhe.Tipo=0")
                                .InnerJoin<DODocumentoLinha>("tblDocumentoLinha.ID=tblEntregaIncrementalDetalhe.refDocumentoLinha")
                                .InnerJoin<DODocumento>("tblDocumentoLinha.refDocumento=DocumentoID")
                                .InnerJoin<DOProduto>("saldos.refProduto=ProdutoID")
                                .Where(@"Status=30 and tblEntregaIncrementalDetalhe.Quantidade>0 and tblDocumento.refUtilizador=@UtilizadorID and
                                            dateadd(d,
                                              Case when  @validadeProduto =1 and tblProduto.ValidadeDias<@validadeDias 
                                                         then tblProduto.ValidadeDias
                                                   else @validadeDias end,cast(tblDocumento.Data as date))>cast(getdate() as date)")
                                .Parameters(new { UtilizadorID = utilizador.UtilizadorID, validadeDias = App.Parametros.QuabeLor.SenhaValidadeDias, validadeProduto = App.Parametros.QuabeLor.SenhaMostraValidadeProduto })
                                .Columns("tblDocumento.Descricao",
                                            "DocumentoID",
                                         "tblDocumento.Data as DataDaCompra",
                                         "tblEntregaIncremental.ID as EntregaID",
                                         "tblEntregaIncrementalDetalhe.ID as DetalheID",
                                         "tblProduto.Descricao as ProdutoDescricao",
                                         "PrecoUnitario as Preco",
                                         "saldos.Quantidade",
                                         "tblProduto.ValidadeDias as Validade",
                                         "ProdutoID")
                                .ToList<ApiEntregaIncremental>();
            List<ApiCompra> itens = null;

            // The setting decides how the rows become items; any value not handled below returns
            // an empty list.
            switch (App.Parametros.QuabeLor.ImprimePreVenda)
            {
                case ImprimePreVendaTipos.Agrupado:
                    // One ApiCompra per document, built from all of that document's rows.
                    itens = lista.GroupBy<ApiEntregaIncremental, long>
                                    (p => p.DocumentoID).
                                    Select(p => new ApiCompra(p)).
                                    ToList();   
                break;
                case ImprimePreVendaTipos.CadaPedidoImpresso:
                case ImprimePreVendaTipos.CadaPedidoConsumido:
                    // One ApiCompra per unit: Enumerable.Range reads p.Quantidade when called,
                    // before the lambda sets it to 1, so a balance of 3 yields three items each
                    // built with Quantidade 1.
                    itens = lista.SelectMany
                                     (p => Enumerable.Range(0, p.Quantidade)
                                               .Select(e =>
                                               {
                                                   p.Quantidade = 1;
                                                   return new ApiCompra(p);
                                               })
                                     )
                                   .ToList();
                    break;
                case ImprimePreVendaTipos.TodosOsPedidos:
                    // One ApiCompra per row, keeping the summed quantity.
                    itens = lista.Select(p => new ApiCompra(p)).ToList();
                    break;
                default:
                    return new List<ApiCompra>();
            }

            // Paging is 1-based and done after expansion: 10 per page on page 3 skips 20 items and
            // takes the next 10.
            return itens.Skip(linesPerPage * (page - 1))
                        .Take(linesPerPage)
                        .ToList();
        }

    }
}
