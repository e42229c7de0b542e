using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Logica.Vending;

namespace SIGE.Business.Data
{
    /// <summary>A vending machine on a workstation's port.</summary>
    [Table("tblVending")]
    public class DOVending : DataObject
    {
        public long refPosto { get; set; }
        public string Nome { get; set; }
        public string Porta { get; set; }

        public static DOVending GetByID(long id)
        {
            return App.DB2.FindByKey<DOVending>(id);
        }

        /// <summary>The workstation's machines, as its hardware service takes them.</summary>
        public static List<VendingModel> GetByPosto(DOPosto posto)
        {
            return App.DB2.Query<DOVending>().Where("refPosto = @Posto").Parameters(new { Posto = posto.ID }).OrderBy("ID")
                .Columns("ID", "Nome", "Porta").ToList<VendingModel>();
        }
    }
}
