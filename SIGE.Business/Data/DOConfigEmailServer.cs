using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A mail server the application sends through.</summary>
    [Table("tblConfigEmailServer")]
    public class DOConfigEmailServer : DataObject
    {
        public string Servidor { get; set; }
        public int Porta { get; set; }
        public string Utilizador { get; set; }
        public bool PorDefeito { get; set; }

        /// <summary>The default mail server (else the first); null when none is configured.</summary>
        public static DOConfigEmailServer GetDefault()
        {
            return App.DB2.Query<DOConfigEmailServer>().OrderByDescending("PorDefeito").OrderBy("ID").FirstOrDefault();
        }
    }
}
