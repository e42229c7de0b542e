using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An establishment (school) of the installation; one is the current one (Atual).</summary>
    [Table("tblEstablecimento")]
    public class DOEstablecimento : DataObject
    {
        public string Nome { get; set; }
        /// <summary>The school's code in the ministry's (MISI) records.</summary>
        public int? IDMISI { get; set; }
        public bool Atual { get; set; }
        /// <summary>The establishment's identifier for the updater.</summary>
        public string UpdateUID { get; set; }

        public static int Count()
        {
            return App.DB2.Query<DOEstablecimento>().Count();
        }

        /// <summary>The current establishment (else the first), or null when there is none.</summary>
        public static DOEstablecimento GetAtual()
        {
            return App.DB2.Query<DOEstablecimento>().OrderByDescending("Atual").OrderBy("ID").FirstOrDefault();
        }

        public static List<NamedItem> GetAllNamedIten()
        {
            return App.DB2.Query<DOEstablecimento>().ToNamedItemList();
        }

        public static string GetUpdateUID()
        {
            var atual = GetAtual();
            return atual == null ? null : atual.UpdateUID;
        }
    }
}
