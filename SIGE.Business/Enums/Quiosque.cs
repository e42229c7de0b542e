using System.ComponentModel;

namespace SIGE.Business.Enums
{
    /// <summary>
    /// The functions a kiosk's user menu offers (tiles). In the Business edition a tile's slot is its value less one, so
    /// the Business tiles (Creditar ... FecharAplicação) keep the values its layout needs; the kiosk's own follow.
    /// </summary>
    public enum QuiosqueFuncionalidadesTipos
    {
        Vazio = 0,
        Creditar = 1,
        Poupar = 2,
        Carrinho = 3,
        Consumir = 4,
        AcertoRegisto = 5,
        DatasEspeciais = 6,
        GestaoStock = 7,
        Menus = 8,
        MenusIntegrados = 9,
        Registos = 10,
        SolicitarApoio = 11,
        IniciarAti = 12,
        IniciarPreenchimento = 13,
        FecharPosto = 14,
        FecharPostoMenus = 15,
        FecharAplicação = 16,
        [Description("Carregar")] Carregamento = 17,
        [Description("Comprar produtos")] VendasComCartao = 18,
        [Description("Marcar refeições")] MarcacaoRefeicao = 19,
        [Description("Saldo")] ConsultarSaldoUtilizador = 20,
        [Description("Movimentos")] ConsultarMovimentos = 21,
        [Description("Acessos")] ConsultarAcessos = 22,
        [Description("Horário")] ConsultarHorarioUtilizador = 23,
        [Description("Mensagens")] ConsultarMensagens = 24,
        [Description("Pedir documentos")] PedirDocumentos = 25,
        [Description("Alterar PIN")] AlterarPin = 26,
        [Description("Associar cartão")] AssociarCartao = 27,
        [Description("Assiduidade")] RegistoAssiduidade = 28,
        [Description("Ementas")] ConsultarEmentas = 29,
        [Description("Documentos")] VerDocumentos = 30,
        [Description("Fecho de caixa")] FecharCaixa = 31,
        [Description("Senhas")] ServicosSenhas = 32
    }

    /// <summary>
    /// The options of a kiosk's operator menu. The Quiosque edition shows each at the slot of its value (below the
    /// menu's 19 slots); the slots left over take the handler and key of value 0, which has neither.
    /// </summary>
    public enum QuiosqueMenuOpcoesTipos
    {
        [Description("Início")] Standy = 0,
        [Description("Fecho de caixa")] FecharCaixa = 1,
        [Description("Abrir caixa")] AbrirCaixa = 2,
        [Description("Movimentos do posto")] OperadorMovimentos = 3,
        [Description("Testar impressora")] TestarImpressora = 4,
        [Description("Testar moedeiro")] TestarMoneyReader = 5,
        [Description("Desligar posto")] FecharPosto = 6,
        [Description("Fechar aplicação")] FecharApp = 7,
        [Description("Serviço de hardware")] IniciarAppQuiosque = 8,
        [Description("Mudar de operador")] MudarDeOperador = 9,
        [Description("Venda direta")] VendaDireta = 10,
        [Description("Assiduidade")] RegistoAssiduidade = 11,
        [Description("Take away")] TakeAway = 12,
        [Description("Comprar refeições")] ComprarRefeicoes = 13,
        [Description("Refeições")] Refeicoes = 14,
        [Description("Escolher conta")] EscolhaDaConta = 15,
        [Description("Menu de operador")] OperadorMenu = 16
    }
}
