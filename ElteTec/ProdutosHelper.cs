/*
 * Checks both ids before any price query. A missing user or product is an error, but an existing
 * pair with no matching price row is an Ok result holding null.
 */
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace ElteTec.Helpers
{
    public static class ProdutosHelper
    {
        /// <summary>The product's price for the user: the price of the user's fee band (active school year), else none.</summary>
        public static Result<decimal?> GetPrecoProduto(long utilizadorID, long produtoID)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            if (utilizador == null) return Result.Error<decimal?>("Utilizador não encontrado");
            if (App.DB2.FindByKey<DOProduto>(produtoID) == null) return Result.Error<decimal?>("Produto não encontrado");
            var matricula = utilizador.UtilizadorAnoLetivo;
            // With no enrolment, or an enrolment without a band, the query matches band 0.
            var preco = App.DB2.Query<DOProdutoEscalao>().Where("refProduto = @Produto and refEscalao = @Escalao")
                .Parameters(new { Produto = produtoID, Escalao = matricula == null ? 0 : matricula.refEscalao.GetValueOrDefault() }).FirstOrDefault();
            return Result.NewOk(preco == null ? (decimal?)null : preco.Preco);
        }
    }
}
