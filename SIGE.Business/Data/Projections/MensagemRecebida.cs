using System;

namespace SIGE.Business.Data.Projections
{
    /// <summary>A received message as the mobile app lists it (DOMensagemDestino.GetMensagensRecebidasByUtilizadorID).</summary>
    public class MensagemRecebida
    {
        /// <summary>The first message of the conversation (the message itself when it starts one).</summary>
        public long MensagemOrigemID { get; set; }
        public long MensagemDestinoID { get; set; }
        public DateTime DataEnvio { get; set; }
        public string NomeRemetente { get; set; }
        public long? refImagemUtilizador { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public DateTime? DataLeitura { get; set; }
        public bool FlagLida { get; set; }
    }
}

namespace SIGE.Business.Data.Projections
{
    /// <summary>A message the user sent (DOMensagemEnviada.GetMensagensEnviadasByUtilizadorID): its recipients' number and the first one's name and picture.</summary>
    public class MensagemEnviada
    {
        public long MensagemOrigemID { get; set; }
        public DateTime? DataEnvio { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public int NumeroDeDestinatarios { get; set; }
        public string NomeDestinatario { get; set; }
        public long? refImagemUtilizador { get; set; }
    }
}
