// Stand-in for the reCAPTCHA service's verification of a response (an outside server, not part of this code; the widget is
// written by Html.Recaptcha in QuabeLor.Pages). It cannot check a response, so it refuses every one.
namespace QuabeLor.Pages.ReCaptcha
{
    public static class ReCaptcha
    {
        /// <summary>Whether the service accepts the response of the widget for the secret key: never here.</summary>
        public static ReCaptchaValidationResult Verify(string secretKey, string response)
        {
            return new ReCaptchaValidationResult();
        }
    }

    public class ReCaptchaValidationResult
    {
        public bool IsValid { get; private set; }

        public string GetErrorMessage()
        {
            return "Não é possível validar o reCAPTCHA nesta instalação.";
        }
    }
}
