using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A school bus's passage at an access point.</summary>
    [Table("tblAutocarroAcesso")]
    public class DOAutocarroAcesso : DataObject
    {
        public DateTime Data { get; set; }
        public long? refLocal { get; set; }
        public long refPontoAcesso { get; set; }
        public long refBusAutocarro { get; set; }
        public AcessoTipos InOut { get; set; }
        public AccessValidation TipoAcesso { get; set; }
    }
}
