/*
 * Keeps a history of changes to a user's fields as old/new text pairs with a timestamp.
 * SaveAlteracaoLimiteDiario writes one such entry whenever the daily spending limit changes.
 */
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A logged change of a user's field: the old and new values.</summary>
    [Table("tblUtilizadorLog")]
    public class DOUtilizadorLog : DataObject
    {
        public long refUtilizador { get; set; }
        public string Campo { get; set; }
        public string ValorAnterior { get; set; }
        public string ValorNovo { get; set; }
        public DateTime Data { get; set; }

        public static void SaveAlteracaoLimiteDiario(decimal? anterior, decimal novo, long utilizadorID)
        {
            // Amounts are formatted "0.00" in the current culture, so 5 becomes "5.00" or "5,00".
            // A limit that was not set before is stored as an empty string, and Data uses the
            // local clock, not the database's.
            App.DB2.Insert(new DOUtilizadorLog
            {
                refUtilizador = utilizadorID, Campo = "LimiteDiario", ValorAnterior = anterior.HasValue ? anterior.Value.ToString("0.00") : "",
                ValorNovo = novo.ToString("0.00"), Data = DateTime.Now
            });
        }
    }
}
