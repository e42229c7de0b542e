using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A part of an application form of one kind, saved once per the form's one-time key (CustomID).</summary>
    public abstract class DOCandidaturaFichaParte : DataObject
    {
        public long refCandidaturaFicha { get; set; }
        public string CustomID { get; set; }
    }

    /// <summary>The social support (ASE) part of an application form.</summary>
    [Table("tblCandidaturaFichaASE")]
    public class DOCandidaturaFichaASE : DOCandidaturaFichaParte
    {
        public int NumeroElementosAgregadoFamiliar { get; set; }
        public decimal RendimentoAgregadoFamiliar { get; set; }
        public string Observacoes { get; set; }
    }

    /// <summary>The meals and family support (MAF) part of an application form.</summary>
    [Table("tblCandidaturaFichaMAF")]
    public class DOCandidaturaFichaMAF : DOCandidaturaFichaParte
    {
        public int NumeroElementosAgregadoFamiliar { get; set; }
        public bool RefeicaoTemAlergias { get; set; }
        public string RefeicaoAlergias { get; set; }
        public bool RefeicaoTemDietaAlimentar { get; set; }
        public string RefeicaoDietaAlimentar { get; set; }
        public bool ServicoProlongamentoHorario { get; set; }
        public bool ProlongamentoManha { get; set; }
        public bool ProlongamentoTarde { get; set; }
        public bool ProlongamentoExtra { get; set; }
    }

    /// <summary>The school transport (TE) part of an application form.</summary>
    [Table("tblCandidaturaFichaTE")]
    public class DOCandidaturaFichaTE : DOCandidaturaFichaParte
    {
        public TiposTransporte TipoTransporte { get; set; }
        public string OutroTransporte { get; set; }
        public string LocalEmbarque { get; set; }
    }
}
