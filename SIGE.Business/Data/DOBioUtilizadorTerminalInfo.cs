/*
 * Maps a user's state on one terminal in tblBioUtilizadorTerminalInfo, with a lookup by both keys.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>The state of a user on a biometric terminal (the last transfer's outcome).</summary>
    [Table("tblBioUtilizadorTerminalInfo")]
    public class DOBioUtilizadorTerminalInfo : DataObject
    {
        public long refTerminal { get; set; }
        public long refUtilizador { get; set; }
        public string Estado { get; set; }
        public DateTime? DataAtualizacao { get; set; }

        /// <summary>
        /// Returns every row for the terminal and user pair, in no set order; an empty list means
        /// no state is recorded.
        /// </summary>
        public static List<DOBioUtilizadorTerminalInfo> GetByTerminalUtilizador(long terminalID, long utilizadorID)
        {
            return App.DB2.Query<DOBioUtilizadorTerminalInfo>().Where("refTerminal = @Terminal and refUtilizador = @Utilizador")
                .Parameters(new { Terminal = terminalID, Utilizador = utilizadorID }).ToList();
        }
    }
}
