using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An account (a user's, a till's ...); its balance is the sum of its ledger lines (DOPlanoCC). An account type may
    /// be hidden from the portals (OcultarPortal).</summary>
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
        public int TipoConta { get; set; }
        public bool OcultarPortal { get; set; }

        /// <summary>The balance: credits less debits of its ledger lines.</summary>
        public decimal GetSaldo()
        {
            return -DOPlanoCC.GetSaldoAData(ID, null);
        }

        /// <summary>The tills' accounts (those a till opening of tblFechoCaixa names) with their ledger lines, one group per
        /// account; the caller chooses the columns (tblPlano.Nome, sum(Valor)).</summary>
        public static BaseQuery<DOPlano> GetSaldosCaixas()
        {
            return App.DB2.Query<DOPlano>().InnerJoin<DOPlanoCC>("tblPlanoCC.refPlano = tblPlano.PlanoID")
                .Where("tblPlano.PlanoID in (select refPlano from tblFechoCaixa where deleted = false)")
                .GroupBy("tblPlano.PlanoID", "tblPlano.Nome");
        }

        /// <summary>The user's accounts the portals show: ledger account, kind name and kind.</summary>
        public static List<QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>> GetContasByUtilizadorID(long utilizadorID)
        {
            var ocultas = GetTiposContaOcultarPortal();
            return App.DB2.Query<DOUtilizadorConta>().Where("refUtilizador = @Utilizador and refPlano is not null").Parameters(new { Utilizador = utilizadorID })
                .OrderBy("Tipo").ToList().Where(c => !ocultas.Contains((int)c.Tipo.GetValueOrDefault()))
                .Select(c => new QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>(c.refPlano.Value,
                    System.Enum.GetName(typeof(SIGE.Business.Enums.UtilizadorContaTipos), c.Tipo) ?? c.Tipo.ToString(), c.Tipo.Value))
                .ToList();
        }

        /// <summary>The account types whose accounts the portals do not show.</summary>
        public static List<long> GetTiposContaOcultarPortal()
        {
            return App.DB2.Query<DOPlano>().Where("OcultarPortal = true").ToValueList<long>("TipoConta", true).Select(t => t.Value).ToList();
        }
    }
}
