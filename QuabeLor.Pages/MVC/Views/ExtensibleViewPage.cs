using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC.Views
{
    /// <summary>Base class of the precompiled views of the plug-ins (rendered by <see cref="PrecompiledViewEngine"/>).</summary>
    public abstract class ExtensibleViewPage<TModel> : WebViewPage<TModel>
    {
        /// <summary>The text as HTML, written unencoded.</summary>
        public IHtmlString Raw(string value)
        {
            return new HtmlString(value);
        }
    }
}
