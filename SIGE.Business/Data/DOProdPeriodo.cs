/*
 * Maps the meal periods of tblProdPeriodo, each a named span of time of day. It finds them by key,
 * lists them in key order, or finds those that hold the current time.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A meal period (breakfast, lunch, dinner ...).</summary>
    [Table("tblProdPeriodo")]
    public class DOProdPeriodo : DataObject
    {
        [Key]
        public long ProdPeriodoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return ProdPeriodoID; }
            set { ProdPeriodoID = value; }
        }

        public string Nome { get; set; }
        public TimeSpan? HoraInicio { get; set; }
        public TimeSpan? HoraFim { get; set; }

        public static DOProdPeriodo GetPeriodo(long id)
        {
            return App.DB2.FindByKey<DOProdPeriodo>(id);
        }

        public static BaseQuery<DOProdPeriodo> GetPeriodos()
        {
            return App.DB2.Query<DOProdPeriodo>().OrderBy("ProdPeriodoID");
        }
    
        /// <summary>The periods whose time of day holds the database's clock now.</summary>
        public static List<DOProdPeriodo> GetPeriodoByHoraActual()
        {
            // localtime is the database's local time of day, and between includes both ends, so at
            // 12:00 a period of 12:00–14:00 matches. A period with a null hour, or whose
            // HoraInicio is later than HoraFim, never matches. Overlapping periods are all
            // returned.
            return App.DB2.Query<DOProdPeriodo>().Where("localtime between HoraInicio and HoraFim").OrderBy("HoraInicio").ToList();
        }
    }
}
