/*
 * Describes which allergens a product has, one row per product in tblProdutoAlergenicos.
 * GetByProduto gives back the query itself, not a list, so callers can refine it or run it.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>The allergens of a product.</summary>
    [Table("tblProdutoAlergenicos")]
    public class DOProdutoAlergenicos : ComAlergenicos
    {
        public long refProduto { get; set; }

        public static BaseQuery<DOProdutoAlergenicos> GetByProduto(long produtoID)
        {
            // The product ID is passed as a bound parameter rather than placed into the SQL text.
            return App.DB2.Query<DOProdutoAlergenicos>().Where("refProduto = @Produto").Parameters(new { Produto = produtoID });
        }
    }
}
