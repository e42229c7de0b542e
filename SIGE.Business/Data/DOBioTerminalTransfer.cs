using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user to send to a biometric terminal: pending until the terminal took it (Transferido), or cancelled
    /// (Anulado, with the reason).</summary>
    [Table("BioTerminalTransfer")]
    public class DOBioTerminalTransfer : DataObject
    {
        public long? refTerminal { get; set; }
        public long? refutilizador { get; set; }
        public bool Transferido { get; set; }
        public bool Anulado { get; set; }
        public string Motivo { get; set; }
        public DateTime? DataTransferencia { get; set; }

        /// <summary>Up to <paramref name="maximo"/> users still to send to the terminal, the oldest first.</summary>
        public static List<DOBioTerminalTransfer> UtilizadoresNaoTransferido(long terminalID, int maximo)
        {
            return App.DB2.Query<DOBioTerminalTransfer>().Where("refTerminal = @Terminal and Transferido = false")
                .Parameters(new { Terminal = terminalID }).OrderBy("ID").Top(maximo).ToList();
        }

        /// <summary>The terminal took the user; its state on the terminal (when known) says so.</summary>
        public void SetTransferido(DOBioUtilizadorTerminalInfo info)
        {
            Concluir(false, null, info, "Transferido");
        }

        /// <summary>The user will not be sent: the reason is kept, here and in its state on the terminal (when known).</summary>
        public void SetTransferenciaAnulada(DOBioUtilizadorTerminalInfo info, string motivo)
        {
            Concluir(true, motivo, info, "Anulado: " + motivo);
        }

        void Concluir(bool anulado, string motivo, DOBioUtilizadorTerminalInfo info, string estado)
        {
            var agora = App.DB2.Now;
            App.DB2.UpdateProperties<DOBioTerminalTransfer>(new { Transferido = true, Anulado = anulado, Motivo = motivo, DataTransferencia = agora }, ID);
            if (info != null)
                App.DB2.UpdateProperties<DOBioUtilizadorTerminalInfo>(new { Estado = estado, DataAtualizacao = agora }, info.ID);
        }
    }
}
