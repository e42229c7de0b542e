using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A security profile of the back office (its keys: tblSecurityProfileKey).</summary>
    [Table("tblSecurityProfile")]
    public class DOSecurityProfile : DataObject
    {
        public string Nome { get; set; }

        public static DOSecurityProfile GetByName(string nome)
        {
            return App.DB2.Query<DOSecurityProfile>().Where("Nome = @Nome").Parameters(new { Nome = nome }).FirstOrDefault();
        }
    }
}
