using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A class of pupils; AnoTurma is how it is shown (year and class, e.g. "5.º A").</summary>
    [Table("tblTurma")]
    public class DOTurma : DataObject
    {
        public string AnoTurma { get; set; }
    }
}
