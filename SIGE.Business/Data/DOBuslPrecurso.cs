/*
 * Maps the bus routes of tblBuslPrecurso, keyed by PrecursoID, and lists them for selection.
 */
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A bus route.</summary>
    [Table("tblBuslPrecurso")]
    public class DOBuslPrecurso : DataObject
    {
        [Key]
        public long PrecursoID { get; set; }

        /// <summary>
        /// ID is an unmapped alias of PrecursoID, so shared code that uses ID reads and sets the
        /// route key.
        /// </summary>
        [NotMapped]
        public override long ID
        {
            get { return PrecursoID; }
            set { PrecursoID = value; }
        }

        public string Designacao { get; set; }

        /// <summary>Every route (ID, name), by name.</summary>
        public static List<NamedItem> GetPercursos()
        {
            return App.DB2.Query<DOBuslPrecurso>().ToNamedItemList("Designacao");
        }
    }
}
