using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A bus: its name, plate and capacity.</summary>
    [Table("tblBusAutocarro")]
    public class DOBusAutocarro : DataObject
    {
        public string Designacao { get; set; }
        public string Matricula { get; set; }
        public int Lotacao { get; set; }
        public string Serial { get; set; }
    }
}
