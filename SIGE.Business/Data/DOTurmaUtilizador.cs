using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user of a class (a pupil, or a teacher of a class's timetable).</summary>
    [Table("tblTurmaUtilizador")]
    public class DOTurmaUtilizador : DataObject
    {
        public long refTurma { get; set; }
        public long refUtilizador { get; set; }
    }
}
