using System.Collections.Generic;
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
    
        /// <summary>The users enrolled in the active school year.</summary>
        public static List<DOUtilizador> GetUtilizadoresAnoLetivoActivo()
        {
            return App.DB2.Query<DOUtilizador>()
                .Where("UtilizadorID in (select i.refUtilizador from tblUtilizadorAnoLetivo i inner join tblAnoLectivo a on a.ID = i.refAnoLectivo " +
                       "where a.Activo = true and a.deleted = false and i.deleted = false)")
                .OrderBy("UtilizadorID").ToList();
        }
    }
}
