using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A further identifier (e.g. of a QR code) of a workstation.</summary>
    [Table("tblPostoDadosExtra")]
    public class DOPostoDadosExtra : DataObject
    {
        public string Identificador { get; set; }
        public long refPosto { get; set; }
    }
}
