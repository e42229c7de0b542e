using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data2.Projections
{
    /// <summary>A received message with its sender, as DOMensagemDestino.GetMensagensRecebidasByUtilizadorID reads it.</summary>
    [Table("tblMensagemDestino")]
    public class MensagemDestinoDetails
    {
        [Key]
        public long MensagemDestinoID { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public DateTime? DataEnvio { get; set; }
        public MensagemTipo? Tipo { get; set; }
        public string NomeRemetente { get; set; }
        public long? refImagemUtilizador { get; set; }
        public bool? FlagLida { get; set; }
        public long? MensagemOrigemID { get; set; }
    }

    /// <summary>A message of the point of sale's feed (a pending sale of the users' portal).</summary>
    public class POSMensagem
    {
        public long ID { get; set; }
        public string NomeRemetente { get; set; }
        public string Assunto { get; set; }
        public string Mensagem { get; set; }
        public DateTime? Data { get; set; }
    }

    /// <summary>How a document is paid: the payment mode (tblModoPagamento) and the cash amount.</summary>
    public class ModosPagamentoDetailsViewModel
    {
        public long TipoPagamentoId { get; set; }
        public decimal DinheiroValor { get; set; }
    }
}
