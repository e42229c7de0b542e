using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's enrolment in a school year: class, establishment, fee band and exit permissions.</summary>
    [Table("tblUtilizadorAnoLectivo")]
    public class DOUtilizadorAnoLectivo : DataObject
    {
        public long refUtilizador { get; set; }
        public long refAnoLectivo { get; set; }
        public long? refTurma { get; set; }
        public long? refEstabelecimento { get; set; }
        public long? refEscalao { get; set; }
        public bool AcessoLivre { get; set; }
        public bool AcessoUltimoTempo { get; set; }
        public bool AcessoFuros { get; set; }
        public bool AcessoIntervalos { get; set; }
        public bool AcessoAlmoco { get; set; }
        public bool AlmocoSeg { get; set; }
        public bool AlmocoTer { get; set; }
        public bool AlmocoQua { get; set; }
        public bool AlmocoQui { get; set; }
        public bool AlmocoSex { get; set; }
        public bool AlmocoSab { get; set; }
        public bool AlmocoDom { get; set; }
        /// <summary>Leaves only with an escort.</summary>
        public bool SaidaAcompanhado { get; set; }

        public DOEstablecimento Estabelecimento
        {
            get { return refEstabelecimento.HasValue ? App.DB2.FindByKey<DOEstablecimento>(refEstabelecimento.Value) : null; }
        }

        /// <summary>The user's enrolment in that school year, or null.</summary>
        public static DOUtilizadorAnoLectivo GetByAnoLectivo(long utilizadorID, long anoLectivoID)
        {
            return App.DB2.Query<DOUtilizadorAnoLectivo>().Where("refUtilizador = @Utilizador and refAnoLectivo = @Ano")
                .Parameters(new { Utilizador = utilizadorID, Ano = anoLectivoID }).FirstOrDefault();
        }
    }
}
