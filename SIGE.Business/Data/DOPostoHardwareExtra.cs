using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A further identifier (e.g. of a QR code) of a workstation's device.</summary>
    [Table("tblPostoHardwareExtra")]
    public class DOPostoHardwareExtra : DataObject
    {
        public string Identificador { get; set; }
        public long refPostoHardware { get; set; }
    }
}
