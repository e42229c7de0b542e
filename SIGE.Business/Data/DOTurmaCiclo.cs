using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A teaching cycle of classes.</summary>
    [Table("tblTurmaCiclo")]
    public class DOTurmaCiclo : DataObject
    {
        public string Nome { get; set; }
    }
}
