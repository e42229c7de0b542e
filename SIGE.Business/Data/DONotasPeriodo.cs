using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A grading period (a term).</summary>
    [Table("tblNotasPeriodo")]
    public class DONotasPeriodo : DataObject
    {
        public string Nome { get; set; }
    }
}
