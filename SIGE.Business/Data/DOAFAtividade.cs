using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An activity of the family support (AAAF) users enrol in by periods, at its product's price; enrolments close
    /// LimiteDias before a period starts.</summary>
    [Table("tblAFAtividade")]
    public class DOAFAtividade : DataObject
    {
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public long refProduto { get; set; }
        public long? refAnoLectivo { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public int LimiteDias { get; set; }

        /// <summary>The activities open today, each with the user's enrolment when it has one (tblAFAtividadeInscricao).</summary>
        public static BaseQuery<DOAFAtividade> GetAFAtividadesDisponiveis(long utilizadorID)
        {
            return App.DB2.Query<DOAFAtividade>()
                .LeftJoin<DOAFAtividadeInscricao>("tblAFAtividadeInscricao.refAFAtividade = tblAFAtividade.ID and tblAFAtividadeInscricao.refUtilizador = @Utilizador")
                .Where("cast(tblAFAtividade.Inicio as date) <= current_date and cast(tblAFAtividade.Fim as date) >= current_date")
                .Parameters(new { Utilizador = utilizadorID }).OrderBy("tblAFAtividade.Inicio");
        }
    }
}
