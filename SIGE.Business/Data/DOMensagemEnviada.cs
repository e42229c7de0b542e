using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;

namespace SIGE.Business.Data
{
    /// <summary>The sender's copy of a message it sent (its Sent list; deleting it leaves the recipients' copies).</summary>
    [Table("tblMensagemEnviada")]
    public class DOMensagemEnviada : DataObject
    {
        public long refUtilizador { get; set; }
        public long refMensagemOrigem { get; set; }

        /// <summary>The messages the user sent, newest first (only that one when mensagemOrigemID is not 0), each with its recipients'
        /// number and the first recipient's name and picture.</summary>
        public static List<MensagemEnviada> GetMensagensEnviadasByUtilizadorID(long utilizadorID, long mensagemOrigemID)
        {
            var destinos = App.DB2.Query<DOMensagemDestino>()
                .LeftJoin<DOUtilizador>("tblUtilizador.UtilizadorID = tblMensagemDestino.refDestinatario")
                .Columns("tblMensagemDestino.refMensagemOrigem", "count(*) as NumeroDeDestinatarios", "min(tblUtilizador.Nome) as NomeDestinatario", "min(tblUtilizador.refImagem) as refImagemUtilizador")
                .GroupBy("tblMensagemDestino.refMensagemOrigem");
            return App.DB2.Query<DOMensagemEnviada>()
                .InnerJoin<DOMensagemOrigem>("tblMensagemOrigem.ID = tblMensagemEnviada.refMensagemOrigem")
                .LeftJoin(destinos, "destinos", "destinos.refMensagemOrigem = tblMensagemOrigem.ID")
                .Where("tblMensagemEnviada.refUtilizador = @Utilizador and (@Origem = 0 or tblMensagemOrigem.ID = @Origem)")
                .Parameters(new { Utilizador = utilizadorID, Origem = mensagemOrigemID })
                .Columns("tblMensagemOrigem.ID as MensagemOrigemID", "tblMensagemOrigem.DataEnvio", "tblMensagemOrigem.Assunto", "tblMensagemOrigem.Text as Texto",
                         "coalesce(destinos.NumeroDeDestinatarios, 0) as NumeroDeDestinatarios", "destinos.NomeDestinatario", "destinos.refImagemUtilizador")
                .OrderByDescending("tblMensagemOrigem.DataEnvio").ToList<MensagemEnviada>();
        }

        /// <summary>The names of the recipients of a message the user sent, separated by commas.</summary>
        public static string GetDestinatarios(long utilizadorID, long mensagemOrigemID)
        {
            var nomes = App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOMensagemDestino>("tblMensagemDestino.refDestinatario = tblUtilizador.UtilizadorID and tblMensagemDestino.refMensagemOrigem = @Origem")
                .InnerJoin<DOMensagemEnviada>("tblMensagemEnviada.refMensagemOrigem = tblMensagemDestino.refMensagemOrigem and tblMensagemEnviada.refUtilizador = @Utilizador")
                .Parameters(new { Origem = mensagemOrigemID, Utilizador = utilizadorID }).OrderBy("tblUtilizador.Nome")
                .Columns("tblUtilizador.*").ToList().Select(u => u.Nome);
            return string.Join(", ", nomes);
        }
    }
}
