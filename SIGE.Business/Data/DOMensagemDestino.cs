using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using SIGE.Business.Data2.Projections;

namespace SIGE.Business.Data
{
    /// <summary>A message (its subject, text, sender, kind, date of sending and the last day it is shown: Validade), maybe in reply to
    /// another (refEmRespostaA).</summary>
    [Table("tblMensagemOrigem")]
    public class DOMensagemOrigem : DataObject
    {
        public string Assunto { get; set; }
        public string Text { get; set; }
        public DateTime? DataEnvio { get; set; }
        public long? refRemetente { get; set; }
        /// <summary>The kind (MensagemTipos).</summary>
        public int? refMensagemTipo { get; set; }
        public DateTime? Validade { get; set; }
        public long? refEmRespostaA { get; set; }
    }

    /// <summary>A message as one recipient received it (read when DataLeitura is set; a year 1990 or earlier date is not read).</summary>
    [Table("tblMensagemDestino")]
    public class DOMensagemDestino : DataObject
    {
        public long refMensagemOrigem { get; set; }
        public long refDestinatario { get; set; }
        public DateTime? DataLeitura { get; set; }

        /// <summary>The messages a user received, with their sender; callers add conditions on tblMensagemDestino and tblMensagemOrigem.</summary>
        public static BaseQuery<MensagemDestinoDetails> GetMensagensRecebidasByUtilizadorID(long utilizadorID)
        {
            return App.DB2.Query<MensagemDestinoDetails>()
                .InnerJoin<DOMensagemOrigem>("tblMensagemOrigem.ID = tblMensagemDestino.refMensagemOrigem")
                .LeftJoin<DOUtilizador>("tblUtilizador.UtilizadorID = tblMensagemOrigem.refRemetente", "")
                .Columns("tblMensagemDestino.ID as MensagemDestinoID", "tblMensagemOrigem.Assunto", "tblMensagemOrigem.Text as Texto", "tblMensagemOrigem.DataEnvio",
                         "tblUtilizador.Nome as NomeRemetente", "tblUtilizador.refImagem as refImagemUtilizador",
                         "(tblMensagemDestino.DataLeitura is not null and year(tblMensagemDestino.DataLeitura) <> 1990) as FlagLida", "tblMensagemOrigem.ID as MensagemOrigemID")
                .Where("tblMensagemDestino.deleted = false and tblMensagemDestino.refDestinatario = @UtilizadorID")
                .Parameters(new { UtilizadorID = utilizadorID });
        }

        /// <summary>The messages a user received, newest first (a guardian reads its own, as any user), as rows of tblMensagemDestino
        /// (its ID and DataLeitura) that callers may filter.</summary>
        public static BaseQuery<MensagemRecebida> GetMensagensRecebidasByUtilizadorID(long utilizadorID, bool encarregado)
        {
            return GetMensagensRecebidasByUtilizadorID(utilizadorID)
                .Columns("tblMensagemDestino.ID", "tblMensagemOrigem.ID as MensagemOrigemID", "tblMensagemDestino.ID as MensagemDestinoID",
                         "tblMensagemOrigem.DataEnvio", "tblUtilizador.Nome as NomeRemetente", "tblUtilizador.refImagem as refImagemUtilizador",
                         "tblMensagemOrigem.Assunto", "tblMensagemOrigem.Text as Texto", "tblMensagemDestino.DataLeitura",
                         "(tblMensagemDestino.DataLeitura is not null and year(tblMensagemDestino.DataLeitura) <> 1990) as FlagLida")
                .Convert<MensagemRecebida>("tblMensagemDestino")
                .OrderByDescending("tblMensagemDestino.DataEnvio");
        }

        /// <summary>Marks read the user's copy of a message (its tblMensagemDestino ID, which the app holds as MensagemOrigemId); false when it is not the user's.</summary>
        public static bool SetMensagemLidaByMensagemId(long mensagemDestinoID, long utilizadorID)
        {
            return App.DB2.Execute("update tblMensagemDestino set DataLeitura = localtimestamp where deleted = false and ID = @Destino and refDestinatario = @Utilizador",
                new { Destino = mensagemDestinoID, Utilizador = utilizadorID }) > 0;
        }
    }
}
