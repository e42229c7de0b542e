using System;
using SIGE.Business.Enums;

namespace SIGE.Business.Data.Projections
{
    /// <summary>An open application as its list shows it, with the state of the user's form (null: none yet).</summary>
    public class Candidatura
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string InformacaoLegal { get; set; }
        public CandidaturaTipos Tipo { get; set; }
        public string Tipo_Translated { get { return Tipo.ToString(); } }
        public long? refAnoLectivo { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public string FicheiroNormas { get; set; }
        public EstadoCandidaturaFichaTipos? Estado { get; set; }
    }

    /// <summary>An open activity as its list shows it, and whether the user's enrolment would be new.</summary>
    public class AFAtividade
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public long refProduto { get; set; }
        public long? refAnoLectivo { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public string Observacoes { get; set; }
        public bool IsNovaInscricao { get; set; }
    }

    /// <summary>A period of an activity, selected when the user's enrolment asks for it (with that request's state).</summary>
    public class AFAtividadePeriodos
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public int Ordem { get; set; }
        public long refAFAtividade { get; set; }
        public DateTime? DiaInicio { get; set; }
        public DateTime? DiaFim { get; set; }
        public bool Selected { get; set; }
        public EstadoCandidaturaTipos? Estado { get; set; }
    }
}
