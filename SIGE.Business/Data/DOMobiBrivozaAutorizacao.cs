using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's authorisation for the transport and bike service.</summary>
    [Table("tblMobiBrivozaAutorizacao")]
    public class DOMobiBrivozaAutorizacao : DataObject
    {
        public long refUtilizador { get; set; }
        public bool UsaTransportes { get; set; }
        public bool UsaBike { get; set; }
        public bool AceitaTermosCondicoes { get; set; }
        public bool AceitaResponsabilidade { get; set; }
        /// <summary>Where the authorisation was given.</summary>
        public MobiBrivozaOrigem Tipo { get; set; }
    }
}
