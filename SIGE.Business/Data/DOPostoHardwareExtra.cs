using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A device of a workstation served by an app (Identificador, e.g. of a QR code) rather than by the workstation's own service.</summary>
    [Table("tblPostoHardwareExtra")]
    public class DOPostoHardwareExtra : DataObject
    {
        public long refPostoHardware { get; set; }
        public string Identificador { get; set; }
    }
}
