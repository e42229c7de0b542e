using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A delivery of pre-sold products, consumed in parts.</summary>
    [Table("tblEntregaIncremental")]
    public class DOEntregaIncremental : DataObject
    {
        public long? refDocumento { get; set; }
    }
}
