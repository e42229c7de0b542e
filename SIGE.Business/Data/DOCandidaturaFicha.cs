using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's form of an application: who applies and the parents' data; its kind's data is in its part
    /// (tblCandidaturaFichaASE, MAF or TE).</summary>
    [Table("tblCandidaturaFicha")]
    public class DOCandidaturaFicha : DataObject
    {
        public long refCandidatura { get; set; }
        public long refUtilizador { get; set; }
        public EstadoCandidaturaFichaTipos Estado { get; set; }
        public DateTime? Data { get; set; }
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string CodigoPostalExtensao { get; set; }
        public string CodigoPostalLocalidade { get; set; }
        public string PaiNome { get; set; }
        public string PaiEmail { get; set; }
        public string PaiNIF { get; set; }
        public string PaiTelemovel { get; set; }
        public string MaeNome { get; set; }
        public string MaeEmail { get; set; }
        public string MaeNIF { get; set; }
        public string MaeTelemovel { get; set; }
    }
}
