using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A school year of study (1.º ano ...), which classes are of.</summary>
    [Table("tblAno")]
    public class DOAno : DataObject
    {
        public string Nome { get; set; }
    }
}
