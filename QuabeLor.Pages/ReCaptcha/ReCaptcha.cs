/*
 * Builds the reCAPTCHA widget markup: a div whose data- attributes carry the site key, theme, type
 * and optional callback, then the tag that loads the widget script, with an hl parameter when a
 * language is given. The theme's enum name is lowercased, and only Audio changes data-type, so
 * Picture renders like Image.
 */
using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.ReCaptcha
{
    public enum CaptchaTheme { Light, Dark }

    public enum CaptchaType { Image, Picture, Audio }

    public static class ReCaptchaExtensions
    {
        /// <summary>The reCAPTCHA widget of the site key: its element and the provider's script.</summary>
        public static IHtmlString Recaptcha(this HtmlHelper html, string siteKey, CaptchaTheme theme, CaptchaType type, string language = "", string callback = "")
        {
            var div = new TagBuilder("div");
            div.AddCssClass("g-recaptcha");
            div.MergeAttribute("data-sitekey", siteKey ?? "");
            div.MergeAttribute("data-theme", theme.ToString().ToLowerInvariant());
            div.MergeAttribute("data-type", type == CaptchaType.Audio ? "audio" : "image");
            if (!string.IsNullOrEmpty(callback)) div.MergeAttribute("data-callback", callback);
            var script = "<script src=\"https://www.google.com/recaptcha/api.js" +
                         (string.IsNullOrEmpty(language) ? "" : "?hl=" + HttpUtility.UrlEncode(language)) + "\" async defer></script>";
            // TagBuilder encodes the attribute values, and the combined text is returned as
            // already-encoded HTML so Razor writes it unescaped.
            return MvcHtmlString.Create(div.ToString() + script);
        }
    }
}
