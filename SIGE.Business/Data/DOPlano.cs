using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A ledger account (e.g. of a user's account); its movements are DOPlanoCC rows.</summary>
    [Table("tblPlano")]
    public class DOPlano : DataObject
    {
        public string Descricao { get; set; }
        public int TipoConta { get; set; }
        public bool OcultarPortal { get; set; }

        /// <summary>The balance: credits less debits of its movements.</summary>
        public decimal GetSaldo()
        {
            return -DOPlanoCC.GetSaldoAData(ID, null);
        }

        /// <summary>The user's accounts the portals show: ledger account, kind name and kind.</summary>
        public static List<QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>> GetContasByUtilizadorID(long utilizadorID)
        {
            var ocultas = GetTiposContaOcultarPortal();
            return App.DB2.Query<DOUtilizadorConta>().Where("refUtilizador = @Utilizador and refPlano is not null").Parameters(new { Utilizador = utilizadorID })
                .OrderBy("Tipo").ToList().Where(c => !ocultas.Contains(c.Tipo))
                .Select(c => new QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>(c.refPlano.Value,
                    System.Enum.GetName(typeof(SIGE.Business.Enums.UtilizadorContaTipos), c.Tipo) ?? c.Tipo.ToString(), (SIGE.Business.Enums.UtilizadorContaTipos)c.Tipo))
                .ToList();
        }

        /// <summary>The account types whose accounts the portals do not show.</summary>
        public static List<long> GetTiposContaOcultarPortal()
        {
            return App.DB2.Query<DOPlano>().Where("OcultarPortal = true").ToValueList<long>("TipoConta", true).Select(t => t.Value).ToList();
        }
    }
}
