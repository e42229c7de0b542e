using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC.Extensions
{
    public static class MvcExtensions
    {
        /// <summary>The text as HTML that views write without encoding.</summary>
        public static IHtmlString Raw(this string text)
        {
            return MvcHtmlString.Create(text);
        }
    }
}
