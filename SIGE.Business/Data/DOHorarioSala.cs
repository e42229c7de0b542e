/*
 * Maps the link of tblHorarioSala between a timetable entry (refHorario) and a room (refSala),
 * where refSala may be null. The key column HorarioSalaID is reached through ID.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The room of a timetable entry.</summary>
    [Table("tblHorarioSala")]
    public class DOHorarioSala : DataObject
    {
        [Key]
        public long HorarioSalaID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return HorarioSalaID; }
            set { HorarioSalaID = value; }
        }

        public long refHorario { get; set; }
        public long? refSala { get; set; }
    }
}
