using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A class of a school year, with its cycle and regime; AnoTurma is how it is shown (year and class, e.g. "5.º A").</summary>
    [Table("tblTurma")]
    public class DOTurma : DataObject
    {
        public string Nome { get; set; }
        public string Ano { get; set; }
        public string AnoTurma { get; set; }
        public long? refCiclo { get; set; }
        public long? refRegime { get; set; }
        public long? refAnoLectivo { get; set; }
        /// <summary>The year of study (tblAno).</summary>
        public long? refAno { get; set; }
    }
}
