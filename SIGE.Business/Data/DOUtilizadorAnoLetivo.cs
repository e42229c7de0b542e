using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's enrolment in a school year, in a class.</summary>
    [Table("tblUtilizadorAnoLetivo")]
    public class DOUtilizadorAnoLetivo : DataObject
    {
        public long refUtilizador { get; set; }
        public long refAnoLectivo { get; set; }
        public long? refTurma { get; set; }
    }
}
