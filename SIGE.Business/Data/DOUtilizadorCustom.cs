using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's own settings of the users' portal: the phone its MB WAY top-ups go to.</summary>
    [Table("tblUtilizadorCustom")]
    public class DOUtilizadorCustom : DataObject
    {
        public long refUtilizador { get; set; }
        public string TelemovelMBWay { get; set; }
    }

    public partial class DOUtilizador
    {
        /// <summary>The user's own settings, or null.</summary>
        public DOUtilizadorCustom GetCustomUtilizador()
        {
            return App.DB2.Query<DOUtilizadorCustom>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = ID }).FirstOrDefault();
        }
    }
}
