using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Hardware.Suprema;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An event of a biometric terminal's log as received (its user: the ID, or minus the terminal's user number when
    /// no user matched).</summary>
    [Table("tblBioLogAcesso")]
    public class DOBioLogAcesso : DataObject
    {
        public long refUtilizadorID { get; set; }
        public int? TnaEvento { get; set; }
        public DateTime? Data { get; set; }
        public int Evento { get; set; }
        public long refTerminal { get; set; }
        public long SupremaLogID { get; set; }
        public bool IsImagem { get; set; }
        public int TipoTerminal { get; set; }

        /// <summary>The terminal's events from <paramref name="desde"/> on, the latest first.</summary>
        public static List<DOBioLogAcesso> GetByTerminal(long terminalID, DateTime desde)
        {
            return App.DB2.Query<DOBioLogAcesso>().Where("refTerminal = @Terminal and Data >= @Desde")
                .Parameters(new { Terminal = terminalID, Desde = desde }).OrderByDescending("Data").ToList();
        }

        /// <summary>What identifies the event in the terminal's log (as Event.GetKey).</summary>
        public string GetKey()
        {
            return Event.GetKey(SupremaLogID, Data.GetValueOrDefault());
        }
    }
}
