namespace SIGE.Business.Enums
{
    /// <summary>The applications of the suite; the selected one is kept per session (AppManager).</summary>
    public enum AppIDs
    {
        None = 0,
        Nenhuma = 0,
        Gestor = 1,
        SIGE = 2,
        KIDS = 3,
        /// <summary>The point of sale: HomeController compares the session's application with 4.</summary>
        POS = 4,
        SIGE5Desktop = 5,
        MinhaEscola = 6,
        ChamadaAcompanhada = 7,
        AppChamadaAcompanhada = 8
    }

    /// <summary>What a message of the notification feed is about.</summary>
    public enum MensagemTipo
    {
        Normal = 0,
        CartoesPendetesEE,
        SIGAUtilizadoresErro,
        SemCodigoDeValidacao,
        LeitoresBioOffline,
        ProdutoImportado,
        UtilizadoresComRefeicoesEmDivida,
        CartoesComValidadeAExpirar,
        ProdutosComStockMinimoDefinidoIgualOuInferiorAoActual,
        VendasPortalPendentes
    }

    /// <summary>The alerts an operator can subscribe to.</summary>
    public enum OperadorAlertaTipos
    {
        UtilizadoresComRefeicoesEmDivida = 1,
        CartoesComValidadeAExpirar = 2,
        ProdutosComStockMinimoDefinidoIgualOuInferiorAoActual = 3
    }
}

namespace SIGE.Business.Enums
{
    /// <summary>What a QR code of the application is for.</summary>
    public enum QRCodeTipos
    {
        Login = 1,
        Posto = 2,
        Carregamento = 3,
        CartaoApp = 4,
        CartaoExtra = 5,
        PostoDadosExtra = 6,
        Refeicao = 7
    }
}
