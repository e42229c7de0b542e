using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A school bus: its name, plate and capacity; known at the gates by its tag's serial.</summary>
    [Table("tblBusAutocarro")]
    public class DOBusAutocarro : DataObject
    {
        public string Designacao { get; set; }
        public string Matricula { get; set; }
        public int Lotacao { get; set; }
        public string Serial { get; set; }
    }
}
