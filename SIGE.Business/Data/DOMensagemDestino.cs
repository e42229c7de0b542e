using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using SIGE.Business.Data2.Projections;

namespace SIGE.Business.Data
{
    /// <summary>A message (its subject, text, sender and date of sending).</summary>
    [Table("tblMensagem")]
    public class DOMensagem : DataObject
    {
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public DateTime DataEnvio { get; set; }
        public long? refRemetente { get; set; }
        public int? Tipo { get; set; }
        public long? refMensagemOrigem { get; set; }
    }

    /// <summary>A message as one recipient received it (read when DataLeitura is set).</summary>
    [Table("tblMensagemDestino")]
    public class DOMensagemDestino : DataObject
    {
        public long refMensagem { get; set; }
        public long refUtilizador { get; set; }
        public DateTime? DataLeitura { get; set; }

        /// <summary>The messages a user received, with their sender; callers add conditions on tblMensagemDestino and tblMensagem.</summary>
        public static BaseQuery<MensagemDestinoDetails> GetMensagensRecebidasByUtilizadorID(long utilizadorID)
        {
            return App.DB2.Query<MensagemDestinoDetails>()
                .InnerJoin<DOMensagem>("tblMensagem.ID = tblMensagemDestino.refMensagem")
                .LeftJoin<DOUtilizador>("tblUtilizador.UtilizadorID = tblMensagem.refRemetente", "")
                .Columns("tblMensagemDestino.ID as MensagemDestinoID", "tblMensagem.Assunto", "tblMensagem.Texto", "tblMensagem.DataEnvio",
                         "tblMensagem.Tipo", "tblUtilizador.Nome as NomeRemetente", "tblUtilizador.refImagem as refImagemUtilizador",
                         "(tblMensagemDestino.DataLeitura is not null and year(tblMensagemDestino.DataLeitura) <> 1990) as FlagLida", "tblMensagem.refMensagemOrigem as MensagemOrigemID")
                .Where("tblMensagemDestino.deleted = false and tblMensagemDestino.refUtilizador = @UtilizadorID")
                .Parameters(new { UtilizadorID = utilizadorID });
        }

        /// <summary>The messages a user received, newest first (a guardian reads its own, as any user).</summary>
        public static BaseQuery<MensagemRecebida> GetMensagensRecebidasByUtilizadorID(long utilizadorID, bool encarregado)
        {
            return GetMensagensRecebidasByUtilizadorID(utilizadorID)
                .Columns("coalesce(tblMensagem.refMensagemOrigem, tblMensagem.ID) as MensagemOrigemID", "tblMensagemDestino.ID as MensagemDestinoID",
                         "tblMensagem.DataEnvio", "tblUtilizador.Nome as NomeRemetente", "tblMensagem.Assunto", "tblMensagem.Texto",
                         "(tblMensagemDestino.DataLeitura is not null and year(tblMensagemDestino.DataLeitura) <> 1990) as FlagLida")
                .OrderByDescending("tblMensagem.DataEnvio")
                .Convert<MensagemRecebida>();
        }

        /// <summary>Marks read the user's copy of a message (its tblMensagemDestino ID, which the app holds as MensagemOrigemId); false when it is not the user's.</summary>
        public static bool SetMensagemLidaByMensagemId(long mensagemDestinoID, long utilizadorID)
        {
            return App.DB2.Execute("update tblMensagemDestino set DataLeitura = localtimestamp where deleted = false and ID = @Destino and refUtilizador = @Utilizador",
                new { Destino = mensagemDestinoID, Utilizador = utilizadorID }) > 0;
        }
    }
}
