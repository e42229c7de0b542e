using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A pupil's grade and absences in a subject for a grading period of a school year (its enrolment).</summary>
    [Table("tblNotasUtilizador")]
    public class DONotasUtilizador : DataObject
    {
        public long refUtilizadorAnoLectivo { get; set; }
        public long refDisciplina { get; set; }
        public long refNotasPeriodo { get; set; }
        public string Nota { get; set; }
        public int FaltasJustificadas { get; set; }
        public int FaltasInjustificadas { get; set; }
    }
}
