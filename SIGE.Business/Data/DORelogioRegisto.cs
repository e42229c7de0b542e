/*
 * Records one attendance clock event, in or out, at an access point, possibly entered by hand with
 * a note. AddRelogioRegisto is the single write path and stores each call as a new row.
 */
using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An attendance record (time clock) of a user at an access point.</summary>
    [Table("tblRelogioRegisto")]
    public class DORelogioRegisto : DataObject
    {
        /// <summary>
        /// Nullable, so an event can be stored with no user attached.
        /// </summary>
        public long? refUtilizador { get; set; }
        public long refPontoAcesso { get; set; }
        public bool Manual { get; set; }
        public string Obs { get; set; }
        public DateTime Data { get; set; }
        public AcessoTipos InOut { get; set; }

        public static void AddRelogioRegisto(long? utilizadorID, long pontoAcessoID, bool manual, string obs, DateTime data, AcessoTipos inOut)
        {
            // Nothing is looked up or deduplicated; two calls with the same values give two rows,
            // and the insert's result is discarded.
            App.DB2.Insert(new DORelogioRegisto { refUtilizador = utilizadorID, refPontoAcesso = pontoAcessoID, Manual = manual, Obs = obs, Data = data, InOut = inOut });
        }
    }
}
