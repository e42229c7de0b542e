using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A state an application form went through, and when.</summary>
    [Table("tblCandidaturaFichaHistorico")]
    public class DOCandidaturaFichaHistorico : DataObject
    {
        public long refCandidaturaFicha { get; set; }
        public EstadoCandidaturaFichaTipos Estado { get; set; }
        public DateTime? DataEstado { get; set; }
    }
}
