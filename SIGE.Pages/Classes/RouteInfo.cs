/*
 * Describes the kiosk's client-side routes and builds the list of them that one operator may use.
 * A route is either full width, paging (page and pager on the left, basket on the right), or a
 * plain left and right pair. Path is already a script string literal, so it can be written into
 * script as it is. GetQuiosqueRoutes lists every screen, with several paths sharing one template,
 * then drops each route whose SecurityKey the operator cannot execute. Routes without a key always
 * stay.
 */
using System.Collections.Generic;
using System.Linq;
using SIGE.Business.Data;
using SIGE.Pages.Enums;

namespace SIGE.Pages.Classes
{
    /// <summary>
    /// A route of a single-page application: its path and the templates (file and script id) shown, either one over the
    /// whole width, or a left side (in paging mode: a page and its pager) and a right side; then the function body run once
    /// they are shown.
    /// </summary>
    public class RouteInfo
    {
        /// <summary>The route's path as the script's string (QuiosqueController.GetRoutes writes it as it is).</summary>
        public string Path { get; set; }
        /// <summary>
        /// Full sets this together with the FullWidth pair, leaving all other template pairs null.
        /// </summary>
        public bool IsFullWidthMode { get; set; }
        public string FullWidthTemplateFilename { get; set; }
        public string FullWidthTemplateIdToUse { get; set; }
        /// <summary>
        /// The right side is filled both by the paging routes and by the MarcarRefeicoes route.
        /// Full never fills it.
        /// </summary>
        public string RightSideTemplateFilename { get; set; }
        public string RightSideTemplateIdToUse { get; set; }
        /// <summary>
        /// Sale sets this together with the Page, Pager and RightSide pairs, and leaves
        /// IsFullWidthMode false.
        /// </summary>
        public bool IsPagingMode { get; set; }
        public string PageTemplateFilename { get; set; }
        public string PageTemplateIdToUse { get; set; }
        public string PagerTemplateFilename { get; set; }
        public string PagerTemplateIdToUse { get; set; }
        /// <summary>
        /// The only route built here with a left side is MarcarRefeicoes, which sets neither mode
        /// flag.
        /// </summary>
        public string LeftSideTemplateFilename { get; set; }
        public string LeftSideTemplateIdToUse { get; set; }
        public string AfterShowingViewsCallback { get; set; }
        /// <summary>The operator's key the screen needs (none: every operator's kiosk has it).</summary>
        public string SecurityKey { get; set; }

        /// <summary>
        /// A null key leaves the route open to every operator, and Path goes through Js before it
        /// is stored.
        /// </summary>
        private static RouteInfo Full(string path, string file, string id, string key = null)
        {
            return new RouteInfo { Path = Js(path), IsFullWidthMode = true, FullWidthTemplateFilename = file, FullWidthTemplateIdToUse = id, SecurityKey = key };
        }

        /// <summary>
        /// JsonConvert.ToString adds the quotes and escapes the text, so /Login becomes "/Login"
        /// with its quotes, ready to drop into script as a literal.
        /// </summary>
        private static string Js(string path)
        {
            return Newtonsoft.Json.JsonConvert.ToString(path);
        }

        /// <summary>
        /// The path is the enum member's name after a slash, as SPARoutePathsGetter builds it.
        /// </summary>
        private static string PathOf(QuiosqueRoutePaths path)
        {
            return SPARoutePathsGetter.GetPath(path);
        }

