namespace SIGE.Business.Enums
{
    /// <summary>The applications of the suite; the selected one is kept per session (AppManager).</summary>
    public enum AppIDs
    {
        None = 0,
        Nenhuma = 0,
        /// <summary>The back office (/Apps/Gestor), under each name the code gives it: the Gestor sets AppGestor, the
        /// authorization filter SIGE, AppManager and Home compare with Gestor and SIGE, its left menu with SIGE5Desktop.</summary>
        Gestor = 1,
        AppGestor = Gestor,
        SIGE = Gestor,
        SIGE5Desktop = Gestor,
        KIDS = 3,
        /// <summary>The point of sale: HomeController compares the session's application with 4.</summary>
        POS = 4,
        Refeitorio = 5,
        MinhaEscola = 6,
        ChamadaAcompanhada = 7,
        AppChamadaAcompanhada = 8,
        /// <summary>Attendance, a licensed module of the Gestor.</summary>
        AppAssiduidade = 9,
        /// <summary>PaperCut's PINs, a licensed module of the Gestor.</summary>
        PaperCut = 10,
        /// <summary>The gatehouse (008).</summary>
        Porteiro = 2,
        /// <summary>An application other than the Gestor (the operator may not use the Gestor).</summary>
        Outro = 11,
        /// <summary>The self-service kiosk (/Apps/Quiosque).</summary>
        Quiosque = 12
    }

    /// <summary>The modules of the Gestor (the selected one is kept per session: GestorModuloManager).</summary>
    public enum GestorModuloIDs
    {
        GestaoDeUtilizadores = 1,
        ControloDeAcessos = 2,
        Refeicoes = 3,
        Produtos = 4,
        Financeiro = 5,
        OutrosModulos = 6
    }

    /// <summary>Kinds of third party (supplier or customer).</summary>
    public enum TerceiroTipos
    {
        Fornecedor = 1,
        TerceiroGenerico = 2
    }

    /// <summary>What an imported file holds.</summary>
    public enum TipoFicheiroImport
    {
        Produtos = 1,
        Cartoes = 2,
        Utilizadores = 3,
        Fornecedores = 4
    }

    public enum TiposDocumento
    {
        FaturaVenda = 2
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
        /// <summary>A workstation's application (the kiosk's standby): the key the app's IniciarSessao reads for Posto.</summary>
        Aplicacao = Posto,
        Carregamento = 3,
        CartaoApp = 4,
        CartaoExtra = 5,
        PostoDadosExtra = 6,
        Refeicao = 7
    }
}

namespace SIGE.Business.Enums
{
    /// <summary>The kind of a message (tblMensagemOrigem.refMensagemTipo): one a user wrote, or the school's announcement (shown until its Validade).</summary>
    public enum MensagemTipos
    {
        Mensagem = 1,
        Comunicado = 2
    }
}
