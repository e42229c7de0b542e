/*
 * Tests the portal's sign-in and its request filters against an in-process site that the whole
 * class shares. Operador and GiveKeys write a user, card, operator and security profile straight
 * to the database. Login posts the sign-in form, and AuthCookie pulls the AUTH cookie out of the
 * answer so later requests can send it back. A null cookie is how every test reads a refused
 * sign-in. SignInProbeController gives the filters actions with nothing else in them, so each
 * answer shows only what the attribute on that action decided.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Utils;
using QuabeLor.Pages.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Pages;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>Actions of the test assembly (in the site's bin) that the portal's global filters guard.</summary>
    public class SignInProbeController : Controller
    {
        /// <summary>
        /// The security key that the three Secure actions demand; GiveKeys grants it to the
        /// operator who must get past them.
        /// </summary>
        public const string Chave = "ProvaSignIn";

        /// <summary>The signed-in operator and entity, the culture and whether Session_Start ran.</summary>
        [Authorize]
        public ActionResult Operador()
        {
            // Answers with four values separated by spaces: operator ID, entity ID, thread culture
            // name, and whether the session entry exists. The sign-in test compares the whole
            // string, so changing the order or the separator breaks it.
            return Content(App.OperadorID + " " + App.GetEntidadeID() + " " + Thread.CurrentThread.CurrentCulture.Name + " " + (Session["__MyAppSession"] != null));
        }

        [Secure(Chave)]
        public ActionResult Pagina() { return Content("ok"); }

        [Secure(Chave, ReturnResultType = ActionResultType.JsonResult)]
        public ActionResult Resultado() { return Content("ok"); }

        [Secure(Chave, ReturnResultType = ActionResultType.DataSourceResult)]
        public ActionResult Grelha() { return Content("ok"); }

        /// <summary>
        /// Whether id gets through depends on the operator's view permissions for establishments;
        /// the refusal test grants establishment 5 only.
        /// </summary>
        public ActionResult Estabelecimento([ParameterValidation(FilterTypes.Estabelecimento)] long id) { return Content("ok"); }

        /// <summary>
        /// Has no Authorize, so an anonymous request meets only the hardware check.
        /// </summary>
        [HardwareInterfaceRequired]
        public ActionResult Hardware() { return Content("ok"); }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another, so classes that share this
    /// database don't interleave their writes.
    /// </summary>
    [Collection("Database")]
    public class SignInTests : IClassFixture<SignInTests.Site>
    {
        /// <summary>
        /// Through IClassFixture, one site serves every test of this class.
        /// </summary>
        public class Site : PortalSite { public Site() : base(false) { } }

        /// <summary>
        /// Shared by the static helpers to draw card numbers.
        /// </summary>
        static readonly Random Numbers = new Random();
        readonly Site _site;
        public SignInTests(Site site) { _site = site; }

        /// <summary>A user with a card and a plain-text PIN who is an operator; returns the card number.</summary>
        internal static long Operador(string pin, out DOOperador operador, bool isOperador = true, string nome = null, bool admin = false)
        {
            // A Guid in the default name keeps users distinct across runs on the same database.
            var utilizador = new DOUtilizador { Nome = nome ?? "Operador " + Guid.NewGuid().ToString("N"), Pin = pin };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            // Next excludes its upper bound, so card numbers fall in 100000000..2147483646.
            long cardNumber = Numbers.Next(100000000, int.MaxValue);
            Assert.True(App.DB2.Insert(new DOCartao { refUtilizador = utilizador.ID, CardNumber = cardNumber }).Ok);
            // The operator object is returned even when isOperador is false, but then it has no
            // saved row, so the user cannot sign in as an operator.
            operador = new DOOperador { Nome = utilizador.Nome, refUtilizador = utilizador.ID, OperadorAdmin = admin };
            // Without this row the user still has a card and a PIN but is no operator, which the
            // refusal test relies on.
            if (isOperador) Assert.True(App.DB2.Insert(operador).Ok);
            return cardNumber;
        }

        /// <summary>The operator gets the security keys through a profile of its own.</summary>
        internal static void GiveKeys(DOOperador operador, params string[] keys)
        {
            // Each operator gets its own profile number by offset: operator 37 gets profile
            // 5000037, so keys given to one operator don't reach another.
            var perfil = 5000000 + operador.ID;
            foreach (var key in keys)
            {
                // A key row that already exists is reused, not inserted again; the link from
                // profile to key is still inserted on every call.
                if (!App.DB2.Query<DOSecurityKey>().Where("Value = @Value").Parameters(new { Value = key }).Any())
                    Assert.True(App.DB2.Insert(new DOSecurityKey { Value = key, Disponivel = true }).Ok);
                Assert.True(App.DB2.Insert(new DOSecurityProfileKey { refSecurityProfile = perfil, SecurityKey = key }).Ok);
            }
            // Links the profile to the operator once, after all keys are on it; calling GiveKeys
            // twice for the same operator inserts a second link.
            Assert.True(App.DB2.Insert(new DOSecurityOperatorProfile { refSecurityProfile = perfil, refOperador = operador.ID }).Ok);
        }

        internal static string AuthCookie(Response response)
        {
            // Headers come as "Name: value" lines, and Multiline lets ^ match each line. Group 1
            // keeps the name=value of the first cookie whose name starts with AUTH, without its
            // attributes, so it can be sent back as it is.
            var match = Regex.Match(response.Headers, "^Set-Cookie: (AUTH\\w*=[^;]+)", RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value : null;
        }

        internal static Response Login(PortalSite site, long cardNumber, string pin, long entidadeID = 0)
        {
            // returnUrl is empty, and the tests check only the 302, not where it leads. EntidadeID
            // is 0 when the caller gives none.
            return site.Post("/Apps/Account/Login?returnUrl=", "CardNumber=" + cardNumber + "&Pin=" + pin + "&EntidadeID=" + entidadeID);
        }

        Response Login(long cardNumber, string pin, long entidadeID = 0)
        {
            return Login(_site, cardNumber, pin, entidadeID);
        }

        [Fact]
        public void SignInSetsTheAuthCookieThatLaterRequestsActOnUntilLogout()
        {
            DOOperador operador;
            var card = Operador("2468", out operador);

            // Entity 42 is chosen on the form; the probe echoes it back later.
            var login = Login(card, "2468", 42);
            Assert.Equal(302, login.Status);
            var cookie = AuthCookie(login);
            Assert.NotNull(cookie);

            // With the cookie, a later request sees the operator, entity 42, the pt-PT culture and
            // a started session.
            Assert.Equal(operador.ID + " 42 pt-PT True", _site.Get("/SignInProbe/Operador", cookie: cookie).Body);
            // Without the cookie, a plain request is redirected to sign in, while an AJAX request
            // gets 401 instead of a page.
            Assert.Equal(302, _site.Get("/SignInProbe/Operador").Status);
            Assert.Equal(401, _site.Get("/SignInProbe/Operador", ajax: true).Status);

            var logout = _site.Get("/Account/Logout", cookie: cookie);
            Assert.Equal(302, logout.Status);
            Assert.Contains("Location: /Account/Login", logout.Headers);
            // Logout overwrites AUTH with an empty value and an expiry, so the browser drops it.
            Assert.Matches(new Regex("^Set-Cookie: AUTH=;.*expires=", RegexOptions.Multiline), logout.Headers);
        }

        [Fact]
        public void WrongPinUnknownCardAndNonOperatorAreRefusedAndRepeatedRefusalsBlockTheCard()
        {
            DOOperador operador;
            var card = Operador("1357", out operador);
            var wrong = Login(card, "7531");
            // A wrong PIN shows the form again with 200 and the error text, which is HTML-encoded
            // because the page encodes it.
            Assert.Equal(200, wrong.Status);
            Assert.Null(AuthCookie(wrong));
            Assert.Contains(HttpUtility.HtmlEncode(MioResources.Strings.NumeroDeCartaoOuPinErrado), wrong.Body);

            // A card number that no user holds is refused.
            Assert.Null(AuthCookie(Login(card + 1, "1357")));
            // This user has a card and a matching PIN but no operator row, and is refused all the
            // same.
            var user = Operador("1357", out operador, isOperador: false);
            Assert.Null(AuthCookie(Login(user, "1357")));

            // The count starts at 1 because the wrong PIN above already counts, so the card takes
            // Tentativas wrong PINs in all before the right one is tried.
            for (var i = 1; i < DOAcessoPortalInvalido.Tentativas; i++)
                Assert.Null(AuthCookie(Login(card, "7531")));
            // After that even the correct PIN is refused, and the page shows the lock-out message
            // with MinutosBloqueio filled in.
            var blocked = Login(card, "1357");
            Assert.Null(AuthCookie(blocked));
            Assert.Contains(HttpUtility.HtmlEncode(string.Format(CalleNor.Strings.PassErradaDemasidasVezes_minutos, DOAcessoPortalInvalido.MinutosBloqueio)), blocked.Body);
        }

        [Fact]
        public void PinAndPasswordHashes()
        {
            DOOperador operador;
            Operador("9999", out operador);
            var utilizador = operador.Utilizador;

            Assert.True(utilizador.ValidaPassword("9999"));
            var stored = App.DB2.FindByKey<DOUtilizador>(utilizador.ID);
            // The stored Pin is the salted SHA-512 of the PIN, not the plain text that Operador
            // was given.
            Assert.Equal(SecurityUtils.CalculateSha(SHA.Sha512, "9999", stored.Salt), stored.Pin);
            Assert.True(stored.ValidaPassword("9999"));
            Assert.False(stored.ValidaPassword("8888"));

            // A Pin held as a salted SHA-1 still validates; the change is made only in memory.
            stored.Pin = SecurityUtils.CalculateSha(SHA.Sha1, "1111", stored.Salt);
            Assert.True(stored.ValidaPassword("1111"));
            // Once Password is set, ValidaPassword checks it, and the Pin no longer passes.
            stored.Password = SecurityUtils.CalculateSha(SHA.Sha1, "segredo", stored.Salt);
            Assert.False(stored.ValidaPassword("1111"));
            Assert.True(stored.ValidaPassword("segredo"));
        }

        [Fact]
        public void PasswordRecoveryMailsANewPinThatSignsIn()
        {
            DOOperador operador;
            var card = Operador("4040", out operador);
            // A fresh address, so the recovery finds exactly this user.
            var email = Guid.NewGuid().ToString("N") + "@localhost";
            Assert.True(App.DB2.UpdateProperties<DOUtilizador>(new { Email = email }, operador.refUtilizador.Value).Ok);
            var folder = TestUtil.TempDir();
            // Port 0 lets the server take a free port, read back through mailServer.Port; mails
            // are saved as .eml files in folder.
            using (var mailServer = new MailServer.SmtpServer(0, folder))
            {
                // The installation's mail server is this one (the default row; rows other runs left are dropped).
                App.DB2.Execute("update tblConfigEmailServer set deleted = true", null);
                Assert.True(App.DB2.Insert(new DOConfigEmailServer { Servidor = "127.0.0.1", Porta = mailServer.Port, Utilizador = "escola@localhost", PorDefeito = true }).Ok);
                // The answer is JSON with Ok and Message.
                var sent = JObject.Parse(_site.Post("/Account/RecuperarPassword", "email=" + HttpUtility.UrlEncode(email)).Body);
                Assert.True((bool)sent["Ok"]);
                Assert.Equal(MioResources.Strings.NovaPasswordEnviada, (string)sent["Message"]);
                // An address that no user has gives Ok false.
                Assert.False((bool)JObject.Parse(_site.Post("/Account/RecuperarPassword", "email=ninguem@localhost").Body)["Ok"]);
                Assert.Contains("recuperarPasswordWindow()", _site.Get("/Account/Login").Body);
                Assert.Contains("name=\"email\"", _site.Get("/Account/RecuperarPasswordWindow", ajax: true).Body);

                // Single fails unless exactly one mail was written, so the unknown address above
                // must not have sent one.
                var mail = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(folder, "*.eml").Single());
                Assert.Contains(email, mail);
                // The new PIN follows "senha: " in the mail and has four digits.
                var pin = Regex.Match(mail, "senha: (\\d+)").Groups[1].Value;
                Assert.Equal(4, pin.Length);
                Assert.NotNull(AuthCookie(Login(card, pin)));
                // The new PIN replaces the old one, which no longer signs in.
                Assert.Null(AuthCookie(Login(card, "4040")));
            }
        }

        [Fact]
        public void RefusalsAnswerInTheFormTheAttributeAsks()
        {
            DOOperador semChave, comChave;
            // Both operators sign in before any key is given. comChave still gets through below,
            // so the Secure checks read the keys on each request and not only at sign-in.
            var cookie = AuthCookie(Login(Operador("1212", out semChave), "1212"));
            var cookieComChave = AuthCookie(Login(Operador("3434", out comChave), "3434"));
            GiveKeys(comChave, SignInProbeController.Chave);
            // semChave may see establishment 5 only.
            Assert.True(App.DB2.Insert(new DOPermissoesVisualizacao { refOperador = semChave.ID, Tipo = FilterTypes.Estabelecimento, refEstabelecimento = 5 }).Ok);
            var semPermissao = HttpUtility.HtmlEncode(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao);

            // A full-page request gets the refusal inside a whole document, while an AJAX request
            // gets only the fragment.
            var page = _site.Get("/SignInProbe/Pagina", cookie: cookie);
            Assert.Contains("<html>", page.Body);
            Assert.Contains(semPermissao, page.Body);
            var partial = _site.Get("/SignInProbe/Pagina", ajax: true, cookie: cookie);
            Assert.Contains(semPermissao, partial.Body);
            Assert.DoesNotContain("<html>", partial.Body);
            Assert.Equal("ok", _site.Get("/SignInProbe/Pagina", cookie: cookieComChave).Body);

            // A JsonResult refusal comes as Ok false plus the message.
            var result = JObject.Parse(_site.Get("/SignInProbe/Resultado", cookie: cookie).Body);
            Assert.False((bool)result["Ok"]);
            Assert.Equal(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao, (string)result["Message"]);
            // A DataSourceResult refusal comes as an empty grid with the message in Errors.
            var grid = JObject.Parse(_site.Get("/SignInProbe/Grelha", cookie: cookie).Body);
            Assert.Equal(0, (int)grid["Total"]);
            Assert.Equal(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao, (string)grid["Errors"][0]);

            // Establishment 6 is outside the permission, so the AJAX request gets 401;
            // establishment 5 reaches the action.
            Assert.Equal(401, _site.Get("/SignInProbe/Estabelecimento/6", ajax: true, cookie: cookie).Status);
            Assert.Equal("ok", _site.Get("/SignInProbe/Estabelecimento/5", cookie: cookie).Body);

            // With no cookie at all, the hardware check answers that the hardware service isn't
            // running.
            var noService = _site.Get("/SignInProbe/Hardware");
            Assert.Contains(HttpUtility.HtmlEncode(CalteviaResources.Strings.Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado), noService.Body);
            // A hostname cookie that names no existing posto gives the no-posto message instead.
            var unknownPosto = _site.Get("/SignInProbe/Hardware", cookie: "hostname=posto-" + Guid.NewGuid().ToString("N"));
            Assert.Contains(HttpUtility.HtmlEncode(CalteviaResources.Strings.SemPostoConfigurado), unknownPosto.Body);
        }

        [Fact]
        public void PostoBoundApplicationWithoutAPostoRedirectsToSemPostoConfigurado()
        {
            DOOperador operador;
            var card = Operador("5656", out operador);
            // The operator gets AppPorteiro, so the only thing missing is the posto.
            GiveKeys(operador, "AppPorteiro");
            var cookie = AuthCookie(Login(card, "5656"));
            var posto = new DOPosto { Nome = "posto-" + Guid.NewGuid().ToString("N") };
            Assert.True(App.DB2.Insert(posto).Ok);

            var redirect = _site.Get("/Apps/Porteiro/Index", cookie: cookie);
            Assert.Equal(302, redirect.Status);
            // Location may be an absolute URL, so the pattern takes everything up to
            // /Account/SemPostoConfigurado; the headers serve as the failure message.
            var location = Regex.Match(redirect.Headers, "^Location: (.*/Account/SemPostoConfigurado)$", RegexOptions.Multiline);
            Assert.True(location.Success, redirect.Headers);
            Assert.Contains(HttpUtility.HtmlEncode(CalteviaResources.Strings.SemPostoConfigurado), _site.Get(location.Groups[1].Value, cookie: cookie).Body);
            // With a hostname cookie naming the inserted posto, the same application serves its
            // page.
            Assert.Contains("porteiro-feed", _site.Get("/Apps/Porteiro/PorteiroHorizontal", cookie: cookie + "; hostname=" + posto.Nome).Body);
        }
    }
}
