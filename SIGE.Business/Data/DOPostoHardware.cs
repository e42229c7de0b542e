using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A device of a workstation (only what the mobile app's jobs read; the hub's issue brings the rest).</summary>
    [Table("tblPostoHardware")]
    public class DOPostoHardware : DataObject
    {
        public long? refPosto { get; set; }
        /// <summary>The access point the device controls.</summary>
        public long? refAcessoPonto { get; set; }
    }
}
