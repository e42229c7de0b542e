using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Hardware;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A UHF (long-range tag) reader of a workstation.</summary>
    [Table("tblUHFReader")]
    public class DOUHFReader : DataObject
    {
        public long refPosto { get; set; }
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public long? refAcessoPonto { get; set; }

        /// <summary>The workstation's ones, as its hardware service takes them.</summary>
        public static List<RedeUHFModel> GetByPosto(long postoID)
        {
            return App.DB2.Query<DOUHFReader>().Where("refPosto = @Posto").Parameters(new { Posto = postoID }).OrderBy("ID")
                .Columns("ID", "Endereco", "Porta", "refAcessoPonto as PontoAcessoID").ToList<RedeUHFModel>();
        }
    }
}
