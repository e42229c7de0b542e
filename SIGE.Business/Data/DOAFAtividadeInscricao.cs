using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's enrolment in an activity: its periods (tblAFAtividadeInscricaoPeriodos), its files, and the amount held
    /// on the user's account for it (refCativacao, a ledger line of tblPlanoCC).</summary>
    [Table("tblAFAtividadeInscricao")]
    public class DOAFAtividadeInscricao : DataObject
    {
        public long refAFAtividade { get; set; }
        public long refUtilizador { get; set; }
        public long? refTurma { get; set; }
        public DateTime? DataInscricao { get; set; }
        public string DocumentoNome { get; set; }
        public string Observacoes { get; set; }
        public long? refCativacao { get; set; }

        public static BaseQuery<DOAFAtividadeInscricao> GetInscricoesByUtilizadorIDAndRefAFAtividade(long utilizadorID, long atividadeID)
        {
            return App.DB2.Query<DOAFAtividadeInscricao>().Where("refUtilizador = @Utilizador and refAFAtividade = @Atividade")
                .Parameters(new { Utilizador = utilizadorID, Atividade = atividadeID }).OrderByDescending("ID");
        }
    }
}
