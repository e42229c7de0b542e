using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's authorisation for the transport and bike service.</summary>
    [Table("tblMobiBrivozaAutorizacao")]
    public class DOMobiBrivozaAutorizacao : DataObject
    {
        public long refUtilizador { get; set; }
        public bool UsaTransportes { get; set; }
        public bool UsaBike { get; set; }
    }
}
