using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A school bus's passage: a user's boarding check on a bus (route, stop, the device's position) or the bus's passage at
    /// an access point (place, point); which way and its outcome.
    /// </summary>
    [Table("tblAutocarroAcesso")]
    public class DOAutocarroAcesso : DataObject
    {
        public long? refMotorista { get; set; }
        public long? refUtilizador { get; set; }
        public long? refBusPercurso { get; set; }
        public long? refBusParagem { get; set; }
        public long? refBusAutocarro { get; set; }
        public long? refLocal { get; set; }
        public long? refPontoAcesso { get; set; }
        public AccessValidation TipoAcesso { get; set; }
        public string Motivo { get; set; }
        public DateTime? Data { get; set; }
        public AcessoTipos? InOut { get; set; }
        public bool Manual { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
