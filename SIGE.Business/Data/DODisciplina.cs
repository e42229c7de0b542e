/*
 * Maps a subject of tblDisciplina, whose key column is DisciplinaID; ID only forwards to it and is
 * not stored.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A subject of the timetable.</summary>
    [Table("tblDisciplina")]
    public class DODisciplina : DataObject
    {
        [Key]
        public long DisciplinaID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return DisciplinaID; }
            set { DisciplinaID = value; }
        }

        public string Nome { get; set; }
    }
}
