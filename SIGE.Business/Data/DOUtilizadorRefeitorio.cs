using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A canteen where the user eats, besides the main one (DOUtilizador.refRefeitorio).</summary>
    [Table("tblUtilizadorRefeitorio")]
    public class DOUtilizadorRefeitorio : DataObject
    {
        public long refUtilizador { get; set; }
        public long refRefeitorio { get; set; }
    }
}
