using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A class of a school year, with its cycle and regime; AnoTurma is how it is shown (year and class, e.g. "5.º A").</summary>
    [Table("tblTurma")]
    public class DOTurma : DataObject
    {
        [Key]
        public long TurmaID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return TurmaID; }
            set { TurmaID = value; }
        }

        public string Nome { get; set; }
        public string Ano { get; set; }
        public string AnoTurma { get; set; }
        public long? refCiclo { get; set; }
        public long? refRegime { get; set; }
        public long? refAnoLectivo { get; set; }
        /// <summary>The year of study (tblAno).</summary>
        public long? refAno { get; set; }
        /// <summary>The class director (a teacher).</summary>
        public long? refDirectorTurma { get; set; }

        /// <summary>The class the user is enrolled in this school year, or null.</summary>
        public static DOTurma GetTurmaByUtilizadorID(long utilizadorID)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            return utilizador == null ? null : utilizador.GetTurma();
        }
    }
}
