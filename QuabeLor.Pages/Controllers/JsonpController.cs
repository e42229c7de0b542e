using System.Web.Mvc;
using Newtonsoft.Json;

namespace QuabeLor.Pages.Controllers
{
    /// <summary>A controller whose answers can be JSONP: the JSON wrapped in the call of the request's "callback" (plain JSON without it).</summary>
    public abstract class JsonpController : Controller
    {
        protected ContentResult Jsonp(object data)
        {
            var json = JsonConvert.SerializeObject(data);
            var callback = Request == null ? null : Request.QueryString["callback"];
            if (string.IsNullOrEmpty(callback))
                return Content(json, "application/json");
            return Content(callback + "(" + json + ");", "application/javascript");
        }
    }
}
