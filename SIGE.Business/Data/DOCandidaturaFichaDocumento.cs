using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A file (in ~/Candidaturas) sent with an application form.</summary>
    [Table("tblCandidaturaFichaDocumento")]
    public class DOCandidaturaFichaDocumento : DataObject
    {
        public long refCandidaturaFicha { get; set; }
        public CandidaturaFichaDocumentoTipos Tipo { get; set; }
        public string Ficheiro { get; set; }
    }
}
