/*
 * Builds a route-value dictionary holding two data-jitrouter HTML attributes: a true flag and the
 * Callback value.
 */
using NLog;

namespace QuabeLor.Pages.DynamicForms
{
    public class JITRouterDescriptor
    {
        public JITRouterDescriptor()
        {
        }

        public string Callback { get; set; }

        public System.Web.Routing.RouteValueDictionary GetDictionaryAttr()
        {
            var dictionary = new System.Web.Routing.RouteValueDictionary();
            dictionary.Add("data-jitrouter", "true");
            // Callback is added as it stands, so a null Callback still produces this key.
            dictionary.Add("data-jitrouter-callback", Callback);
            return dictionary;
        }
    }
}
