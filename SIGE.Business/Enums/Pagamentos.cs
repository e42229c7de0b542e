namespace SIGE.Business.Enums
{
    /// <summary>The ways to top up an account.</summary>
    public enum TiposCarregamentosMultibanco
    {
        Multibanco = 1,
        MBWay = 2,
        PayShop = 3,
        Unica = 4,
        ServicoMinimoGarantido = 5
    }

    /// <summary>Whether a commission is an amount or a percentage.</summary>
    public enum ValorTipos
    {
        Valor = 1,
        Euros = Valor,
        Percentagem = 2
    }

    /// <summary>The payment platform the top-ups go through (the setting APIPagamentoTipos).</summary>
    public enum APIPagamentoTipos
    {
        ValnotraWallet = 0,
        Gateway = 1
    }

    /// <summary>The document a gateway payment produces once paid.</summary>
    public enum GatewayTipoDocumento
    {
        Recibo = 1,
        PreInscricao = 2
    }

    /// <summary>Who asked for a gateway payment.</summary>
    public enum PedidoPagamentoOrigem
    {
        API = 1,
        PreInscricao = 2
    }

    /// <summary>How pre-sold products are printed and consumed (the setting ImprimePreVenda).</summary>
    public enum ImprimePreVendaTipos
    {
        QRCodeConsumoEntrega = 1,
        QRCodeConsumoDetalheEntrega = 2,
        BarCodeConsumoEntrega = 3,
        BarCodeConsumoDetalheEntrega = 4,
        Agrupado = 5,
        CadaPedidoImpresso = 6,
        CadaPedidoConsumido = 7,
        TodosOsPedidos = 8
    }
}
