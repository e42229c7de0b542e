/*
 * Names the kiosk's screens and turns each name into its route path by putting a slash before the
 * member's name, so renaming a member changes the path the client sees.
 */
namespace SIGE.Pages.Enums
{
    /// <summary>The kiosk's screens the code links to (its single-page application's routes).</summary>
    public enum QuiosqueRoutePaths
    {
        /// <summary>
        /// Empty maps to the path "/Empty", not to an empty path.
        /// </summary>
        Empty,
        StandBy,
        StandbyMenu,
        UserMenu,
        EscolhaConta,
        OperadorMenu,
        OperadorMovimentos,
        AlterarPin,
        ConsultarSaldo,
        Mensagens,
        Horarios,
        Acessos,
        Movimentos,
        ManualDocumentos,
        PedirDocumentos,
        AssociarCartao,
        Assiduidade,
        RegistoAssiduidade,
        Comprar,
        VendasComCartao,
        SemPaginas,
        SocialRecharge,
        Lanchonete,
        MarcarRefeicoes,
        RefeicoesSIGA,
        ConsultaMediaRefeicoes,
        MenuMeals,
        Ementas,
        TakeAway,
        FecharCaixa,
        VendaDireta
    }

    public static class SPARoutePathsGetter
    {
        /// <summary>The route's path (after the page's '#'), e.g. /UserMenu.</summary>
        public static string GetPath(QuiosqueRoutePaths path)
        {
            // The enum's ToString gives the member's name. An undefined value cast in gives its
            // number, so 99 gives "/99".
            return "/" + path;
        }
    }
}
