/*
 * Links a user to a user group. The Nome property reads the group's name on demand, so the name is
 * never stored in this table.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's membership of a user group.</summary>
    [Table("tblUtilizadorGrupos")]
    public class DOUtilizadorGrupos : DataObject
    {
        public long refUtilizador { get; set; }
        public long refUtilizadorGrupo { get; set; }

        /// <summary>The group's name.</summary>
        [NotMapped]
        public string Nome
        {
            // Each read makes a database lookup, and a deleted or missing group gives null rather
            // than an error.
            get { var grupo = App.DB2.FindByKey<DOUtilizadorGrupo>(refUtilizadorGrupo); return grupo == null ? null : grupo.Nome; }
        }
    }
}
