namespace SIGE.Business.Logica.PlataformaPagamentos
{
    public class TaxaResponse
    {
        public bool Ok { get; set; }
        public string Message { get; set; }
        public decimal MontanteMinimo { get; set; }
        public decimal MontanteMaximo { get; set; }
        public decimal Taxa { get; set; }
    }

    /// <summary>A reference given for a payment.</summary>
    public class PedidoReferenciaResponse
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>A top-up asked for (e.g. an MB WAY request, or a wallet payment: the address of its checkout page).</summary>
    public class CarregamentoPagamentoResponse
    {
        public string Referencia { get; set; }
        public decimal Valor { get; set; }
        public string Url { get; set; }
    }

    /// <summary>A payment asked of the gateway: its reference (and entity, for Multibanco), amount, and the pending payment recorded
    /// for it (tblDocumentoAPI) with the gateway's transaction.</summary>
    public class CarregarResposta
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public decimal Valor { get; set; }
        public long DocumentoApiID { get; set; }
        public string TransactionID { get; set; }
    }

    /// <summary>What the wallet platform answers of a paid operation: its key (PLATAFORMA_KIND_ID: CARR or USER a top-up of the user
    /// ID, EPAG a document, PPAG a pre-inscription's pending payment), operation and amount.</summary>
    public class CallBackResponse
    {
        public string Chave { get; set; }
        public string OperationID { get; set; }
        public decimal Valor { get; set; }
    }
}
