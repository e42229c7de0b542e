using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A language of the interface (Sigla: e.g. pt-PT) a user may choose (tblUtilizador.refLanguage).</summary>
    [Table("tblLanguage")]
    public class DOLanguage : DataObject
    {
        public string Sigla { get; set; }
        public string Nome { get; set; }

        /// <summary>The language of the user's choice (its Sigla), or null.</summary>
        public static string GetSiglaByUtilizador(long utilizadorID)
        {
            return App.DB2.Query<DOLanguage>().InnerJoin<DOUtilizador>("tblUtilizador.refLanguage = tblLanguage.ID")
                .Where("tblUtilizador.UtilizadorID = @Utilizador").Parameters(new { Utilizador = utilizadorID })
                .Columns("tblLanguage.Sigla").Scalar<string>();
        }
    }
}
