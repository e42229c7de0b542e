using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Hardware;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An MX network card reader of a workstation.</summary>
    [Table("tblMxReader")]
    public class DOMxReader : DataObject
    {
        public long refPosto { get; set; }
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public long? refAcessoPonto { get; set; }

        /// <summary>The workstation's ones, as its hardware service takes them.</summary>
        public static List<RedeEthernetModel> GetByPosto(DOPosto posto)
        {
            return App.DB2.Query<DOMxReader>().Where("refPosto = @Posto").Parameters(new { Posto = posto.ID }).OrderBy("ID")
                .Columns("ID", "Endereco", "Porta", "refAcessoPonto as PontoAcessoID").ToList<RedeEthernetModel>();
        }
    }
}
