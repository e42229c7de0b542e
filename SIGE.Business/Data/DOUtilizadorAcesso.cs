using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An access of a user (or of an unknown card) at an access point: granted or refused, and why.</summary>
    [Table("tblUtilizadorAcesso")]
    public class DOUtilizadorAcesso : DataObject
    {
        public DateTime? Data { get; set; }
        public DateTime? Hora { get; set; }
        public bool Manual { get; set; }
        public long? refUtilizador { get; set; }
        public string Motivo { get; set; }
        public string Obs { get; set; }
        public AcessoTipos? InOut { get; set; }
        public AccessValidation? TipoAcesso { get; set; }
        public long? refPontoAcesso { get; set; }
        public long? refLocal { get; set; }
        public long? refCartao { get; set; }
        public long? refAcessoRegra { get; set; }
        public long? refGrupoUtilizador { get; set; }
        /// <summary>Counts for the place's occupancy.</summary>
        public bool ContaLotacao { get; set; }
        /// <summary>The operator who recorded it (a manual access).</summary>
        public string Operador { get; set; }
    }
}
