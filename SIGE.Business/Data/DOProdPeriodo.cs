using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A meal period (lunch, dinner ...).</summary>
    [Table("tblProdPeriodo")]
    public class DOProdPeriodo : DataObject
    {
        public string Nome { get; set; }
    }
}
