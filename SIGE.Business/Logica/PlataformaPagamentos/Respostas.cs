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

    /// <summary>A top-up asked for (e.g. an MB WAY request).</summary>
    public class CarregamentoPagamentoResponse
    {
        public string Referencia { get; set; }
        public decimal Valor { get; set; }
    }
}
