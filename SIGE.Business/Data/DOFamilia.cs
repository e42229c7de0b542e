/*
 * Maps a product family of tblFamilia by name and code; it holds data only.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A family of products.</summary>
    [Table("tblFamilia")]
    public class DOFamilia : DataObject
    {
        public string Nome { get; set; }
        public string Codigo { get; set; }
    }
}
