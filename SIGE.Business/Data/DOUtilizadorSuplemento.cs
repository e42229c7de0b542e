/*
 * Stores the movements of a user's supplements account; the balance is never stored and is always
 * recomputed. GetSaldo adds up every movement of one account.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A movement of a user's supplements' account (its balance is their sum).</summary>
    [Table("tblUtilizadorSuplemento")]
    public class DOUtilizadorSuplemento : DataObject
    {
        public long refUtilizadorConta { get; set; }
        public decimal Valor { get; set; }
        public System.DateTime? Data { get; set; }

        public static decimal? GetSaldo(long contaID)
        {
            // Coalesce turns "no movements" into 0, so an empty account yields 0 rather than null,
            // even though the return type allows null.
            return App.DB2.Query<DOUtilizadorSuplemento>().Where("refUtilizadorConta = @Conta").Parameters(new { Conta = contaID }).Columns("coalesce(sum(Valor), 0)").Scalar<decimal>();
        }
    }
}
