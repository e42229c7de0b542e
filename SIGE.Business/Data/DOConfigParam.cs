using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A setting: Chave and its Valor as text, for all postos (refPosto null) or for one.</summary>
    [Table("corConfigParam")]
    public class DOConfigParam : DataObject
    {
        public string Chave { get; set; }
        public string Valor { get; set; }
        public long? refPosto { get; set; }

        /// <summary>The setting's rows for all postos.</summary>
        public static List<DOConfigParam> GetByChave(string chave)
        {
            return App.DB2.Query<DOConfigParam>().Where("Chave = @Chave and refPosto is null").Parameters(new { Chave = chave }).ToList();
        }
    }
}
