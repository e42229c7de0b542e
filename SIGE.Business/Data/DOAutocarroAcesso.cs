using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A boarding check on a bus: who, on which route and stop, with the device's position, and its outcome.</summary>
    [Table("tblAutocarroAcesso")]
    public class DOAutocarroAcesso : DataObject
    {
        public long? refMotorista { get; set; }
        public long? refUtilizador { get; set; }
        public long? refBusPercurso { get; set; }
        public long? refBusParagem { get; set; }
        public long? refBusAutocarro { get; set; }
        public AccessValidation TipoAcesso { get; set; }
        public string Motivo { get; set; }
        public DateTime? Data { get; set; }
        public AcessoTipos? InOut { get; set; }
        public bool Manual { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
