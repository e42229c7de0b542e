using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A canteen.</summary>
    [Table("tblRefeitorio")]
    public class DORefeitorio : DataObject
    {
        public string Nome { get; set; }
    }
}
