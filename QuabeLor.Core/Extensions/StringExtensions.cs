using System.Globalization;
using System.Text.RegularExpressions;

namespace QuabeLor.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// HTML made fit to stand inside a Kendo UI client template (a script of type text/x-kendo-template): each '#' not
        /// yet escaped becomes '\#' (a literal hash to the template), and a closing script tag becomes '&lt;\/script&gt;'
        /// (so the browser does not end the template there). Text already made fit stays as it is.
        /// </summary>
        public static string ToKendoMvcClientTemplate(this string html)
        {
            if (string.IsNullOrEmpty(html)) return html ?? "";
            return Regex.Replace(html, @"(?<!\\)#", @"\#").Replace("</script>", "<\\/script>");
        }

        /// <summary>The text as a whole number; 0 when it is none.</summary>
        public static long ToLong(this string text)
        {
            long value;
            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
