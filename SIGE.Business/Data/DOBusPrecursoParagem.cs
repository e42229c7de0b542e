using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A stop of a route, in order.</summary>
    [Table("tblBusPrecursoParagem")]
    public class DOBusPrecursoParagem : DataObject
    {
        public long refPrecurso { get; set; }
        public long refParagem { get; set; }
        public int Ordem { get; set; }
    }
}
