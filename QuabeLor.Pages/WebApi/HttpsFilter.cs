using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace QuabeLor.Core.WebApi
{
    /// <summary>A Web API filter that refuses (403) a request that did not come over https.</summary>
    public class HttpsFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (!string.Equals(actionContext.Request.RequestUri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden, "HTTPS obrigatório");
        }
    }
}
