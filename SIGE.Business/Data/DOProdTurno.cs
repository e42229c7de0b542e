using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A meal period read as the canteen's shift (the same rows as DOProdPeriodo).</summary>
    [Table("tblProdPeriodo")]
    public class DOProdTurno : DOProdPeriodo
    {
    }
}
