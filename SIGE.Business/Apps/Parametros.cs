/*
 * Reads the installation's settings from corConfigParam rows that belong to no posto, and converts
 * the stored text into each property's type. Every property in the group classes passes a key and
 * a default to the shared Get<T>, which does the one query, the fallback and the conversion.
 * Properties typed as data objects read an ID setting and then load that row with DB2.FindByKey,
 * so they query twice. Nothing is cached: the only state is the set of group instances, and a
 * caller that reads a setting inside a loop queries the database each time.
 */
using System;
using System.Globalization;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Apps
{
    /// <summary>
    /// The settings (App.Parametros.Group.Name), kept in corConfigParam as Chave = Name, Valor = the value as text,
    /// for all postos (refPosto null). Each read goes to the database; with no row, the default written here.
    /// Settings whose type is a data object or an enum of another part come with that part; an enum is kept as its name or number.
    /// </summary>
    public class Parametros
    {
        /// <summary>
        /// The groups hold no state of their own, so these instances only sort the properties by
        /// area. Callers reach a setting through the single instance kept in App.Parametros, for
        /// example App.Parametros.Refeitorio.NumerodePratos.
        /// </summary>
        public readonly ParametrosAcessos Acessos = new ParametrosAcessos();
        public readonly ParametrosBiometria Biometria = new ParametrosBiometria();
        public readonly ParametrosContabilidade Contabilidade = new ParametrosContabilidade();
        public readonly ParametrosGerais Gerais = new ParametrosGerais();
        public readonly ParametrosIntegracao Integracao = new ParametrosIntegracao();
        public readonly ParametrosMultibanco Multibanco = new ParametrosMultibanco();
        public readonly ParametrosPOS POS = new ParametrosPOS();
        public readonly ParametrosPorteiro Porteiro = new ParametrosPorteiro();
        public readonly ParametrosQuabeLor QuabeLor = new ParametrosQuabeLor();
        public readonly ParametrosQuiosque Quiosque = new ParametrosQuiosque();
        public readonly ParametrosRefeitorio Refeitorio = new ParametrosRefeitorio();
        public readonly ParametrosWeb Web = new ParametrosWeb();

        /// <summary>
        /// T is inferred from the type of the default, so the default's literal decides how the
        /// text is parsed. For example, 0L parses as Int64, 0 as Int32 and 0m as decimal. The
        /// result is the default when the setting is unset, the parsed value when it is set, and an
        /// exception when the stored text can't be converted.
        /// </summary>
        internal static T Get<T>(string chave, T defaultValue)
        {
            // The key is passed as a query parameter, not pasted into the SQL. Only rows with
            // refPosto null are read, so a row kept for one posto never affects these values. If
            // several global rows share a key, the first one the query returns wins.
            var row = App.DB2.Query<DOConfigParam>().Where("Chave = @chave and refPosto is null").Parameters(new { chave }).FirstOrDefault();
            // A missing row and a row whose Valor is null both give the default. An empty Valor is
            // not treated this way and goes on to the conversion below.
            if (row == null || row.Valor == null) return defaultValue;
            // Only "1" or "true" in any letter case give true, and the text is not trimmed here.
            // So "0", "yes" and " true" with a leading space all read as false rather than
            // failing.
            if (typeof(T) == typeof(bool)) return (T)(object)(row.Valor == "1" || row.Valor.Equals("true", StringComparison.OrdinalIgnoreCase));
            // The trimmed text may be the member's name in any case or its number. For example,
            // "diaria" and "1" are both accepted. A number is taken even when no member has that
            // value, while an unknown name throws ArgumentException.
            if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), row.Valor.Trim(), true);
            // Strings come back trimmed. Numbers are parsed with the invariant culture, so "2.5"
            // means two and a half on any server. Empty text for a numeric type throws
            // FormatException, and text beyond the target type's range throws OverflowException.
            return (T)Convert.ChangeType(row.Valor.Trim(), typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class ParametrosAcessos
    {
        public bool AcompanhantesComChamada { get { return Parametros.Get("AcompanhantesComChamada", false); } }
        public bool ChamaTodosAcompanhadosAutomaticamente { get { return Parametros.Get("ChamaTodosAcompanhadosAutomaticamente", false); } }
        public bool ChamadaAcompanhaRegistaSaida { get { return Parametros.Get("ChamadaAcompanhaRegistaSaida", false); } }
        public bool RegistaAssiduidade { get { return Parametros.Get("RegistaAssiduidade", false); } }
        public bool SoControlaSaidas { get { return Parametros.Get("SoControlaSaidas", false); } }
        /// <summary>
        /// With no row the result is 0.
        /// </summary>
        public int TempoDuplaPassagem { get { return Parametros.Get("TempoDuplaPassagem", 0); } }
    }

    public class ParametrosBiometria
    {
        public bool BioUsaFPI { get { return Parametros.Get("BioUsaFPI", false); } }
        public bool BiometriaLeitor125 { get { return Parametros.Get("BiometriaLeitor125", false); } }
        public bool BiometriaOcultarNome { get { return Parametros.Get("BiometriaOcultarNome", false); } }
        public bool BiometriaUsaProcesso { get { return Parametros.Get("BiometriaUsaProcesso", false); } }
        public bool BiometriaUsaVariosCartoes { get { return Parametros.Get("BiometriaUsaVariosCartoes", false); } }
    }

    public class ParametrosContabilidade
    {
        /// <summary>
        /// With no row the result is 1, so one copy of the cash closing is asked for unless the
        /// setting changes it.
        /// </summary>
        public int CopiasFechoCaixa { get { return Parametros.Get("CopiasFechoCaixa", 1); } }
        /// <summary>The till's account (the setting holds its ID); null when not set.</summary>
        public DOPlano PlanoCaixa { get { return App.DB2.FindByKey<DOPlano>(Parametros.Get("PlanoCaixa", 0L)); } }
        public bool UsaAnulacaoEmContaUtilizador { get { return Parametros.Get("UsaAnulacaoEmContaUtilizador", false); } }
        public bool VendaTransferenciaDeContaPortal { get { return Parametros.Get("VendaTransferenciaDeContaPortal", false); } }
    }

    public class ParametrosGerais
    {
        public bool AMAAutenticacaoAtivo { get { return Parametros.Get("AMAAutenticacaoAtivo", false); } }
        public string AMAAutenticacaoClientID { get { return Parametros.Get("AMAAutenticacaoClientID", ""); } }
        public string AMAAutenticacaoURL { get { return Parametros.Get("AMAAutenticacaoURL", ""); } }
        public bool EscondeAnoLectivo { get { return Parametros.Get("EscondeAnoLectivo", false); } }
        /// <summary>
        /// These are returned as text, "8" and "20" when unset, and are not parsed here. Any caller
        /// that needs hours converts them itself.
        /// </summary>
        public string HorarioInicio { get { return Parametros.Get("HorarioInicio", "8"); } }
        public string HorarioFim { get { return Parametros.Get("HorarioFim", "20"); } }
        public bool LDAPUsa { get { return Parametros.Get("LDAPUsa", false); } }
        public bool ModoEmpresa { get { return Parametros.Get("ModoEmpresa", false); } }
        /// <summary>
        /// With no row the result is 4.
        /// </summary>
        public int NumeroDeAlgarismosDoPin { get { return Parametros.Get("NumeroDeAlgarismosDoPin", 4); } }
        /// <summary>
        /// The literal 0 makes T int, so the stored text is parsed as Int32 and then widened to
        /// long on return.
        /// </summary>
        public long ProdutoSegundaViaCartao { get { return Parametros.Get("ProdutoSegundaViaCartao", 0); } }
        public bool QRCodeValnotraSIGE { get { return Parametros.Get("QRCodeValnotraSIGE", false); } }
        public bool SigeBox { get { return Parametros.Get("SigeBox", false); } }
        /// <summary>
        /// With no row this is TipoRefeicoes.Diaria. The row may hold the member's name or its
        /// number, as Get reads either.
        /// </summary>
        public SIGEBusiness.Enums.TipoRefeicoes TipoDeRefeicoes { get { return Parametros.Get("TipoDeRefeicoes", SIGEBusiness.Enums.TipoRefeicoes.Diaria); } }
        public string UrlSistemaSSO { get { return Parametros.Get("UrlSistemaSSO", ""); } }
        public bool UsaAAAF { get { return Parametros.Get("UsaAAAF", false); } }
        public bool UsaAutenticacaoLDAP { get { return Parametros.Get("UsaAutenticacaoLDAP", false); } }
        public bool UsaRegistoMatriculas { get { return Parametros.Get("UsaRegistoMatriculas", false); } }
    }

    public class ParametrosIntegracao
    {
        /// <summary>The key Inovar sends in the apikey header (Integracao/Activate saves it).</summary>
        public string ApiKeyInovar { get { return Parametros.Get("ApiKeyInovar", ""); } }
        /// <summary>The keys the other partners of the integration API send in the apikey header; empty refuses every call.</summary>
        public string ApiKeyGalmelio { get { return Parametros.Get("ApiKeyGalmelio", ""); } }
        public string ApiKeyOperadorVending { get { return Parametros.Get("ApiKeyOperadorVending", ""); } }
        public string ApiKeyPedidoCartao { get { return Parametros.Get("ApiKeyPedidoCartao", ""); } }
        public string ApiKeyDGESTE { get { return Parametros.Get("ApiKeyDGESTE", ""); } }
        /// <summary>The key the SSO system sends to SSO/Login and SSO/LogOut; empty refuses every call.</summary>
        public string ApiKeySSO { get { return Parametros.Get("ApiKeySSO", ""); } }
        public bool AutenticacaoShibboleth { get { return Parametros.Get("AutenticacaoShibboleth", false); } }
        public bool CarregamentoSocial { get { return Parametros.Get("CarregamentoSocial", false); } }
        public string GefAPIUrl { get { return Parametros.Get("GefAPIUrl", ""); } }
        public bool IntegracaoInovarAtiva { get { return Parametros.Get("IntegracaoInovarAtiva", false); } }
        public bool IntegracaoSIGAActiva { get { return Parametros.Get("IntegracaoSIGAActiva", false); } }
        public string MagicApiSecretKey { get { return Parametros.Get("MagicApiSecretKey", ""); } }
        public string UrlApiInovar { get { return Parametros.Get("UrlApiInovar", ""); } }
        public string UrlSIGA { get { return Parametros.Get("UrlSIGA", ""); } }
        public bool VendeProdutosPelaContaSIGA { get { return Parametros.Get("VendeProdutosPelaContaSIGA", false); } }
    }

    public class ParametrosMultibanco
    {
        /// <summary>
        /// With no row this is ValnotraWallet. A stored value is read as the member's name or
        /// number.
        /// </summary>
        public SIGE.Business.Enums.APIPagamentoTipos APIPagamentoTipos { get { return Parametros.Get("APIPagamentoTipos", SIGE.Business.Enums.APIPagamentoTipos.ValnotraWallet); } }
        /// <summary>The document series and the ledger account of a credit authorisation.</summary>
        public long SerieAutorizacaoDeCredito { get { return Parametros.Get("SerieAutorizacaoDeCredito", 0L); } }
        /// <summary>
        /// The 0L default makes the text parse as Int64, so IDs above the int range are read
        /// correctly.
        /// </summary>
        public long PlanoAutorizacaoDeCredito { get { return Parametros.Get("PlanoAutorizacaoDeCredito", 0L); } }
        public string EasypayCode { get { return Parametros.Get("EasypayCode", ""); } }
        public int MBWayTimeoutTransacao { get { return Parametros.Get("MBWayTimeoutTransacao", 0); } }
        /// <summary>
        /// Amounts are decimals parsed with the invariant culture, so they are written with a dot,
        /// as in "5.00". Both are 0 when no row exists.
        /// </summary>
        public decimal MontanteMinimo { get { return Parametros.Get("MontanteMinimo", 0m); } }
        public decimal MontanteMaximo { get { return Parametros.Get("MontanteMaximo", 0m); } }
        public bool MultibancoVisivel { get { return Parametros.Get("MultibancoVisivel", false); } }
        public string SIBSEntidade { get { return Parametros.Get("SIBSEntidade", ""); } }
        public string SIBSGatewayEntityId { get { return Parametros.Get("SIBSGatewayEntityId", ""); } }
        public string WalletApiKey { get { return Parametros.Get("WalletApiKey", ""); } }
        public string TermosCondicoesWallet { get { return Parametros.Get("TermosCondicoesWallet", ""); } }
        public string TermosCondicoesWalletPdf { get { return Parametros.Get("TermosCondicoesWalletPdf", ""); } }
        public string WalletBaseUrl { get { return Parametros.Get("WalletBaseUrl", ""); } }
        /// <summary>The till accounts the gateway's payments (CaixaMB) and top-ups (CaixaCarregamentoMB) go into, and the top-ups' series.</summary>
        public DOPlano CaixaMB { get { return App.DB2.FindByKey<DOPlano>(Parametros.Get("CaixaMB", 0L)); } }
        /// <summary>
        /// When no row exists, the ID 0 is passed to FindByKey. The result is then whatever
        /// FindByKey gives for that key.
        /// </summary>
        public DOPlano CaixaCarregamentoMB { get { return App.DB2.FindByKey<DOPlano>(Parametros.Get("CaixaCarregamentoMB", 0L)); } }
        public long SerieCarregamentoMB { get { return Parametros.Get("SerieCarregamentoMB", 0L); } }
    }

    public class ParametrosPOS
    {
        public bool BoxAtiva { get { return Parametros.Get("BoxAtiva", false); } }
        public string MensagemDisplaysDefault { get { return Parametros.Get("MensagemDisplaysDefault", ""); } }
        /// <summary>The page of the point of sale (and kiosk) that opens first; null when none is set.</summary>
        public DOPOSPagina PaginaInicial { get { return App.DB2.FindByKey<DOPOSPagina>(Parametros.Get("PaginaInicial", 0L)); } }
        /// <summary>After an operation the kiosk asks whether to do more (else it ends the user's session).</summary>
        public bool POSMultioperacoes { get { return Parametros.Get("POSMultioperacoes", false); } }
    }

    public class ParametrosPorteiro
    {
        public bool ImprimeAcesso { get { return Parametros.Get("ImprimeAcesso", false); } }
        /// <summary>The access point of the gatehouse's manual accesses (the setting holds its ID); null when not set.</summary>
        public DOAcessoPonto PorteiroLocalManual { get { return App.DB2.FindByKey<DOAcessoPonto>(Parametros.Get("PorteiroLocalManual", 0L)); } }
        public bool RegistaMatricula { get { return Parametros.Get("RegistaMatricula", false); } }
    }

    public class ParametrosQuabeLor
    {
        /// <summary>
        /// The default is the member whose value is zero, cast explicitly because the enum may name
        /// no member for it.
        /// </summary>
        public SIGE.Business.Enums.ImprimePreVendaTipos ImprimePreVenda { get { return Parametros.Get("ImprimePreVenda", (SIGE.Business.Enums.ImprimePreVendaTipos)0); } }
        public bool PerguntaImpressao { get { return Parametros.Get("PerguntaImpressao", false); } }
        /// <summary>The point of sale may print a document again.</summary>
        public bool POSCanPrint { get { return Parametros.Get("POSCanPrint", false); } }
        /// <summary>The point of sale prints tickets (e.g. the cash balance).</summary>
        public bool POSPrintTicket { get { return Parametros.Get("POSPrintTicket", false); } }
        public string PrinterDefaultName { get { return Parametros.Get("PrinterDefaultName", ""); } }
        public bool SenhaImprime { get { return Parametros.Get("SenhaImprime", false); } }
        public bool SenhaMostraValidadeProduto { get { return Parametros.Get("SenhaMostraValidadeProduto", false); } }
        public int SenhaValidadeDias { get { return Parametros.Get("SenhaValidadeDias", 0); } }
        public bool UtilizaDriverPOS { get { return Parametros.Get("UtilizaDriverPOS", false); } }
    }

    public class ParametrosQuiosque
    {
        public bool QuiosqueAcessos { get { return Parametros.Get("QuiosqueAcessos", false); } }
        public bool QuiosqueAlterarPIN { get { return Parametros.Get("QuiosqueAlterarPIN", false); } }
        public bool QuiosqueAssociarCartao { get { return Parametros.Get("QuiosqueAssociarCartao", false); } }
        public bool QuiosqueComprarProdutos { get { return Parametros.Get("QuiosqueComprarProdutos", false); } }
        public bool QuiosqueEntradaManual { get { return Parametros.Get("QuiosqueEntradaManual", false); } }
        public bool QuiosqueHorario { get { return Parametros.Get("QuiosqueHorario", false); } }
        public bool QuiosqueMensagens { get { return Parametros.Get("QuiosqueMensagens", false); } }
        public bool QuiosquePedirDocumentos { get { return Parametros.Get("QuiosquePedirDocumentos", false); } }
        public bool QuiosqueRefeicoes { get { return Parametros.Get("QuiosqueRefeicoes", false); } }
    }

    public class ParametrosRefeitorio
    {
        /// <summary>Until when (hour) take-away and menu bookings are taken; whether menus are offered at the weekend.</summary>
        public TimeSpan HoraFimMarcacaoTakeAway { get { return TimeSpan.Parse(Parametros.Get("HoraFimMarcacaoTakeAway", "10:00"), CultureInfo.InvariantCulture); } }
        /// <summary>
        /// Both values are read as text and then passed to TimeSpan.Parse, so a stored "10:30"
        /// gives 10h30. A bare number such as "9" is read by TimeSpan.Parse as days, not hours, and
        /// text it cannot read throws FormatException.
        /// </summary>
        public TimeSpan HoraFimMarcacaoMenuMeals { get { return TimeSpan.Parse(Parametros.Get("HoraFimMarcacaoMenuMeals", "10:00"), CultureInfo.InvariantCulture); } }
        public bool MenusDisponiveisAoFimDeSemana { get { return Parametros.Get("MenusDisponiveisAoFimDeSemana", false); } }
        public QuabeLor.Core.Enums.RefeicaoVendaDinheiro RefeicaoVendaDinheiro { get { return Parametros.Get("RefeicaoVendaDinheiro", QuabeLor.Core.Enums.RefeicaoVendaDinheiro.No); } }
        public bool MostraQRCodeRefeitorio { get { return Parametros.Get("MostraQRCodeRefeitorio", false); } }
        public int NumeroDeBebidas { get { return Parametros.Get("NumeroDeBebidas", 0); } }
        public int NumerodePratos { get { return Parametros.Get("NumerodePratos", 0); } }
        public int NumerodeSaladas { get { return Parametros.Get("NumerodeSaladas", 0); } }
        public int NumerodeSobremesas { get { return Parametros.Get("NumerodeSobremesas", 0); } }
        /// <summary>How the canteen's readers check meals.</summary>
        public RefeitorioModos RefeitorioModo { get { return Parametros.Get("RefeitorioModo", RefeitorioModos.Refeitorio); } }
        public int NumerodeSopas { get { return Parametros.Get("NumerodeSopas", 0); } }
        public bool RefeitorioMostraProdutoConsumido { get { return Parametros.Get("RefeitorioMostraProdutoConsumido", false); } }
        public string RefeitorioTextoRolante { get { return Parametros.Get("RefeitorioTextoRolante", ""); } }
        /// <summary>
        /// The default is the enum's zero value, whichever member that is.
        /// </summary>
        public QuabeLor.Core.Enums.SentidoTranslacao SentidoTranslacaoLinha { get { return Parametros.Get("SentidoTranslacaoLinha", default(QuabeLor.Core.Enums.SentidoTranslacao)); } }
    }

    public class ParametrosWeb
    {
        /// <summary>
        /// Every flag in this group reads false when its row is missing.
        /// </summary>
        public bool DocumentosMultiportal { get { return Parametros.Get("DocumentosMultiportal", false); } }
        public string ReCaptchaPublicKey { get { return Parametros.Get("ReCaptchaPublicKey", ""); } }
        /// <summary>
        /// The keys come back trimmed, and each is an empty string when no row exists.
        /// </summary>
        public string ReCaptchaSecretKey { get { return Parametros.Get("ReCaptchaSecretKey", ""); } }
        public bool WebPermiteMudarPrato { get { return Parametros.Get("WebPermiteMudarPrato", false); } }
        public bool WebMenuAcessos { get { return Parametros.Get("WebMenuAcessos", false); } }
        public bool WebMenuCandidaturas { get { return Parametros.Get("WebMenuCandidaturas", false); } }
        public bool WebMenuCarregamento { get { return Parametros.Get("WebMenuCarregamento", false); } }
        public bool WebMenuDependentes { get { return Parametros.Get("WebMenuDependentes", false); } }
        public bool WebMenuDocumentos { get { return Parametros.Get("WebMenuDocumentos", false); } }
        public bool WebMenuEmentas { get { return Parametros.Get("WebMenuEmentas", false); } }
        public bool WebMenuHorarios { get { return Parametros.Get("WebMenuHorarios", false); } }
        public bool WebMenuLoja { get { return Parametros.Get("WebMenuLoja", false); } }
        public bool WebMenuMensagens { get { return Parametros.Get("WebMenuMensagens", false); } }
        public bool WebMenuMovimentos { get { return Parametros.Get("WebMenuMovimentos", false); } }
        public bool WebMenuNotas { get { return Parametros.Get("WebMenuNotas", false); } }
        public bool WebMenuRefeicoes { get { return Parametros.Get("WebMenuRefeicoes", false); } }
        public bool WebMenuTakeAway { get { return Parametros.Get("WebMenuTakeAway", false); } }
    }
}
