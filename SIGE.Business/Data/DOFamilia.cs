using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A product family.</summary>
    [Table("tblFamilia")]
    public class DOFamilia : DataObject
    {
        public string Nome { get; set; }
        public string Codigo { get; set; }
    }
}
