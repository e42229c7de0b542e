using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A teaching regime ("Normal" is the regular one).</summary>
    [Table("tblRegimeEnsino")]
    public class DORegimeEnsino : DataObject
    {
        public string Nome { get; set; }
    }
}
