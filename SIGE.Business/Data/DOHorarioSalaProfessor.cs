using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A teacher (a user) of a timetable entry's room.</summary>
    [Table("tblHorarioSalaProfessor")]
    public class DOHorarioSalaProfessor : DataObject
    {
        public long refHorarioSala { get; set; }
        public long refProfessor { get; set; }
    }
}
