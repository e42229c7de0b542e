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

    /// <summary>An escort of a pupil, as the escorted exits list them.</summary>
    public class Acompanhante
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? NumCartao { get; set; }
        public string NumDocumento { get; set; }
        public string Parentesco { get; set; }
        public bool Selecionado { get; set; }
        public int Index { get; set; }
        public long? refImagemUtilizador { get; set; }
    }

    /// <summary>An escorted pupil, as the escorted exits list them: whether a call of theirs is open.</summary>
    public class Acompanhado
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? NumCartao { get; set; }
        public long? NumProcesso { get; set; }
        public bool EmChamada { get; set; }
        public bool Selecionado { get; set; }
        public int Index { get; set; }
        public long? refImagemUtilizador { get; set; }
    }

    /// <summary>A call of an escorted pupil with the pupil's name.</summary>
    public class ChamadaAcompanhantes
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? refAcompanhado { get; set; }
        public long? refAcompanhante { get; set; }
        public long? refAcessoPonto { get; set; }
        public DateTime? DataChamada { get; set; }
        public DateTime? DataSaida { get; set; }
        public int Finalizado { get; set; }
        public long refSala { get; set; }
        public long? refUtilizadorAcesso { get; set; }
        public long? refImagemUtilizador { get; set; }
    }
}
