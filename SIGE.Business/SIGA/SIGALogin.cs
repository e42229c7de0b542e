/*
 * Builds links into SIGA for one user. Link checks that the integration is active and has a URL,
 * then finds the user's SIGA record and joins the base URL, a page name and the user's escaped
 * SIGA id. The public methods only choose the page, and GetLinkRefeicoes turns a null user or any
 * failure into an empty string.
 */
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.SIGA
{
    /// <summary>The links into SIGA (the setting UrlSIGA) for a user known there (tblSIGAUtilizador): top-up, meals, menu.</summary>
    public static class SIGALogin
    {
        static Result<string> Link(long utilizadorID, string pagina)
        {
            var url = App.Parametros.Integracao.UrlSIGA;
            if (!App.Parametros.Integracao.IntegracaoSIGAActiva || string.IsNullOrWhiteSpace(url))
                return Result.Error<string>("A integração com o SIGA não está ativa");
            var siga = App.DB2.FindByReference<DOSIGAUtilizador>("refUtilizador", utilizadorID).FirstOrDefault();
            if (siga == null || string.IsNullOrWhiteSpace(siga.IDSiga))
                return Result.Error<string>("O utilizador não tem registo no SIGA");
            // Trailing slashes are trimmed so exactly one separates URL and page: a base ending in
            // a slash with page ementa gives base/ementa?id=. The id is escaped so that reserved
            // characters cannot break the query string.
            return Result.NewOk(url.TrimEnd('/') + "/" + pagina + "?id=" + System.Uri.EscapeDataString(siga.IDSiga));
        }

        public static Result<string> GetLinkCarregamento(long utilizadorID)
        {
            return Link(utilizadorID, "carregamento");
        }

        public static string GetLinkRefeicoes(DOUtilizador utilizador)
        {
            return utilizador == null ? "" : Link(utilizador.ID, "refeicoes").Value ?? "";
        }

        public static Result<string> GetLinkEmenta(long utilizadorID)
        {
            return Link(utilizadorID, "ementa");
        }
    }
}
