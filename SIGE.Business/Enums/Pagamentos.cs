namespace SIGE.Business.Enums
{
    /// <summary>The ways to top up an account.</summary>
    public enum TiposCarregamentosMultibanco
    {
        Multibanco = 1,
        MBWay = 2,
        PayShop = 3,
        Unica = 4,
        ServicoMinimoGarantido = 5,
        /// <summary>The users' portal's ways: a Multibanco reference made now (Dinamico), a wallet payment, a credit authorisation,
        /// and those of the SIBS gateways (DPG: SIBS MB WAY and SIBS_Multibanco; the payment gateway: Gateway_*; SPG).</summary>
        Dinamico = 6,
        MBDinamico = Dinamico,
        MeoWallet = 7,
        AutorizacaoDeCredito = 8,
        AutorizacaoConsumo = AutorizacaoDeCredito,
        MBAnual = Multibanco,
        SIBS = 9,
        /// <summary>The payment gateway's reference (the _REFERENCE pages post 10).</summary>
        Gateway_Multibanco = 10,
        SIBS_Multibanco = 11,
        Gateway_MBWay = 12,
        SPG = 13,
        MB_WAY = MBWay,
        MB = SIBS_Multibanco,
        MBWAY = SIBS,
        CarregamentoMBDinamico = Dinamico,
        CarregamentoMBWay = MBWay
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
        /// <summary>The wallet platform (its customers' own references, PayShop, MB WAY).</summary>
        MeoWallet = ValnotraWallet,
        Gateway = 1,
        /// <summary>The payment gateway's Multibanco references and MB WAY requests.</summary>
        PTPaymentGateway = Gateway,
        PTPaymentGateway_Multibanco = 2,
        /// <summary>SIBS's direct payment gateway (DPG): MB WAY, Multibanco, or both.</summary>
        DinamicGateway = 3,
        DPGMultibancoGateway = 4,
        DPGMBWayGateway = 5,
        /// <summary>SIBS's payment gateway (SPG).</summary>
        SIBSPaymentGateway = 6
    }

    /// <summary>The document a gateway payment produces once paid.</summary>
    public enum GatewayTipoDocumento
    {
        Recibo = 1,
        PreInscricao = 2,
    }

    /// <summary>Who asked for a gateway payment.</summary>
    public enum PedidoPagamentoOrigem
    {
        API = 1,
        PreInscricao = 2,
        /// <summary>The users' portal.</summary>
        Portal = 3,
        /// <summary>Another SIGE server (v3) through the gateway API of the users' portal.</summary>
        SIGEV3 = 4
    }

    /// <summary>The provider of a gateway payment (tblDocumentoAPI.Provider).</summary>
    public enum TipoPaymentProvider
    {
        Gateway_MB = 1,
        Gateway_MBWay = 2,
        SPG_MBWay = 3,
        SPG_MB = 4,
        DPG_MBWay = 5,
        DPG_MB = 10
    }

    /// <summary>What a gateway payment pays (tblDocumentoAPI.Tipo) besides the documents of GatewayTipoDocumento.</summary>
    public enum TipoPreInscricoesAPI
    {
        PreInscricoesInovar = (int)GatewayTipoDocumento.PreInscricao
    }

    /// <summary>The document series a workstation's application uses for a kind of document (tblTipoDocumentoSeriePostoAplicacao).</summary>
    public enum TiposConfiguracaoSerie
    {
        Caixa_Multibanco = 1,
        CaixaRAvulso = 2
    }

    /// <summary>Which of SIBS's webhooks a notification came from (its key).</summary>
    public enum SPGType
    {
        Pagamento = 0,
        Carregamento = 1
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
