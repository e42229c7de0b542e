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

        /// <summary>The value's text as HTML (the views call it unqualified through using static, where extensions are not found).</summary>
        public static IHtmlString Raw(object value)
        {
            return MvcHtmlString.Create(value == null ? null : value.ToString());
        }
    }
}
