/*
 * Maps a named menu of tblMenu; it holds data only.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A composed menu.</summary>
    [Table("tblMenu")]
    public class DOMenu : DataObject
    {
        public string Nome { get; set; }
    }
}
