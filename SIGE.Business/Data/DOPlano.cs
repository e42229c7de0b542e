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

        /// <summary>The account types whose accounts the portals do not show.</summary>
        public static List<long> GetTiposContaOcultarPortal()
        {
            return App.DB2.Query<DOPlano>().Where("OcultarPortal = true").ToValueList<long>("TipoConta", true).Select(t => t.Value).ToList();
        }
    }
}
