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

    /// <summary>A meal of the canteen's statistics (or a group of them): booked, served, to serve (within and past the fine's
    /// time) and whether any has dietary restrictions.</summary>
    public class RefeitorioEstatisticasViewModel
    {
        public long ID { get; set; }
        public string NomeRefeicao { get; set; }
        public string Grupo { get; set; }
        public bool TemRestricoes { get; set; }
        public int TotalMarcadas { get; set; }
        public int TotalServidas { get; set; }
        public int PorServirNormal { get; set; }
        public int PorServirMulta { get; set; }
    }

    /// <summary>What a sale's line of a meal books: the day, canteen and period (checked against the period's hours when
    /// ValidaPeriodo).</summary>
    public class ShoppingBasketRefInfoViewModel
    {
        public long periodoId { get; set; }
        public long refeitorioId { get; set; }
        public DateTime data { get; set; }
        public bool ValidaPeriodo { get; set; }
    }

    /// <summary>A line of a sale: a product (id), its quantity and prices; a meal's line books it (refInfo).</summary>
    public class ItemVendaIV
    {
        public long id { get; set; }
        public string name { get; set; }
        public decimal quantity { get; set; }
        public decimal pricePerUnit { get; set; }
        public decimal price { get; set; }
        public decimal price2 { get; set; }
        public decimal price2PerUnit { get; set; }
        public bool canChangePrice { get; set; }
        public bool stockControl { get; set; }
        public decimal stockUnits { get; set; }
        public ProdutoTipos tipo { get; set; }
        public ShoppingBasketRefInfoViewModel refInfo { get; set; }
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
