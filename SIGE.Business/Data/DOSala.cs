using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A classroom; one given to a class (refTurma) takes only that class's pupils.</summary>
    [Table("tblSala")]
    public class DOSala : DataObject
    {
        public string Nome { get; set; }
        public long? refTurma { get; set; }
    }
}
