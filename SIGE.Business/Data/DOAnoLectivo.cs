using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A school year; one is the active one.</summary>
    [Table("tblAnoLectivo")]
    public class DOAnoLectivo : DataObject
    {
        public bool Activo { get; set; }

        /// <summary>The active school year, or null.</summary>
        public static DOAnoLectivo GetAnoLectivoActivo()
        {
            return App.DB2.Query<DOAnoLectivo>().Where("Activo = true").OrderByDescending("ID").FirstOrDefault();
        }
    }
}
