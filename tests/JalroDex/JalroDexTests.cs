/*
 * Hosts the users' portal in process beside a back office site, creates users, cards and settings
 * straight through App.DB2, then drives the portal over HTTP with Get and Post and checks status
 * codes, headers, bodies and the rows the requests leave behind. xUnit builds the Site fixture
 * once for the class and every test in it shares that fixture, so each test makes its own user
 * with a fresh card number and signs in for its own cookie. PortalCookie pulls out the forms
 * cookie, named .ASPXAUTH plus SysIDSemEspacos, and a null result is how a refused sign-in is
 * detected. Because the Database collection shares one database, settings switched on inside a
 * test are switched back in finally blocks. One test reaches the application's non-public members
 * by reflection, and JalroDexStartTests instead runs the start script and polls port 8081.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using dotless.Core.Parser.Functions;
using dotless.Core.Parser.Infrastructure;
using dotless.Core.Parser.Infrastructure.Nodes;
using dotless.Core.Parser.Tree;
using Newtonsoft.Json.Linq;
using SIGE.Business;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal (JalroDex/Site) hosted in-process, its licence filter removed for the jobs it guards.</summary>
    [Collection("Database")]
    public partial class JalroDexTests : IClassFixture<JalroDexTests.Site>
    {
        /// <summary>The site, whose hub pushes (doors, the devices' events) reach the back office's hub, hosted beside it.</summary>
        public class Site : PortalSite, IDisposable
        {
            /// <summary>
            /// Started before the portal; its Serve() URL is what the portal's Web.config is
            /// rewritten to send its hub pushes to.
            /// </summary>
            public readonly PortalSite BackOffice;
            /// <summary>
            /// The back office is made here and handed to the private constructor, so that its
            /// Serve() call can run inside the base constructor's argument list.
            /// </summary>
            public Site() : this(new PortalSite(false)) { }
            /// <summary>
            /// Order matters: backOffice.Serve() runs while the base constructor's arguments are
            /// evaluated, so the hub's URL exists before PortalSite receives the action from Hub;
            /// BackOffice is only assigned after the base constructor returns.
            /// </summary>
            Site(PortalSite backOffice) : base(false, "JalroDex", "/PortalServerInfo/GetVersion", Hub(backOffice.Serve())) { BackOffice = backOffice; }

            static Action<string> Hub(string url)
            {
                return root => File.WriteAllText(Path.Combine(root, "Web.config"), File.ReadAllText(Path.Combine(root, "Web.config")).Replace("value=\"http://localhost:8080/\"", "value=\"" + url + "\""));
            }

            void IDisposable.Dispose()
            {
                // Dispose() here binds to PortalSite's own Dispose, so the portal stops first and
                // the back office, whose hub it pushes to, stops after it.
                Dispose();
                BackOffice.Dispose();
            }
        }

        /// <summary>
        /// One Random for every test of the class, so card and tax numbers come from a single
        /// sequence rather than from separately seeded instances.
        /// </summary>
        static readonly Random Numbers = new Random();
        readonly Site _site;
        public JalroDexTests(Site site) { _site = site; }

        /// <summary>A user with a card and a plain-text PIN; returns the card number.</summary>
        internal static long Utilizador(string pin, out DOUtilizador utilizador, string nif = null)
        {
            // The GUID in format N (32 hex digits, no hyphens) keeps each user's name distinct in
            // the shared database; the PIN is stored exactly as given, and NContribuinte stays
            // null unless a tax number is passed.
            utilizador = new DOUtilizador { Nome = "Aluno " + Guid.NewGuid().ToString("N"), NomeCompleto = "Aluno Portal", Pin = pin, NContribuinte = nif, BI = "12345678" };
            // Insert fills utilizador.ID, which the card row below needs as refUtilizador.
            Assert.True(App.DB2.Insert(utilizador).Ok);
            // Card numbers fall in [100000000, int.MaxValue), so they have nine or ten digits.
            long cardNumber = Numbers.Next(100000000, int.MaxValue);
            Assert.True(App.DB2.Insert(new DOCartao { refUtilizador = utilizador.ID, CardNumber = cardNumber }).Ok);
            return cardNumber;
        }

        internal static string PortalCookie(Response response)
        {
            // Multiline lets ^ match at each header line, so only a Set-Cookie header for a cookie
            // named .ASPXAUTH plus the escaped SysIDSemEspacos counts; the group stops at the
            // first ';', keeping name=value without attributes, e.g. 'Set-Cookie: .ASPXAUTHX=abc;
            // path=/' gives '.ASPXAUTHX=abc'. An emptied cookie ('=;', as logout sends) does not
            // match, since the value needs one character at least.
            var match = Regex.Match(response.Headers, "^Set-Cookie: (\\.ASPXAUTH" + Regex.Escape(DOLicenca.SysIDSemEspacos()) + "=[^;]+)", RegexOptions.Multiline);
            // Null when no such header came back, the sign tests use for a refused or
            // unauthenticated request.
            return match.Success ? match.Groups[1].Value : null;
        }

        Response Login(object user, string password, int type = 1)
        {
            // Posts the sign-in form with an empty returnUrl; Type 1, the default, signs in by
            // card number, and the customer test passes 4 with a tax number. Only the password is
            // URL-encoded; the user value is sent as is.
            return _site.Post("/Account/Login?returnUrl=", "Type=" + type + "&User=" + user + "&Password=" + HttpUtility.UrlEncode(password));
        }

        static JObject Json(Response r)
        {
            // A body that is not a JSON object becomes an exception carrying the whole response,
            // so a failure shows status, headers and body rather than only a parse error.
            try { return JObject.Parse(r.Body); }
            catch (Newtonsoft.Json.JsonReaderException) { throw new Exception(r.ToString()); }
        }

        /// <summary>
        /// Card and PIN sign-in gives a 302 to Home/Index with the portal cookie, the cookie works
        /// on an account call, and logout clears it.
        /// </summary>
        [Fact]
        public void SignInByCardAndPinGivesThePortalCookieAndLogoutEndsIt()
        {
            DOUtilizador utilizador;
            var card = Utilizador("2468", out utilizador);
            var login = Login(card, "2468");
            Assert.Equal(302, login.Status);
            Assert.Contains("Location: /Home/Index", login.Headers);
            var cookie = PortalCookie(login);
            Assert.NotNull(cookie);

            var resposta = _site.Get("/Account/GetContasDependentes", cookie: cookie);
            // StartsWith puts the whole response in the failure message when a redirect or HTML
            // page comes back instead of JSON.
            Assert.True(resposta.Body.StartsWith("["), resposta.ToString());
            var contas = JArray.Parse(resposta.Body);
            // The first account listed, named Eu, is the signed-in user's own.
            Assert.Equal("Eu", (string)contas[0]["Name"]);

            var logout = _site.Get("/Account/Logout", cookie: cookie);
            // The trailing \n pins the redirect to exactly /, not a longer path starting with it.
            Assert.Contains("Location: /\n", logout.Headers);
            // Logout re-sends the cookie with an empty value and an expires attribute, which tells
            // the browser to drop it.
            Assert.Matches("Set-Cookie: \\.ASPXAUTH" + Regex.Escape(DOLicenca.SysIDSemEspacos()) + "=;.*expires=", logout.Headers);
        }

        /// <summary>
        /// A wrong PIN brings back the login form with 200 and no cookie and is recorded; after
        /// five refusals even the right PIN is turned down.
        /// </summary>
        [Fact]
        public void AWrongPinIsRefusedAndRecordedAndFiveRefusalsBlockTheCard()
        {
            DOUtilizador utilizador;
            var card = Utilizador("1357", out utilizador);
            var wrong = Login(card, "0000");
            Assert.Equal(200, wrong.Status);
            Assert.Null(PortalCookie(wrong));
            // The page HTML-encodes the message and its accented letters, so the expected text is
            // encoded the same way.
            Assert.Contains(HttpUtility.HtmlEncode("Número de cartão ou PIN errado"), wrong.Body);
            // The refusal is stored in DOAcessoPortalInvalido with the card number, as text, in
            // its Utilizador column.
            Assert.True(App.DB2.Query<DOAcessoPortalInvalido>().Where("Utilizador = @Card").Parameters(new { Card = card.ToString() }).Any());

            // Four more wrong PINs make five refusals with the one above.
            for (int i = 0; i < 4; i++) Login(card, "0000");
            // The correct PIN now gets no cookie and the login form, so the refusal count blocks
            // the card whatever PIN comes next.
            var blocked = Login(card, "1357");
            Assert.Null(PortalCookie(blocked));
            Assert.Contains("login-form", blocked.Body);
        }

        /// <summary>
        /// The cookie makes requests act as the user, a broken cookie as anonymous, and an AJAX
        /// request with none gets 401.
        /// </summary>
        [Fact]
        public void RequestsActAsThePortalUserAnonymousOrUnauthorized()
        {
            DOUtilizador utilizador;
            var card = Utilizador("1122", out utilizador);
            var cookie = PortalCookie(Login(card, "1122"));

            var home = _site.Get("/Home/Index", cookie: cookie);
            Assert.True(200 == home.Status, home.ToString());
            Assert.Contains("Aluno Portal", home.Body);
            // WebMenuMensagens switches the Messages menu item on; finally sets it to 0 even when
            // the assertion fails, so the shared database is not left with it on.
            DOConfigParam.SaveParam("WebMenuMensagens", "1");
            try { Assert.Contains("<li><a href=\"/Messages/Index\">", _site.Get("/Home/Index", cookie: cookie).Body); }
            finally { DOConfigParam.SaveParam("WebMenuMensagens", "0"); }
            // Read after the reset, the home page drops the item again with the same cookie, so
            // the setting is taken per request, not fixed at sign-in.
            Assert.DoesNotContain("<li><a href=\"/Messages/Index\">", _site.Get("/Home/Index", cookie: cookie).Body);

            // A cookie of the right name with an unreadable value counts as no sign-in: a 302 to
            // the login page with the return URL encoded as ASP.NET writes it, lowercase %2f.
            var anonymous = _site.Get("/Home/Index", cookie: ".ASPXAUTH" + DOLicenca.SysIDSemEspacos() + "=estragado");
            Assert.Equal(302, anonymous.Status);
            Assert.Contains("Location: /Account/Login?ReturnUrl=%2fHome%2fIndex", anonymous.Headers);

            // With ajax set and no cookie the portal answers 401 instead of redirecting.
            Assert.Equal(401, _site.Get("/Home/Index", ajax: true).Status);
        }

        /// <summary>
        /// PIN check and change, and the safe PIN check that compares the user's tax number.
        /// </summary>
        [Fact]
        public void PinIsCheckedAndChangedAndTheSafePinNeedsTheUsersTaxNumber()
        {
            DOUtilizador utilizador;
            // A tax number is given so VerificarSafePin has one to compare.
            var card = Utilizador("5566", out utilizador, nif: "123456789");
            var cookie = PortalCookie(Login(card, "5566"));

            Assert.False((bool)Json(_site.Post("/Account/VerificarPin", "password=9999", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Account/VerificarPin", "password=5566", cookie: cookie))["Ok"]);
            // AlterarPin takes the new PIN twice, both fields equal.
            Assert.True((bool)Json(_site.Post("/Account/AlterarPin", "PasswordNova1=7788&PasswordNova2=7788", cookie: cookie))["Ok"]);
            // A fresh sign-in with the new PIN gets a cookie; the earlier cookie stays in use for
            // the calls below.
            Assert.NotNull(PortalCookie(Login(card, "7788")));

            // The cc value is the same in both calls, so only the tax number decides: 999999999 is
            // refused, the user's 123456789 accepted.
            Assert.False((bool)Json(_site.Post("/Account/VerificarSafePin", "ncontribuinte=999999999&cc=12345678ZZ4", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Account/VerificarSafePin", "ncontribuinte=123456789&cc=12345678ZZ4", cookie: cookie))["Ok"]);
        }

        /// <summary>
        /// The user's picture, the card's QR code, any URL's QR code and the school logo are
        /// answered with their content types.
        /// </summary>
        [Fact]
        public void ProfileImagesAndQrCodesAnswerTheirFiles()
        {
            DOUtilizador utilizador;
            var card = Utilizador("3344", out utilizador);
            var cookie = PortalCookie(Login(card, "3344"));

            // With id=0 an SVG image is answered rather than a stored photo.
            var semFoto = _site.Get("/Account/GetImagem?id=0", cookie: cookie);
            Assert.Contains("Content-Type: image/svg+xml", semFoto.Headers);
            var qr = _site.Get("/Account/CartaoQRCode", cookie: cookie);
            Assert.Contains("Content-Type: image/jpeg", qr.Headers);
            // More than 100 bytes shows an actual image came back, not an empty body under the
            // right header.
            Assert.True(qr.Body.Length > 100);
            Assert.Contains("Content-Type: image/jpeg", _site.Get("/Account/GenerateQRCode?url=http://localhost/", cookie: cookie).Headers);
            // After these requests a DOUtilizadorToken row keyed by the user's ID exists.
            Assert.NotNull(App.DB2.FindByKey<DOUtilizadorToken>(utilizador.ID));
            // Home/Escola needs a school row; one is inserted only when DOEscola.Get finds none,
            // so an existing school is reused.
            if (DOEscola.Get() == null) Assert.True(App.DB2.Insert(new DOEscola { Nome = "Escola", Principal = true }).Ok);
            // Asked without a cookie, it still answers an SVG.
            Assert.Contains("Content-Type: image/svg+xml", _site.Get("/Home/Escola").Headers);
            Assert.Contains("Aluno Portal", _site.Get("/Account/Profile", cookie: cookie).Body);
        }

        /// <summary>
        /// Client scripts carry enums, parameters and resources; version and update info are
        /// answered; the dotless function ie8-rotate is called directly.
        /// </summary>
        [Fact]
        public void ClientScriptsCarryEnumsParametersAndResources()
        {
            Assert.Contains("quabelor.enums.AppIDs", _site.Get("/EnumsCasa/GetQuabelorEnums?language=pt-PT").Body);
            Assert.Contains("quabelor.geral.parameters = {ValidateTransactionToken:true", _site.Get("/ParametersCasa/GERAL").Body);
            Assert.Contains("\"Saldo\":\"Saldo\"", _site.Get("/ResourcesCasa/Index?language=pt-PT").Body);
            // GetVersion answers VersionInfo.Versao as a JSON string, quotes included.
            Assert.Equal("\"" + VersionInfo.Versao + "\"", _site.Get("/PortalServerInfo/GetVersion").Body);
            var update = Json(_site.Get("/PortalServerInfo/GetUpdateInfo"));
            Assert.Equal(VersionInfo.Versao, (string)update["Version"]);
            Assert.Equal("ValnotraSIGEPortal", (string)update["UpdateFolder"]);

            // GetFunctions maps names to function types; the ie8-rotate type is made with
            // Activator and called with a dotless Env and a Number node of degrees.
            var rotate = (Function)Activator.CreateInstance(new global::JalroDex.UtilPlugins().GetFunctions()["ie8-rotate"]);
            // At 90 degrees the filter holds M11 = 0, the rotation matrix's cosine term; commas
            // become dots first, so a comma-decimal culture does not change the text.
            Assert.Contains("M11 = 0", rotate.Call(new Env(), new Node[] { new Number(90) }).ToString().Replace(",", "."));
            // At 0 degrees nothing is written.
            Assert.Equal("", rotate.Call(new Env(), new Node[] { new Number(0) }).ToString());
        }

        /// <summary>
        /// Starting the portal stores the version, marks the data migration done and blanks the
        /// data of soft-deleted users.
        /// </summary>
        [Fact]
        public void StartUpStoresTheVersionAndRemovesTheRemovedUsersData()
        {
            var removido = new DOUtilizador { Nome = "Removido", NContribuinte = "123456789" };
            Assert.True(App.DB2.Insert(removido).Ok);
            // SoftDelete leaves the row in tblUtilizador, which NomeRemovido reads directly.
            Assert.True(App.DB2.SoftDelete(removido).Ok);
            // With both keys gone, the next start treats the version and the migration as not yet
            // done.
            App.DB2.Execute("delete from corConfigParam where Chave in ('VersaoSite', 'RGPDMigrado')", null);
            // A second portal instance is started and disposed only to run its start-up on the
            // prepared rows; the fixture's site plays no part.
            using (new PortalSite(false, "JalroDex", "/PortalServerInfo/GetVersion"))
            {
                Assert.Equal(VersionInfo.Versao, DOConfigParam.GetStringValue("VersaoSite"));
                Assert.Equal("True", DOConfigParam.GetStringValue("RGPDMigrado"));
                // The removed user's name becomes 'Utilizador ' plus its ID, with an empty tax
                // number.
                Assert.Equal("Utilizador " + removido.ID, NomeRemovido(removido.ID));
            }
        }

        /// <summary>
        /// An unknown token never signs in, the AMA check reports its errors, a stored token signs
        /// in, and Shibboleth mode redirects login and logout.
        /// </summary>
        [Fact]
        public void SignInByTokenAndOutsideTokensRefusedAndShibbolethRedirects()
        {
            DOUtilizador utilizador;
            var card = Utilizador("9090", out utilizador);
            // An unknown token on Login shows the form without a cookie.
            var inovar = _site.Get("/Account/Login?token=qualquer");
            Assert.Null(PortalCookie(inovar));
            Assert.Contains("login-form", inovar.Body);
            // VerificaAMA reports an empty token, an error passed in the data, and an access token
            // it cannot confirm as Ok false.
            Assert.Contains("Token vazio", _site.Post("/Account/VerificaAMA", "dados=").Body);
            Assert.Contains("access_denied", _site.Post("/Account/VerificaAMA", "dados=" + HttpUtility.UrlEncode("error=access_denied")).Body);
            Assert.Contains("\"Ok\":false", _site.Post("/Account/VerificaAMA", "dados=" + HttpUtility.UrlEncode("access_token=x")).Body);

            // An unknown token on SignIn gives no cookie.
            Assert.Null(PortalCookie(_site.Get("/Account/SignIn?token=desconhecido")));
            // The stored token has '+' where the request below sends an encoded space; the 302 and
            // the cookie show the two are matched.
            Assert.True(App.DB2.Insert(new DOUtilizadorToken { refutilizador = utilizador.ID, token = "t+" + utilizador.ID, created = DateTime.Now }).Ok);
            var porToken = _site.Get("/Account/SignIn?token=t%20" + utilizador.ID);
            Assert.Equal(302, porToken.Status);
            var cookie = PortalCookie(porToken);
            // Once signed in, Login redirects straight to Home/Index instead of showing the form.
            Assert.Contains("Location: /Home/Index", _site.Get("/Account/Login", cookie: cookie).Headers);

            // The Windows user name is what a Shibboleth uid would be matched with.
            utilizador.WindowsUserName = "aluno" + utilizador.ID;
            Assert.True(App.DB2.Save(utilizador).Ok);
            // Shibboleth authentication is on for this block only; finally turns it off whatever
            // fails.
            DOConfigParam.SaveParam("AutenticacaoShibboleth", "1");
            try
            {
                // In this mode the login page sends the browser to Secure/Index.
                Assert.Contains("Location: /Secure/Index", _site.Get("/Account/Login").Headers);
                // Mono's ServerVariables holds its standard variables and the request headers only (never a web server
                // module's own, such as Shibboleth's uid), so Secure/Index finds no user here and answers nothing.
                var shibboleth = _site.Get("/Secure/Index?uid=" + utilizador.WindowsUserName);
                Assert.Equal("", shibboleth.Body);
                Assert.Null(PortalCookie(shibboleth));
                // With a portal cookie, ShibbolethSso goes on to Home/Index, and logout goes
                // through the Shibboleth logout path instead of the site root.
                Assert.Contains("Location: /Home/Index", _site.Get("/Secure/ShibbolethSso", cookie: cookie).Headers);
                Assert.Contains("Location: /secure/Shibboleth.sso/Logout", _site.Get("/Account/Logout", cookie: cookie).Headers);
            }
            finally { DOConfigParam.SaveParam("AutenticacaoShibboleth", "0"); }
        }

        /// <summary>
        /// An Inovar user is handed to the external system with one session token, which SSO/Login
        /// exchanges for the user's Processo only with the configured API key.
        /// </summary>
        [Fact]
        public void SsoHandsAnInovarUserOverByOneTokenAndRefusesAWrongKey()
        {
            DOUtilizador utilizador;
            var card = Utilizador("8080", out utilizador);
            // Only the Inovar type is handed over; Processo differs from the ID, so the value
            // checked below is plainly the Processo.
            utilizador.Tipo = SIGE.Business.Enums.UtilizadorGrupoTipos.Inovar;
            utilizador.Processo = utilizador.ID + 1000;
            Assert.True(App.DB2.Save(utilizador).Ok);
            // UrlSistemaSSO and ApiKeySSO are set and left set; the hand-over URL is built from
            // the first and the exchange is checked against the second.
            DOConfigParam.SaveParam("UrlSistemaSSO", "https://inovar.example/sige");
            DOConfigParam.SaveParam("ApiKeySSO", "chave-do-sso-dos-testes");
            var cookie = PortalCookie(Login(card, "8080"));

            // The hand-over is asked twice and only the second body is read; the count below shows
            // two calls leave one session token row for the user.
            _site.Get("/SSO/RedirecToExternalSystem", cookie: cookie);
            var handover = _site.Get("/SSO/RedirecToExternalSystem", cookie: cookie).Body;
            // The token is the segment after #/homesige/ in the page's external URL, hex digits
            // and hyphens; an empty group means no such URL was found.
            var token = Regex.Match(handover, "https://inovar\\.example/sige/app/index\\.html#/homesige/([0-9a-f-]+)\\?tokenInovar=").Groups[1].Value;
            Assert.NotEqual("", token);
            Assert.Equal(1, App.DB2.Query<DOSessionToken>().Where("refUtilizador = @ID").Parameters(new { utilizador.ID }).Count());

            // A POST with a wrong key answers an empty JSON string; a GET with it fails with 500,
            // and the error page shows no Processo.
            Assert.Equal("\"\"", _site.Post("/SSO/Login", "ApiKey=errada&Token=" + token).Body);
            var errada = _site.Get("/SSO/Login?ApiKey=errada&Token=" + token);
            Assert.Equal(500, errada.Status);
            Assert.DoesNotContain("Processo", errada.Body);
            // A POST with this key also answers an empty JSON string.
            Assert.Equal("\"\"", _site.Post("/SSO/Login", "ApiKey=YOUR_SSO_API_KEY&Token=" + token).Body);
            // A GET with the configured key and the issued token answers JSON whose Processo is
            // the user's.
            Assert.Equal(utilizador.Processo, (long)Json(_site.Get("/SSO/Login?ApiKey=chave-do-sso-dos-testes&Token=" + token))["Processo"]);
            // A token never issued gets an empty body.
            Assert.Equal("", _site.Get("/SSO/Login?ApiKey=chave-do-sso-dos-testes&Token=outro").Body);
            // LogOut with a wrong key answers nothing; with the right one it allows any origin.
            Assert.Equal("", _site.Get("/SSO/LogOut?ApiKey=errada", cookie: cookie).Body);
            Assert.Contains("Access-Control-Allow-Origin: *", _site.Get("/SSO/LogOut?ApiKey=chave-do-sso-dos-testes", cookie: cookie).Headers);

            DOUtilizador naoInovar;
            var outro = Utilizador("8181", out naoInovar);
            // A user of another type is sent back to Home/Index by script instead of to the
            // external system.
            Assert.Contains("window.location = '/Home/Index'", _site.Get("/SSO/RedirecToExternalSystem", cookie: PortalCookie(Login(outro, "8181"))).Body);

            // ChangePassword refuses a wrong apiKey with an error text, CheckPassword with False.
            Assert.Equal("Error: Bad api key.", _site.Post("/Account/ChangePassword", "login=" + card + "&password=nova12345&apiKey=errada", cookie: cookie).Body);
            Assert.Equal("False", _site.Get("/Account/CheckPassword?login=" + card + "&password=8080&apiKey=errada", cookie: cookie).Body);
            // The key as written, "<API_KEY>", is markup to ASP.NET's request validation: refused before the action runs.
            var chave = _site.Post("/Account/ChangePassword", "login=" + card + "&password=nova12345&apiKey=%3CAPI_KEY%3E", cookie: cookie);
            Assert.Equal(500, chave.Status);
            Assert.Contains("potentially dangerous", chave.Body);
            // None of these calls set a password, so Password is still null.
            Assert.Null(DOUtilizador.GetById(utilizador.ID).Password);
        }

        /// <summary>
        /// Profile changes are saved and logged in DODadosUtilizador, and actions naming another
        /// user leave that user unchanged.
        /// </summary>
        [Fact]
        public void ProfileChangesAreLoggedAndAnotherUsersAccountIsIgnored()
        {
            DOUtilizador utilizador, outro;
            var card = Utilizador("7070", out utilizador);
            Utilizador("7171", out outro);
            var cookie = PortalCookie(Login(card, "7070"));

            Assert.True((bool)Json(_site.Post("/Account/AlterarEmail", "novoEmail=aluno@escola.pt&accountType=Utilizador", cookie: cookie))["Ok"]);
            Assert.Equal("aluno@escola.pt", DOUtilizador.GetById(utilizador.ID).Email);
            // The limit is posted as 7.5 with a dot and stored as 7.5m.
            Assert.True((bool)Json(_site.Post("/Account/AlterarLimiteDiario", "userId=" + utilizador.ID + "&novoLimiteDiario=7.5", cookie: cookie))["Ok"]);
            Assert.Equal(7.5m, DOUtilizador.GetById(utilizador.ID).LimiteDiario);
            var registos = App.DB2.Query<DODadosUtilizador>().Where("refUtilizador = @ID").Parameters(new { utilizador.ID }).ToList();
            Assert.Contains(registos, r => r.Tipo == "Email" && r.Valor == "aluno@escola.pt");
            // The log keeps the value as text in the site's culture, 7,5 with a comma; the culture
            // test shows a portal-culture cookie giving 2.5.
            Assert.Contains(registos, r => r.Tipo == "LimiteDiario" && r.Valor == "7,5");
            Assert.True((bool)Json(_site.Post("/Account/AlterarEncEducacao", "Email=ee@escola.pt", cookie: cookie))["Ok"]);
            Assert.Equal("ee@escola.pt", DOUtilizador.GetById(utilizador.ID).Email);

            // Setting the other user's limit answers Ok false and leaves it null.
            Assert.False((bool)Json(_site.Post("/Account/AlterarLimiteDiario", "userId=" + outro.ID + "&novoLimiteDiario=1", cookie: cookie))["Ok"]);
            Assert.Null(DOUtilizador.GetById(outro.ID).LimiteDiario);
            // Changing to the other user only redirects home, with no new cookie.
            var trocar = _site.Get("/Account/ChangeUser?utilizadorID=" + outro.ID, cookie: cookie);
            Assert.Contains("Location: /Home/Index\n", trocar.Headers);
            Assert.Null(PortalCookie(trocar));
            // The partial for that user answers 200 but without the sg-dependente markup.
            var dependente = _site.Get("/Account/_Dependente?userID=" + outro.ID, ajax: true, cookie: cookie);
            Assert.Equal(200, dependente.Status);
            Assert.DoesNotContain("sg-dependente", dependente.Body);

            var alerta = new DOUtilizadorAlerta { refUtilizador = utilizador.ID, Assunto = "Aviso", Texto = "Texto", Data = DateTime.Now };
            Assert.True(App.DB2.Insert(alerta).Ok);
            // DismissAlerta marks the user's alert as read; an ID with no alert answers Ok false.
            Assert.True((bool)Json(_site.Post("/Account/DismissAlerta", "id=" + alerta.ID, cookie: cookie))["Ok"]);
            Assert.True(App.DB2.FindByKey<DOUtilizadorAlerta>(alerta.ID).Lida);
            Assert.False((bool)Json(_site.Post("/Account/DismissAlerta", "id=-1", cookie: cookie))["Ok"]);
        }

        /// <summary>
        /// A customer signs in by tax number (type 4) and, with no user chosen, is sent to
        /// Transactions until it changes to its dependant.
        /// </summary>
        [Fact]
        public void ACustomerWithoutAnAccountSelectedLandsOnTransactionsAndChangesToADependant()
        {
            // The PIN is stored as SHA-512 of 4321 with a salt from GenerateSalt(16), the form the
            // type 4 sign-in below accepts.
            var salt = global::QuabeLor.Core.Utils.SecurityUtils.GenerateSalt(16);
            // A random nine-digit tax number keeps the customer new in the shared database.
            var nif = Numbers.Next(100000000, 999999999).ToString();
            var cliente = new DOTerceiro { Nome = "Cliente Portal", NIF = nif, Cliente = true, Salt = salt,
                                           Pin = global::QuabeLor.Core.Utils.SecurityUtils.CalculateSha(global::QuabeLor.Core.Enums.SHA.Sha512, "4321", salt) };
            Assert.True(App.DB2.Insert(cliente).Ok);
            DOUtilizador dependente;
            Utilizador("6060", out dependente);
            // refTerceiro links the user to the customer, making it the customer's dependant.
            dependente.refTerceiro = cliente.ID;
            Assert.True(App.DB2.Save(dependente).Ok);

            var cookie = PortalCookie(Login(nif, "4321", type: 4));
            Assert.NotNull(cookie);
            // With no user chosen the home page redirects to Transactions, and as AJAX it fails
            // with 500.
            Assert.Contains("Location: /Transactions", _site.Get("/Home/Index", cookie: cookie).Headers);
            Assert.Equal(500, _site.Get("/Home/Index", ajax: true, cookie: cookie).Status);
            // ChangeUser to the dependant redirects with its ID and issues a new cookie, which the
            // next request uses.
            var trocar = _site.Get("/Account/ChangeUser?utilizadorID=" + dependente.ID, cookie: cookie);
            Assert.Contains("Location: /Home/Index?utilizadorID=" + dependente.ID, trocar.Headers);
            var home = _site.Get("/Home/Index", cookie: PortalCookie(trocar));
            Assert.Equal(200, home.Status);
            Assert.Contains("Cliente Portal", home.Body);

            // Home/Error answers 200 with a fragment, no full HTML page, and needs no cookie.
            var erro = _site.Get("/Home/Error");
            Assert.Equal(200, erro.Status);
            Assert.DoesNotContain("<html", erro.Body);
        }

        /// <summary>
        /// The back office's operator cookie opens the Apps area on this host but not the portal, a
        /// portal cookie does not open Apps, and the portal-culture cookie changes how numbers are
        /// logged.
        /// </summary>
        [Fact]
        public void TheBackOfficeSignsInApartAndThePortalsCultureCookieIsObeyed()
        {
            DOOperador operador;
            var operadorCard = SignInTests.Operador("4455", out operador);
            var backOffice = SignInTests.Login(_site, operadorCard, "4455");
            // The back office cookie is AUTH plus SysIDSemEspacos, a different name from the
            // portal's .ASPXAUTH cookie, so the two sign-ins stay apart.
            var match = Regex.Match(backOffice.Headers, "^Set-Cookie: (AUTH" + Regex.Escape(DOLicenca.SysIDSemEspacos()) + "=[^;]+)", RegexOptions.Multiline);
            Assert.True(match.Success, backOffice.Headers);
            var operadorCookie = match.Groups[1].Value;
            Assert.Contains("Location: /Apps/Home/MenuPrincipal", _site.Get("/Apps/Home/Index", cookie: operadorCookie).Headers);
            var menu = _site.Get("/Apps/Home/MenuPrincipal", cookie: operadorCookie);
            Assert.True(menu.Status == 200 && menu.Body.Contains("class=\"menu-principal\""), menu.ToString());
            var licenca = _site.Get("/Apps/Home/CheckLicense", cookie: operadorCookie);
            Assert.True(licenca.Status == 200 && licenca.Headers.Contains("application/json"), licenca.ToString());
            // The operator cookie means nothing to the portal, which redirects to its login.
            Assert.Contains("Location: /Account/Login", _site.Get("/Home/Index", cookie: operadorCookie).Headers);

            DOUtilizador utilizador;
            var card = Utilizador("3030", out utilizador);
            var cookie = PortalCookie(Login(card, "3030"));
            // A portal cookie on an Apps action gets a redirect.
            Assert.Equal(302, _site.Get("/Apps/Home/CheckLicense", cookie: cookie).Status);

            // portal-culture=2 is sent as a second cookie; with it the logged limit is 2.5 with a
            // dot, where the default culture wrote 7,5.
            Assert.True((bool)Json(_site.Post("/Account/AlterarLimiteDiario", "userId=" + utilizador.ID + "&novoLimiteDiario=2.5", cookie: cookie + "; portal-culture=2"))["Ok"]);
            Assert.True(App.DB2.Query<DODadosUtilizador>().Where("refUtilizador = @ID and Valor = '2.5'").Parameters(new { utilizador.ID }).Any());
        }

        /// <summary>
        /// Runs start-up duties on an MvcApplication made directly, reaching its non-public members
        /// by reflection: the schedule migration merges duplicates, the minute timer posts deferred
        /// stock, and the update host is tried once a day.
        /// </summary>
        [Fact]
        public void TheStartsMigrationsAndTimerKeepTheirDataAndTheUpdateHostIsToldOnceADay()
        {
            var app = new global::JalroDex.MvcApplication();
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // A random schedule ID keeps these rows apart from any others.
            var schedule = Numbers.Next(1, int.MaxValue);
            // Two rows for the same product and schedule, and below a price tier pointing at the
            // second.
            var valido = new DOEncomendaScheduleProduto { refProduto = 7, refEncomendaSchedule = schedule };
            var repetido = new DOEncomendaScheduleProduto { refProduto = 7, refEncomendaSchedule = schedule };
            Assert.True(App.DB2.Insert(valido).Ok && App.DB2.Insert(repetido).Ok);
            var escalao = new DOEncomendaScheduleEscalao { refEncomendaScheduleProduto = repetido.ID };
            Assert.True(App.DB2.Insert(escalao).Ok);
            // The migration is called with the version string 3.6.1.468.
            typeof(global::JalroDex.MvcApplication).GetMethod("MigrateEncomendasSchedule", flags).Invoke(app, new object[] { "3.6.1.468" });
            // The tier now points at the first row, the duplicate is deleted and the first row
            // stays.
            Assert.Equal(valido.ID, App.DB2.FindByKey<DOEncomendaScheduleEscalao>(escalao.ID).refEncomendaScheduleProduto);
            Assert.Null(App.DB2.FindByKey<DOEncomendaScheduleProduto>(repetido.ID));
            Assert.NotNull(App.DB2.FindByKey<DOEncomendaScheduleProduto>(valido.ID));

            // A product with deferred posting and 10 in stock, sold twice on a closed document.
            var produto = new DOProduto { Descricao = "Deferido", LancamentoDeferido = true, Stock = 10 };
            Assert.True(App.DB2.Insert(produto).Ok);
            var documento = new DODocumento { Status = SIGE.Business.Logica.Documentos.Bases.DocOperations.Fechado, Data = DateTime.Now };
            Assert.True(App.DB2.Insert(documento).Ok);
            Assert.True(App.DB2.Insert(new DODocumentoLinha { refDocumento = documento.ID, refProduto = produto.ID, Quant = 2 }).Ok);
            // This instance never ran its start, so the private timer field is given a timer
            // before the handler is called with a null sender and null arguments.
            typeof(global::JalroDex.MvcApplication).GetField("timerMinuto", flags).SetValue(app, new System.Timers.Timer(60000));
            typeof(global::JalroDex.MvcApplication).GetMethod("TimerMinuto_Elapsed", flags).Invoke(app, new object[] { null, null });
            // The handler takes the sale off the stock: 10 - 2 = 8.
            Assert.Equal(8, App.DB2.FindByKey<DOProduto>(produto.ID).Stock);

            // The update host (updates.example) is not reachable here: nothing is stored, and the day's one try is spent.
            App.DB2.Execute("delete from corConfigParam where Chave = 'UrlDoSite'", null);
            // With UrlDoSite deleted, InformaURL tries the update host.
            global::JalroDex.ComunicacaoUpdate.InformaURL("http://escola.example/");
            // Read with an empty default, the setting is still empty.
            Assert.Equal("", DOConfigParam.GetStringValue("UrlDoSite", null, ""));
            // The private static DataUltimaTentativa holds when the last try was made; its date is
            // today, so the day's try is used.
            var tentativa = (DateTime?)typeof(global::JalroDex.ComunicacaoUpdate).GetField("DataUltimaTentativa", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            Assert.Equal(DateTime.Today, tentativa.Value.Date);
        }

        /// <summary>The name and tax number of a removed (soft-deleted) user, which the data layer does not read.</summary>
        static string NomeRemovido(long id)
        {
            // Reads straight from PostgreSQL through Npgsql on the default connection string,
            // since the data layer does not return soft-deleted rows.
            using (var c = new Npgsql.NpgsqlConnection(App.DefaultConnectionString))
            {
                c.Open();
                // Name and tax number are joined by '|', with a null tax number as empty text.
                using (var cmd = new Npgsql.NpgsqlCommand("select Nome || '|' || coalesce(NContribuinte, '') from tblUtilizador where UtilizadorID = @id", c))
                {
                    cmd.Parameters.AddWithValue("id", id);
                    // TrimEnd drops the bar when the tax number is empty, e.g. 'Utilizador 42|'
                    // becomes 'Utilizador 42'.
                    return ((string)cmd.ExecuteScalar()).TrimEnd('|');
                }
            }
        }
    }

    /// <summary>The README's start command of the users' portal: the site on port 8081.</summary>
    [Collection("Database")]
    public class JalroDexStartTests
    {
        /// <summary>
        /// Runs the start script in bash from the repository root and expects the login page on
        /// port 8081, with other pages answering the no-licence message.
        /// </summary>
        [Fact]
        public void StartCommandServesTheLoginPageAndGuardsTheRestBehindTheLicence()
        {
            // Walks up from the test binaries' folder to the one holding SIGE.sln, the repository
            // root.
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            // Output and errors are redirected, so the script writes nothing to the test's
            // console.
            var script = Process.Start(new ProcessStartInfo("bash", "JalroDex/start-site.sh")
            {
                WorkingDirectory = repo.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            try
            {
                string page = null;
                // Up to 90 tries, 2 seconds apart (about 3 minutes), stopping early once the page
                // is read or the script has exited.
                for (int i = 0; i < 90 && page == null && !script.HasExited; i++)
                {
                    Thread.Sleep(2000);
                    // A WebException means nothing answers yet, and the loop tries again.
                    try
                    {
                        using (var client = new WebClient { Encoding = Encoding.UTF8 })
                            page = client.DownloadString("http://localhost:8081/Account/Login");
                    }
                    catch (WebException) { }
                }
                Assert.NotNull(page);
                Assert.Contains("login-form", page);
                // GetUpdateInfo, unlike the login page, answers the licence message, HTML-encoded
                // in the page.
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    Assert.Contains(HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), client.DownloadString("http://localhost:8081/PortalServerInfo/GetUpdateInfo"));
            }
            finally
            {
                // The nginx the script starts writes its PID here; it is killed first, then the
                // script has 20 seconds to exit before it is killed too.
                var pid = "/tmp/sige-jalrodex-nginx/nginx.pid";
                if (File.Exists(pid)) Process.Start("kill", File.ReadAllText(pid).Trim()).WaitForExit();
                if (!script.WaitForExit(20000)) script.Kill();
            }
        }
    }
}
