using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A subject of the timetable.</summary>
    [Table("tblDisciplina")]
    public class DODisciplina : DataObject
    {
        public string Nome { get; set; }
    }
}
