/*
 * Handles the back office's sign-in, sign-out and password recovery, and renders the user and
 * message panels of the menu bar. Login and VerificaAMA both end in SignIn, which chooses the
 * entity, writes the auth cookie, stores the session culture and passes the UserInfo to
 * App.SessionProvider. Failed attempts are recorded through DOAcessoPortalInvalido, whose lockout
 * check runs before any credential check on the next attempt for that login and host.
 * RecuperarPassword builds a numeric password, mails it, and stores it only after the mail is
 * sent.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using Ldap;
using NLog;
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using QuabeLor.Pages.ReCaptcha;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Pages;
using SIGEPortal.Models;
using AMA.Services.OAuth;

namespace SIGEPortal.Controllers
{
    /// <summary>
    /// The back office's sign-in: an operator signs in with a card number and PIN (or, with UsaAutenticacaoLDAP, a directory
    /// user name and password) and an entity; the AUTH cookie then carries its <see cref="UserInfo"/>, which
    /// Application_AuthenticateRequest reads on each request.
    /// </summary>
    [Export(typeof(IController))]
    [Authorize]
    public class AccountController : Controller
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        [AllowAnonymous]
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View(new LoginModel());
        }

        [HttpPost]
        [AllowAnonymous]
        public ActionResult Login(LoginModel model, string returnUrl)
        {
            // The mode decides which field identifies the attempt. The same value keys both the
            // lockout check and the failure record.
            var ldap = App.Parametros.Gerais.UsaAutenticacaoLDAP;
            var login = ldap ? model.UserName : model.CardNumber;
            ViewBag.ReturnUrl = returnUrl;
            // The lockout is checked before the credentials, so a blocked login never reaches the
            // directory or the PIN check.
            var bloqueio = DOAcessoPortalInvalido.CheckTemLoginBloqueadoComRecaptcha(login, Request.UserHostName);
            ViewBag.ShowReCaptcha = bloqueio.ShowRecaptcha;
            ViewBag.ReCaptchaKey = bloqueio.ReCaptchaPublicKey;
            if (bloqueio.Bloqueado)
            {
                // A block without ReCaptcha rejects outright and reports the remaining minutes. A
                // block with ReCaptcha can be passed by solving it.
                if (!bloqueio.ShowRecaptcha)
                {
                    ModelState.AddModelError("", string.Format(CalleNor.Strings.PassErradaDemasidasVezes_minutos, bloqueio.MinutosBloqueio));
                    return View(model);
                }
                // If verification succeeds, the attempt goes on to the normal credential check
                // below.
                var validate = ReCaptcha.Verify(bloqueio.ReCaptchaSecretKey, Request.Form["g-recaptcha-response"]);
                if (!validate.IsValid)
                {
                    ModelState.AddModelError("ReCaptcha", validate.GetErrorMessage());
                    return View(model);
                }
            }

            DOUtilizador utilizador = null;
            if (ldap)
            {
                if (LdapAuthentication.Autenticar(model.UserName, model.Pin))
                    utilizador = DOUtilizador.GetByCodigo(model.UserName);
            }
            else
            {
                long cardNumber;
                // The card number is trimmed and must parse as a long. For example, " 1234 "
                // becomes 1234, while "12a" or null gives no card and no user.
                var cartao = long.TryParse((model.CardNumber ?? "").Trim(), out cardNumber) ? DOCartao.GetValidoByCardNumber(cardNumber) : null;
                utilizador = cartao == null ? null : cartao.Utilizador;
            }

            var operador = utilizador == null ? null : DOOperador.GetOperador(utilizador.ID);
            // With the directory, the password was already checked by Autenticar, so only the
            // operator record is needed. With a card, the PIN is checked here.
            if (operador == null || (!ldap && !utilizador.ValidaPassword(model.Pin)))
            {
                // Recording the failure feeds the lockout check that the next attempt runs.
                DOAcessoPortalInvalido.AddAcessoPortalInvalidoWithLog(login, Request.UserHostName, MvcApplication.AppName);
                ModelState.AddModelError("", ldap ? MioResources.Strings.CredenciaisDeAcessoInvalidas : MioResources.Strings.NumeroDeCartaoOuPinErrado);
                return View(model);
            }

            SignIn(utilizador, operador, ldap, model.EntidadeID);
            // Only local return URLs are followed. Any other URL leads to the home page.
            return Url.IsLocalUrl(returnUrl) ? (ActionResult)Redirect(returnUrl) : RedirectToAction("Index", "Home", new { area = "" });
        }

        /// <summary>The reply of the AMA sign-in window ("access_token=...&amp;..." or "error=..."): the operator whose tax number AMA gives.</summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult VerificaAMA(string dados, long entity = 0)
        {
            if (string.IsNullOrWhiteSpace(dados))
                return Json(Result.Error("Token vazio"));

            // For example, "access_token=abc&expires_in=3600" gives token["access_token"] = "abc".
            var token = HttpUtility.ParseQueryString(dados);
            if (token["error"] != null)
                return Json(Result.Error(token["error"]));

            // A failed NIF lookup is returned to the client unchanged.
            var nif = OAuthService.GetNIF(token["access_token"]);
            if (!nif.Ok)
                return Json(nif);

            // The user is matched by tax number. If several rows match, the first one is taken.
            var utilizador = App.DB2.Query<DOUtilizador>().Where("NContribuinte = @NIF").Parameters(new { NIF = nif.Value }).FirstOrDefault();
            var operador = utilizador == null ? null : DOOperador.GetOperador(utilizador.ID);
            if (operador == null)
                return Json(Result.Error(MioResources.Strings.CredenciaisDeAcessoInvalidas));

            // AMA sign-in is recorded as non-directory (ldap false) and uses the entity sent by
            // the page.
            SignIn(utilizador, operador, false, entity);
            return Json(Result.NewOk(""));
        }

        /// <summary>The window of the sign-in page that asks for the e-mail address to send a new password to.</summary>
        [AllowAnonymous]
        public ActionResult RecuperarPasswordWindow()
        {
            return PartialView();
        }

        /// <summary>
        /// Sends the operator with that e-mail address a new password (a new PIN when it signs in with its PIN) through the
        /// configured mail server, and stores it once sent.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult RecuperarPassword(string email)
        {
            var servidor = DOConfigEmailServer.GetDefault();
            // A missing mail server and a blank address both leave the user null, so they return
            // the same EmailDesconhecido reply as an unknown address.
            var utilizador = servidor == null || string.IsNullOrWhiteSpace(email) ? null
                : App.DB2.Query<DOUtilizador>().Where("lower(Email) = lower(@Email)").Parameters(new { Email = email.Trim() }).FirstOrDefault();
            if (utilizador == null || DOOperador.GetOperador(utilizador.ID) == null)
                return Json(Result.Error(MioResources.Strings.EmailDesconhecido));

            var digitos = new byte[App.Parametros.Gerais.NumeroDeAlgarismosDoPin];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(digitos);
            // Each random byte becomes one digit through d % 10. For example, byte 237 gives '7',
            // and a PIN length of 4 gives four digits.
            var nova = string.Concat(digitos.Select(d => (char)('0' + d % 10)));
            try
            {
                // Only SmtpException is caught. If sending fails, the method returns before
                // DefinePassword, so the old password stays valid.
                using (var smtp = new SmtpClient(servidor.Servidor, servidor.Porta))
                using (var mensagem = new MailMessage(servidor.Utilizador, utilizador.Email, "Recuperar password", "A sua nova senha: " + nova))
                    smtp.Send(mensagem);
            }
            catch (SmtpException ex)
            {
                Log.Error(ex, "RecuperarPassword");
                return Json(Result.Error(ex.Message));
            }
            var result = utilizador.DefinePassword(nova);
            return Json(result.Ok ? Result.NewOk(message: MioResources.Strings.NovaPasswordEnviada) : result);
        }

        /// <summary>The signed-in operator's panel of the top menu bar.</summary>
        [ChildActionOnly]
        public ActionResult UserPanel()
        {
            return PartialView(App.Operador);
        }

        /// <summary>The top menu bar's messages panel: how many messages the signed-in user has not read.</summary>
        [ChildActionOnly]
        public ActionResult MessagePanel()
        {
            // Messages whose DataLeitura is null or falls in the year 1990 are counted as unread.
            return PartialView(DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(App.UtilizadorID).Where("(DataLeitura is null OR year(DataLeitura) = 1990)").Count());
        }

        [AllowAnonymous]
        public ActionResult Logout()
        {
            // Session is null when session state is not available for the request, hence the
            // check.
            if (Session != null)
                Session.Abandon();
            // An already expired cookie with the same name replaces the auth cookie, so the
            // browser drops it.
            Response.Cookies.Add(new HttpCookie(FormsAuthenticationTicketFactory.CookieName) { Expires = DateTime.Now.AddDays(-1) });
            return RedirectToAction("Login", "Account", new { area = "" });
        }

        /// <summary>Where the applications that run on a workstation send a browser whose "hostname" names no known posto.</summary>
        public ActionResult SemPostoConfigurado()
        {
            return View();
        }

        private void SignIn(DOUtilizador utilizador, DOOperador operador, bool ldap, long entidadeID)
        {
            // The entity is resolved in order: the value sent by the caller, then the
            // DefaultEntidade setting, then DOEntidade's default. For example, 0 sent with
            // DefaultEntidade 5 gives 5.
            if (entidadeID == 0)
                entidadeID = ConfigUtils.GetValue<long>("DefaultEntidade", 0L);
            var userInfo = new UserInfo
            {
                UserId = utilizador.ID,
                OperadorId = operador.ID,
                Name = utilizador.Nome,
                LDAPLogin = ldap,
                EntidadeID = entidadeID == 0 ? DOEntidade.GetEntidadePorDefeito() : entidadeID,
                HostName = Request.Cookies["hostname"] == null ? null : Request.Cookies["hostname"].Value
            };
            Response.Cookies.Add(FormsAuthenticationTicketFactory.CreateCookie(userInfo));
            // The session culture comes from the Language setting and falls back to pt-PT.
            Session["SIGECultureInfo"] = new SIGECultureInfo(ConfigUtils.GetValue("Language", "pt-PT"));
            // The session provider receives the same UserInfo that was written into the cookie.
            App.SessionProvider.SetOperador(userInfo);
            Log.Info("Login: operator " + operador.ID + " (user " + utilizador.ID + ")");
        }
    }
}
