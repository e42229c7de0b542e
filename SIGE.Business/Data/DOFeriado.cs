/*
 * Maps the holidays of tblFeriado and tells whether a given day is one.
 */
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A holiday.</summary>
    [Table("tblFeriado")]
    public class DOFeriado : DataObject
    {
        public string Nome { get; set; }
        public DateTime? Data { get; set; }

        /// <summary>
        /// FeriadoID only renames ID and is not stored as a column.
        /// </summary>
        [NotMapped]
        public long FeriadoID { get { return ID; } set { ID = value; } }

        public static bool EmFeriado(DateTime dia)
        {
            // Both sides are cast to date, so times are ignored: a holiday stored at midnight
            // matches a check made at any hour of that day.
            return App.DB2.Query<DOFeriado>().Where("cast(Data as date) = cast(@Dia as date)").Parameters(new { Dia = dia }).Any();
        }
    }
}
