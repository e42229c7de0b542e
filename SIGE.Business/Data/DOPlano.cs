using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An account (a user's, a till's ...); its balance is the sum of its ledger lines (DOPlanoCC).</summary>
    [Table("tblPlano")]
    public class DOPlano : DataObject
    {
        [Key]
        public long PlanoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return PlanoID; }
            set { PlanoID = value; }
        }

        public string Nome { get; set; }

        /// <summary>The tills' accounts (those a till opening of tblFechoCaixa names) with their ledger lines, one group per
        /// account; the caller chooses the columns (tblPlano.Nome, sum(Valor)).</summary>
        public static BaseQuery<DOPlano> GetSaldosCaixas()
        {
            return App.DB2.Query<DOPlano>().InnerJoin<DOPlanoCC>("tblPlanoCC.refPlano = tblPlano.PlanoID")
                .Where("tblPlano.PlanoID in (select refPlano from tblFechoCaixa where deleted = false)")
                .GroupBy("tblPlano.PlanoID", "tblPlano.Nome");
        }
    }
}