        /// <summary>
        /// The kiosk's screens (templates of QuiosqueController.RenderQuiosqueTemplatesFiles), less the operator's options
        /// whose key the operator lacks (GetNotPermitedOptions's keys). The top-up is the tile Carregamento's Comprar and the
        /// top bar's SocialRecharge; AssociarCartao's cancel (Lanchonete) goes back to the user's menu.
        /// </summary>
        public static List<RouteInfo> GetQuiosqueRoutes(long operadorID)
        {
            // The three idle routes Empty, StandBy and StandbyMenu all share this one template
            // file.
            var standby = "_quiosqueStandBy";
            // List order is kept through the filter. Several paths reuse one template pair:
            // UserMenu and Lanchonete, Comprar and SocialRecharge, Assiduidade and
            // RegistoAssiduidade, MenuMeals and Ementas. Screens with no enum member use literal
            // paths such as /Login or /SaldoCaixa.
            var routes = new List<RouteInfo>
            {
                Full(PathOf(QuiosqueRoutePaths.Empty), standby, "quiosque-standby-template"),
                Full(PathOf(QuiosqueRoutePaths.StandBy), standby, "quiosque-standby-template"),
                Full(PathOf(QuiosqueRoutePaths.StandbyMenu), standby, "quiosque-standby-template"),
                Full("/Publicidade", "_quiosqueStandbyPublicidade", "quiosque-standby-publicidade-template"),
                Full("/Login", "_quiosqueLogin", "quiosque-login-template"),
                Full("/EntradaManual", "_quiosqueEntradaManual", "quiosque-entrada-manual-template"),
                Full(PathOf(QuiosqueRoutePaths.EscolhaConta), "_quiosqueEscolhaConta", "quiosque-escolhaconta-template"),
                Full(PathOf(QuiosqueRoutePaths.UserMenu), "_quiosqueUserMenu", "quiosque-user-menu-template"),
                Full(PathOf(QuiosqueRoutePaths.Lanchonete), "_quiosqueUserMenu", "quiosque-user-menu-template"),
                Full(PathOf(QuiosqueRoutePaths.AlterarPin), "_quiosqueAlterarPin", "quiosque-alterar-pin-template"),
                Full(PathOf(QuiosqueRoutePaths.ConsultarSaldo), "_quiosqueSaldo", "quiosque-saldo-template"),
                Full(PathOf(QuiosqueRoutePaths.Mensagens), "_quiosqueMensagens", "quiosque-mensagens-template"),
                Full(PathOf(QuiosqueRoutePaths.Horarios), "_quiosqueHorario", "quiosque-horario-template"),
                Full(PathOf(QuiosqueRoutePaths.Acessos), "_quiosqueAcessos", "quiosque-acessos-template"),
                Full(PathOf(QuiosqueRoutePaths.Movimentos), "_quiosqueMovimentos", "quiosque-movimentos-template"),
                Full("/PreviewDoc", "_quiosquePreVisualizarDocumento", "quiosque-pre-visualizar-documento-template"),
                Full(PathOf(QuiosqueRoutePaths.PedirDocumentos), "_quiosquePedirDocumentos", "quiosque-pedir-documentos-template"),
                Full(PathOf(QuiosqueRoutePaths.AssociarCartao), "_quiosqueAssociarCartao", "quiosque-associar-cartao-template"),
                Full(PathOf(QuiosqueRoutePaths.Assiduidade), "_quiosqueRegistoAssiduidade", "quiosque-registo-assiduidade-template"),
                Full(PathOf(QuiosqueRoutePaths.RegistoAssiduidade), "_quiosqueRegistoAssiduidade", "quiosque-registo-assiduidade-template"),
                Full(PathOf(QuiosqueRoutePaths.Comprar), "_quiosquePay", "quiosque-pay-template"),
                Full(PathOf(QuiosqueRoutePaths.SocialRecharge), "_quiosquePay", "quiosque-pay-template"),
                Sale(PathOf(QuiosqueRoutePaths.VendasComCartao)),
                Sale(PathOf(QuiosqueRoutePaths.VendaDireta)),
                Full(PathOf(QuiosqueRoutePaths.SemPaginas), "_quiosqueSemPaginas", "quiosque-sem-paginas-template"),
                Full("/DadosVendaDireta", "_quiosqueDadosVendaDireta", "quiosque-dados-venda-direta-template"),
                Full("/PagamentoVendaDireta", "_quiosquePagamentoVendaDireta", "quiosque-pagamento-venda-direta-template"),
                new RouteInfo
                {
                    Path = Js(PathOf(QuiosqueRoutePaths.MarcarRefeicoes)),
                    LeftSideTemplateFilename = "_quiosqueMarcarRefeicoes", LeftSideTemplateIdToUse = "quiosque-marcar-refeicoes-template",
                    RightSideTemplateFilename = "_quiosqueMarcarRefeicoesRightSide", RightSideTemplateIdToUse = "quiosque-marcar-refeicoes-right-side-template"
                },
                Full("/DesmarcarRefeicoes", "_quiosqueDesmarcarRefeicoes", "quiosque-desmarcar-refeicoes-template"),
                Full(PathOf(QuiosqueRoutePaths.RefeicoesSIGA), "_quiosqueRefeicoesSIGA", "quiosque-refeicoes-siga-template"),
                Full(PathOf(QuiosqueRoutePaths.MenuMeals), "_quiosqueMenuMeals", "quiosque-menumeals-template"),
                Full(PathOf(QuiosqueRoutePaths.Ementas), "_quiosqueMenuMeals", "quiosque-menumeals-template"),
                Full(PathOf(QuiosqueRoutePaths.TakeAway), "_quiosqueTakeAway", "quiosque-takeaway-template"),
                Full(PathOf(QuiosqueRoutePaths.OperadorMenu), "_quiosqueOperadorMenu", "quiosque-operador-menu-template"),
                Full(PathOf(QuiosqueRoutePaths.OperadorMovimentos), "_quiosqueOperadorMovimentos", "quiosque-movimentos-operador-template"),
                Full("/SaldoCaixa", "_quiosqueConsultarSaldo", "quiosque-consultar-saldo-template"),
                Full(PathOf(QuiosqueRoutePaths.FecharCaixa), "_quiosqueFecharCaixa", "quiosque-fechar-caixa-template", "FecharCaixa"),
                Full("/TesteMoneyReaders", "_quiosqueTesteMoneyReaders", "quiosque-teste-moneyreader-template", "TestarMoneyReader")
            };
            // The operator is looked up once. If none is found, only the routes without a key are
            // kept.
            var operador = DOOperador.GetOperadorById(operadorID);
            // A route with a key, such as FecharCaixa or TestarMoneyReader, survives only when
            // CanExecute grants that key.
            return routes.Where(r => r.SecurityKey == null || (operador != null && operador.CanExecute(r.SecurityKey))).ToList();
        }

        /// <summary>Products of the pages (the pager) on the left, the basket on the right.</summary>
        private static RouteInfo Sale(string path)
        {
            // Both sale paths, VendasComCartao and VendaDireta, share the same product page, pager
            // and basket templates, and differ only by Path.
            return new RouteInfo
            {
                Path = Js(path), IsPagingMode = true,
                PageTemplateFilename = "_quiosqueComprar", PageTemplateIdToUse = "quiosque-comprar-template",
                PagerTemplateFilename = "_quiosquePager", PagerTemplateIdToUse = "quiosque-pager-template",
                RightSideTemplateFilename = "_quiosqueComprarRightSide", RightSideTemplateIdToUse = "pos-venda-right-side-template"
            };
        }
    }
}
