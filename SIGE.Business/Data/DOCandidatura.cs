using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An application the school opens to its users between two dates (social support, meals, transport), with its
    /// rules' file (FicheiroNormas, in ~/Candidaturas).</summary>
    [Table("tblCandidatura")]
    public class DOCandidatura : DataObject
    {
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string InformacaoLegal { get; set; }
        public CandidaturaTipos Tipo { get; set; }
        public long? refAnoLectivo { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public string FicheiroNormas { get; set; }

        /// <summary>The applications open today, each with the user's form when it has one (tblCandidaturaFicha).</summary>
        public static BaseQuery<DOCandidatura> GetCandidaturasDisponiveis(long utilizadorID)
        {
            return App.DB2.Query<DOCandidatura>()
                .LeftJoin<DOCandidaturaFicha>("tblCandidaturaFicha.refCandidatura = tblCandidatura.ID and tblCandidaturaFicha.refUtilizador = @Utilizador")
                .Where("cast(tblCandidatura.Inicio as date) <= current_date and cast(tblCandidatura.Fim as date) >= current_date")
                .Parameters(new { Utilizador = utilizadorID }).OrderBy("tblCandidatura.Inicio");
        }

        /// <summary>The report (of ~/Reports/Forms) that prints a form of the application's kind.</summary>
        public string GetReportName()
        {
            return "Candidatura" + Tipo + ".trdx";
        }
    }
}
