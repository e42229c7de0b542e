using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A school bus, known at the gates by its tag's serial.</summary>
    [Table("tblBusAutocarro")]
    public class DOBusAutocarro : DataObject
    {
        public string Matricula { get; set; }
        public string Serial { get; set; }
    }
}
