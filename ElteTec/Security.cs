using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using IntegracoesDeDados.Logica.Inovar;
using SIGE.Business.Apps;

namespace ElteTec
{
    /// <summary>
    /// The key check of a partner of the integration API: the header apikey must be the partner's key (a setting; empty refuses
    /// every call) and, when a NIF header is sent, the school's tax number. Otherwise 403.
    /// </summary>
    public abstract class ApiKeySecurityAttribute : ActionFilterAttribute
    {
        protected abstract string Chave();

        protected virtual string NIF()
        {
            return null;
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var headers = actionContext.Request.Headers;
            var chave = Chave();
            var nif = NIF();
            if (string.IsNullOrWhiteSpace(chave) || !headers.Contains("apikey") || headers.GetValues("apikey").First() != chave
                || (nif != null && headers.Contains("NIF") && headers.GetValues("NIF").First() != nif))
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden);
        }
    }

    /// <summary>Inovar's key (ApiKeyInovar, which Integracao/Activate saves) and the school's NIF, as Integracao/TestaLigacao checks them.</summary>
    public class InovarSecurityAttribute : ApiKeySecurityAttribute
    {
        protected override string Chave() { return InovarApiService.GetDadosParaLigacaoInovar().ApiKey; }
        protected override string NIF() { return InovarApiService.GetDadosParaLigacaoInovar().NIF ?? ""; }
    }

    /// <summary>The payments partner's key (setting ApiKeyGalmelio).</summary>
    public class GalmelioSecurityAttribute : ApiKeySecurityAttribute
    {
        protected override string Chave() { return App.Parametros.Integracao.ApiKeyGalmelio; }
    }

    /// <summary>The vending operator's key (setting ApiKeyOperadorVending).</summary>
    public class OperadorVendingSecurityAttribute : ApiKeySecurityAttribute
    {
        protected override string Chave() { return App.Parametros.Integracao.ApiKeyOperadorVending; }
    }

    /// <summary>The card printer's key (setting ApiKeyPedidoCartao).</summary>
    public class PedidoCartaoSecurityAttribute : ApiKeySecurityAttribute
    {
        protected override string Chave() { return App.Parametros.Integracao.ApiKeyPedidoCartao; }
    }

    /// <summary>DGESTE's key (setting ApiKeyDGESTE).</summary>
    public class DGESTESecurityAttribute : ApiKeySecurityAttribute
    {
        protected override string Chave() { return App.Parametros.Integracao.ApiKeyDGESTE; }
    }
}
