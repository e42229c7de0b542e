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
    /// <summary>The users' portal (007_JalroDex/Site) hosted in-process, its licence filter removed for the jobs it guards.</summary>
    [Collection("Database")]
    public class JalroDexTests : IClassFixture<JalroDexTests.Site>
    {
        public class Site : PortalSite { public Site() : base(false, "007_JalroDex", "/PortalServerInfo/GetVersion") { } }

        static readonly Random Numbers = new Random();
        readonly Site _site;
        public JalroDexTests(Site site) { _site = site; }

        /// <summary>A user with a card and a plain-text PIN; returns the card number.</summary>
        internal static long Utilizador(string pin, out DOUtilizador utilizador, string nif = null)
        {
            utilizador = new DOUtilizador { Nome = "Aluno " + Guid.NewGuid().ToString("N"), NomeCompleto = "Aluno Portal", Pin = pin, NContribuinte = nif, BI = "12345678" };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            long cardNumber = Numbers.Next(100000000, int.MaxValue);
            Assert.True(App.DB2.Insert(new DOCartao { refUtilizador = utilizador.ID, CardNumber = cardNumber }).Ok);
            return cardNumber;
        }

        internal static string PortalCookie(Response response)
        {
            var match = Regex.Match(response.Headers, "^Set-Cookie: (\\.ASPXAUTH" + Regex.Escape(DOLicenca.SysIDSemEspacos()) + "=[^;]+)", RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value : null;
        }

        Response Login(object user, string password, int type = 1)
        {
            return _site.Post("/Account/Login?returnUrl=", "Type=" + type + "&User=" + user + "&Password=" + HttpUtility.UrlEncode(password));
        }

        static JObject Json(Response r)
        {
            try { return JObject.Parse(r.Body); }
            catch (Newtonsoft.Json.JsonReaderException) { throw new Exception(r.ToString()); }
        }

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
            Assert.True(resposta.Body.StartsWith("["), resposta.ToString());
            var contas = JArray.Parse(resposta.Body);
            Assert.Equal("Eu", (string)contas[0]["Name"]);

            var logout = _site.Get("/Account/Logout", cookie: cookie);
            Assert.Contains("Location: /\n", logout.Headers);
            Assert.Matches("Set-Cookie: \\.ASPXAUTH" + Regex.Escape(DOLicenca.SysIDSemEspacos()) + "=;.*expires=", logout.Headers);
        }

        [Fact]
        public void AWrongPinIsRefusedAndRecordedAndFiveRefusalsBlockTheCard()
        {
            DOUtilizador utilizador;
            var card = Utilizador("1357", out utilizador);
            var wrong = Login(card, "0000");
            Assert.Equal(200, wrong.Status);
            Assert.Null(PortalCookie(wrong));
            Assert.Contains(HttpUtility.HtmlEncode("Número de cartão ou PIN errado"), wrong.Body);
            Assert.True(App.DB2.Query<DOAcessoPortalInvalido>().Where("Utilizador = @Card").Parameters(new { Card = card.ToString() }).Any());

            for (int i = 0; i < 4; i++) Login(card, "0000");
            var blocked = Login(card, "1357");
            Assert.Null(PortalCookie(blocked));
            Assert.Contains("login-form", blocked.Body);
        }

        [Fact]
        public void RequestsActAsThePortalUserAnonymousOrUnauthorized()
        {
            DOUtilizador utilizador;
            var card = Utilizador("1122", out utilizador);
            var cookie = PortalCookie(Login(card, "1122"));

            var home = _site.Get("/Home/Index", cookie: cookie);
            Assert.True(200 == home.Status, home.ToString());
            Assert.Contains("Aluno Portal", home.Body);

            var anonymous = _site.Get("/Home/Index", cookie: ".ASPXAUTH" + DOLicenca.SysIDSemEspacos() + "=estragado");
            Assert.Equal(302, anonymous.Status);
            Assert.Contains("Location: /Account/Login?ReturnUrl=%2fHome%2fIndex", anonymous.Headers);

            Assert.Equal(401, _site.Get("/Home/Index", ajax: true).Status);
        }

        [Fact]
        public void PinIsCheckedAndChangedAndTheSafePinNeedsTheUsersTaxNumber()
        {
            DOUtilizador utilizador;
            var card = Utilizador("5566", out utilizador, nif: "123456789");
            var cookie = PortalCookie(Login(card, "5566"));

            Assert.False((bool)Json(_site.Post("/Account/VerificarPin", "password=9999", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Account/VerificarPin", "password=5566", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Account/AlterarPin", "PasswordNova1=7788&PasswordNova2=7788", cookie: cookie))["Ok"]);
            Assert.NotNull(PortalCookie(Login(card, "7788")));

            Assert.False((bool)Json(_site.Post("/Account/VerificarSafePin", "ncontribuinte=999999999&cc=12345678ZZ4", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Account/VerificarSafePin", "ncontribuinte=123456789&cc=12345678ZZ4", cookie: cookie))["Ok"]);
        }

        [Fact]
        public void ProfileImagesAndQrCodesAnswerTheirFiles()
        {
            DOUtilizador utilizador;
            var card = Utilizador("3344", out utilizador);
            var cookie = PortalCookie(Login(card, "3344"));

            var semFoto = _site.Get("/Account/GetImagem?id=0", cookie: cookie);
            Assert.Contains("Content-Type: image/svg+xml", semFoto.Headers);
            var qr = _site.Get("/Account/CartaoQRCode", cookie: cookie);
            Assert.Contains("Content-Type: image/jpeg", qr.Headers);
            Assert.True(qr.Body.Length > 100);
            Assert.Contains("Content-Type: image/jpeg", _site.Get("/Account/GenerateQRCode?url=http://localhost/", cookie: cookie).Headers);
            Assert.NotNull(App.DB2.FindByKey<DOUtilizadorToken>(utilizador.ID));
            if (DOEscola.Get() == null) Assert.True(App.DB2.Insert(new DOEscola { Nome = "Escola", Principal = true }).Ok);
            Assert.Contains("Content-Type: image/svg+xml", _site.Get("/Home/Escola").Headers);
            Assert.Contains("Aluno Portal", _site.Get("/Account/Profile", cookie: cookie).Body);
        }

        [Fact]
        public void ClientScriptsCarryEnumsParametersAndResources()
        {
            Assert.Contains("quabelor.enums.AppIDs", _site.Get("/EnumsCasa/GetQuabelorEnums?language=pt-PT").Body);
            Assert.Contains("quabelor.geral.parameters = {ValidateTransactionToken:true", _site.Get("/ParametersCasa/GERAL").Body);
            Assert.Contains("\"Saldo\":\"Saldo\"", _site.Get("/ResourcesCasa/Index?language=pt-PT").Body);
            Assert.Equal("\"0.0.0.0\"", _site.Get("/PortalServerInfo/GetVersion").Body);

            var rotate = (Function)Activator.CreateInstance(new global::JalroDex.UtilPlugins().GetFunctions()["ie8-rotate"]);
            Assert.Contains("M11 = 0", rotate.Call(new Env(), new Node[] { new Number(90) }).ToString().Replace(",", "."));
            Assert.Equal("", rotate.Call(new Env(), new Node[] { new Number(0) }).ToString());
        }

        [Fact]
        public void StartUpStoresTheVersionAndRemovesTheRemovedUsersData()
        {
            var removido = new DOUtilizador { Nome = "Removido", NContribuinte = "123456789" };
            Assert.True(App.DB2.Insert(removido).Ok);
            Assert.True(App.DB2.SoftDelete(removido).Ok);
            App.DB2.Execute("delete from corConfigParam where Chave in ('VersaoSite', 'RGPDMigrado')", null);
            using (new PortalSite(false, "007_JalroDex", "/PortalServerInfo/GetVersion"))
            {
                Assert.Equal("0.0.0.0", DOConfigParam.GetStringValue("VersaoSite"));
                Assert.Equal("True", DOConfigParam.GetStringValue("RGPDMigrado"));
                Assert.Equal("Utilizador " + removido.ID, NomeRemovido(removido.ID));
            }
        }

        /// <summary>The name and tax number of a removed (soft-deleted) user, which the data layer does not read.</summary>
        static string NomeRemovido(long id)
        {
            using (var c = new Npgsql.NpgsqlConnection(App.DefaultConnectionString))
            {
                c.Open();
                using (var cmd = new Npgsql.NpgsqlCommand("select Nome || '|' || coalesce(NContribuinte, '') from tblUtilizador where UtilizadorID = @id", c))
                {
                    cmd.Parameters.AddWithValue("id", id);
                    return ((string)cmd.ExecuteScalar()).TrimEnd('|');
                }
            }
        }
    }

    /// <summary>The README's start command of the users' portal: the site on port 8081.</summary>
    [Collection("Database")]
    public class JalroDexStartTests
    {
        [Fact]
        public void StartCommandServesTheLoginPageAndGuardsTheRestBehindTheLicence()
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            var script = Process.Start(new ProcessStartInfo("bash", "007_JalroDex/start-site.sh")
            {
                WorkingDirectory = repo.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            try
            {
                string page = null;
                for (int i = 0; i < 90 && page == null && !script.HasExited; i++)
                {
                    Thread.Sleep(2000);
                    try
                    {
                        using (var client = new WebClient { Encoding = Encoding.UTF8 })
                            page = client.DownloadString("http://localhost:8081/Account/Login");
                    }
                    catch (WebException) { }
                }
                Assert.NotNull(page);
                Assert.Contains("login-form", page);
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    Assert.Contains(HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), client.DownloadString("http://localhost:8081/PortalServerInfo/GetUpdateInfo"));
            }
            finally
            {
                var pid = "/tmp/sige-jalrodex-nginx/nginx.pid";
                if (File.Exists(pid)) Process.Start("kill", File.ReadAllText(pid).Trim()).WaitForExit();
                if (!script.WaitForExit(20000)) script.Kill();
            }
        }
    }
}
