using System;
using NLog;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A refused sign-in: the login typed, the client's host and the application. After <see cref="Tentativas"/> refusals of
    /// a login from a host within <see cref="MinutosBloqueio"/> minutes its sign-in is blocked: behind a reCAPTCHA when the
    /// installation has reCAPTCHA keys (ReCaptchaPublicKey, ReCaptchaSecretKey), else until the minutes pass.
    /// </summary>
    [Table("tblAcessoPortalInvalido")]
    public class DOAcessoPortalInvalido : DataObject
    {
        public const int Tentativas = 5, MinutosBloqueio = 15;
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public string Utilizador { get; set; }
        public string Host { get; set; }
        public DateTime Data { get; set; }
        public string Aplicacao { get; set; }

        public class LoginBloqueado
        {
            public bool Bloqueado { get; set; }
            public bool ShowRecaptcha { get; set; }
            public string ReCaptchaPublicKey { get; set; }
            public string ReCaptchaSecretKey { get; set; }
            public int MinutosBloqueio { get; set; }
        }

        public static LoginBloqueado CheckTemLoginBloqueadoComRecaptcha(string utilizador, string host)
        {
            var recusas = App.DB2.Query<DOAcessoPortalInvalido>().Where("Utilizador = @Utilizador and Host = @Host and Data > @Desde")
                .Parameters(new { Utilizador = utilizador ?? "", Host = host ?? "", Desde = App.DB2.Now.AddMinutes(-MinutosBloqueio) }).Count();
            var publicKey = App.Parametros.Web.ReCaptchaPublicKey;
            return new LoginBloqueado
            {
                Bloqueado = recusas >= Tentativas,
                ShowRecaptcha = recusas >= Tentativas && !string.IsNullOrEmpty(publicKey),
                ReCaptchaPublicKey = publicKey,
                ReCaptchaSecretKey = App.Parametros.Web.ReCaptchaSecretKey,
                MinutosBloqueio = MinutosBloqueio
            };
        }

        /// <summary>A refused sign-in of the users' portal (its account type is logged with it).</summary>
        public static void AddAcessoPortalInvalidoWithLog(string utilizador, string host, AuthenticationTypes tipo, string aplicacao)
        {
            AddAcessoPortalInvalidoWithLog(utilizador, host, aplicacao + " (" + tipo + ")");
        }

        public static void AddAcessoPortalInvalidoWithLog(string utilizador, string host, string aplicacao)
        {
            Log.Warn("Sign-in refused: '" + utilizador + "' from " + host + " (" + aplicacao + ")");
            App.DB2.Insert(new DOAcessoPortalInvalido { Utilizador = utilizador ?? "", Host = host ?? "", Data = App.DB2.Now, Aplicacao = aplicacao });
        }
    }
}
