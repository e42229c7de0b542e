/*
 * Runs the portal site through PortalSite in two test classes of the "Database" collection: one
 * keeps the licence filter and checks what it answers in place of the guarded actions, the other
 * removes it and drives the administration jobs, error pages, version, server info and templates.
 * Each class gets one site from IClassFixture, shared by all its facts, so files written under
 * Root and rows written to the database stay between facts. Requests run in the site's own domain,
 * while Scalar reads the database directly from the test's domain.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;
using Npgsql;
using SIGE.Business;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The site as it runs here: no licence, so the licence check answers in place of the guarded actions.</summary>
    [Collection("Database")]
    public class PortalLicenceTests : IClassFixture<PortalLicenceTests.Site>
    {
        /// <summary>
        /// Passing true keeps the global CheckLicenseAttribute filter in place after the warm-up
        /// request.
        /// </summary>
        public class Site : PortalSite { public Site() : base(true) { } }

        readonly Site _site;
        public PortalLicenceTests(Site site) { _site = site; }

        [Fact]
        public void GuardedActionAnswersTheSemLicencaValidaPageOrItsPartialForAjax()
        {
            var page = _site.Get("/ServerInfo/GetTime");
            Assert.Equal(200, page.Status);
            Assert.Contains("<html>", page.Body);
            Assert.Contains(HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), page.Body);

            // The ajax flag adds X-Requested-With, so the same message comes back as a partial
            // with no html element.
            var partial = _site.Get("/ServerInfo/GetTime", ajax: true);
            Assert.Contains(HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), partial.Body);
            Assert.DoesNotContain("<html>", partial.Body);

            // The message travels in the query string, where "+" decodes to a space before it
            // lands in the paragraph.
            var action = _site.Get("/Administration/SemLicencaValida?message=Licenca+expirada");
            Assert.Contains("<html>", action.Body);
            Assert.Contains("<p>Licenca expirada</p>", action.Body);
        }

        [Fact]
        public void LoginPageRendersWithTheLicenceMessage()
        {
            var login = _site.Get("/Account/Login");
            Assert.Equal(200, login.Status);
            Assert.Contains("id=\"login-input-submit\"", login.Body);
            Assert.Contains(HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), login.Body);
        }

        [Fact]
        public void GetVersionAnswersTheVersion()
        {
            // GetVersion answers a JSON string, so the body keeps its surrounding quotes.
            Assert.Equal("\"3.6.1.538\"", _site.Get("/Home/GetVersion").Body);
        }

        [Fact]
        public void LicenceAndPermissionPagesLinkTheErrorPageStylesheet()
        {
            foreach (var page in new[] { _site.Get("/Administration/SemLicencaValida"), _site.Get("/Error/Index") })
            {
                // The capture keeps any query suffix on the href, and that path is requested back
                // from the same site.
                var stylesheet = Regex.Match(page.Body, "<link href=\"(/Content/quabelor.error-page.css[^\"]*)\"").Groups[1].Value;
                var css = _site.Get(stylesheet);
                Assert.Equal(200, css.Status);
                // Worker writes each answer header as one "Name: value" line, so a plain substring
                // check finds the content type.
                Assert.Contains("Content-Type: text/css", css.Headers);
            }
        }
    }

    /// <summary>The jobs behind the licence check: the test removes that one filter.</summary>
    [Collection("Database")]
    public class PortalJobTests : IClassFixture<PortalJobTests.Site>
    {
        /// <summary>
        /// Passing false makes SiteHost.Start remove the licence filter once the warm-up request
        /// has run.
        /// </summary>
        public class Site : PortalSite { public Site() : base(false) { } }

        readonly Site _site;
        public PortalJobTests(Site site) { _site = site; }

        static JObject Json(Response response)
        {
            // Checking the status before parsing makes a failed request show up as its status, not
            // as a JSON parse error.
            Assert.Equal(200, response.Status);
            return JObject.Parse(response.Body);
        }

        static object Scalar(string sql)
        {
            // A fresh connection on each call lets the test read what the site's domain wrote,
            // without sharing any of the site's objects.
            using (var connection = new NpgsqlConnection(App.DefaultConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void AdministrationSetsUpTheDatabaseReportsDashboardAndMigrations()
        {
            // Dropping the table first means only InitSystem can make the count below equal 1;
            // PostgreSQL lower-cases unquoted names, hence the lower-case name in
            // information_schema.
            Scalar("drop table if exists tblDashboardAlunos");
            Assert.True((bool)Json(_site.Get("/Administration/InitSystem"))["Ok"]);
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from information_schema.tables where table_name = 'tbldashboardalunos'")));

            // The "N" format gives 32 hex digits with no dashes, so the name is unique per run and
            // can be concatenated into the SQL literal.
            var report = "Relatorio" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(_site.Root, "Reports"));
            // An empty .trdp in the copied site's Reports folder is enough for SyncReports to
            // register a row named after the file.
            File.WriteAllText(Path.Combine(_site.Root, "Reports", report + ".trdp"), "");
            Assert.True((bool)Json(_site.Get("/Administration/SyncReports"))["Ok"]);
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from tblRelatorio where Nome = '" + report + "'")));

            // Inserting a Tipo 7 user makes sure the dashboard total is compared against a count
            // of at least one.
            Assert.True(App.DB2.Insert(new DOUtilizador { Nome = "Dashboard", Tipo = (SIGE.Business.Enums.UtilizadorGrupoTipos)7 }).Ok);
            Assert.True((bool)Json(_site.Get("/Administration/RefreshDashboardAlunos"))["Ok"]);
            Assert.Equal(Convert.ToInt64(Scalar("select count(*) from tblUtilizador where deleted = false and Tipo = 7")),
                         Convert.ToInt64(Scalar("select Total from tblDashboardAlunos where Tipo = 7")));

            // Both migrations are called with the forms authentication cookie; the same call
            // without it, on the last line, answers a 302 redirect.
            Assert.Equal("Migração initial aplicada com sucesso.", (string)Json(_site.Post("/Administration/RunFirstMigrationNoDatabase", "", signedIn: true))["Message"]);
            Assert.Equal("Migração mais recente aplicada com sucesso.", (string)Json(_site.Get("/Administration/RunLatestMigration", signedIn: true))["Message"]);
            Assert.Equal(302, _site.Get("/Administration/RunLatestMigration").Status);
        }

        [Fact]
        public void ErrorPagesRenderWithTheirLayout()
        {
            var index = _site.Get("/Error/Index");
            Assert.Equal(200, index.Status);
            Assert.Contains("<title>Erro</title>", index.Body);
            Assert.Contains("Voltar para a Home Page (Error Unknown)", index.Body);

            var notFound = _site.Get("/Error/Error404");
            Assert.Contains("<title>Error404</title>", notFound.Body);
            Assert.Contains("Voltar para a Home Page (Error 404)", notFound.Body);
        }

        [Fact]
        public void SignInPageGetVersionAndUpdateInfoTellOneVersion()
        {
            Assert.Contains("v." + VersionInfo.Versao, _site.Get("/Account/Login").Body);
            Assert.Equal("\"" + VersionInfo.Versao + "\"", _site.Get("/Home/GetVersion").Body);
            Assert.Equal(VersionInfo.Versao, (string)Json(_site.Get("/ServerInfo/GetUpdateInfo"))["Version"]);
        }

        [Fact]
        public void ResultOfAValueAnswersTheValueOnce()
        {
            var count = _site.Get("/Home/MensagensNovas_Count?userId=1", signedIn: true);
            // Counting "Value": in the raw body catches a value serialized twice, which a parsed
            // JObject would hide.
            Assert.Equal(1, Regex.Matches(count.Body, "\"Value\":").Count);
            Assert.Equal(JTokenType.Integer, Json(count)["Value"].Type);
        }

        [Fact]
        public void ServerInfoAnswersPortsClockUpdateInfoProfileAndNotices()
        {
            Assert.Equal("12344", _site.Get("/ServerInfo/HardwareInterfaceLocalJsonPort").Body);
            Assert.Equal("12344", _site.Get("/ServerInfo/SIGEServiceLocalJsonPort").Body);
            DateTime now;
            var nowText = _site.Get("/ServerInfo/Now").Body;
            // The site's clock is parsed with the invariant culture and must be within five
            // minutes of the test's clock.
            Assert.True(DateTime.TryParse(nowText, CultureInfo.InvariantCulture, DateTimeStyles.None, out now), nowText);
            Assert.True(Math.Abs((now - DateTime.Now).TotalMinutes) < 5);
            Assert.Matches(new Regex("^\"\\d\\d:\\d\\d\"$"), _site.Get("/ServerInfo/GetTime").Body);

            var sync = Json(_site.Get("/ServerInfo/SyncTime?ct=1000"));
            // With ct=1000 the answer keeps a = b − 1000, so b = 5000 must come with a = 4000.
            Assert.Equal((long)sync["b"] - 1000, (long)sync["a"]);
            Assert.True(Math.Abs((long)sync["b"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) < 300); // the Unix time, in any zone

            var info = Json(_site.Get("/ServerInfo/GetUpdateInfo"));
            Assert.Equal("ValnotraSIGE", (string)info["UpdateFolder"]);
            // The version must match the portal assembly's four-part version, read here from the
            // test's own copy of ServerInfoController.
            Assert.Equal(typeof(SIGEPortal.Controllers.ServerInfoController).Assembly.GetName().Version.ToString(4), (string)info["Version"]);

            Assert.True((bool)Json(_site.Get("/ServerInfo/StartProfile"))["Ok"]);
            Assert.True((bool)Json(_site.Get("/ServerInfo/StopProfile"))["Ok"]);
            // Post with no content type sends the body as application/x-www-form-urlencoded, so
            // machineName binds as a form field.
            Assert.True((bool)Json(_site.Post("/ServerInfo/StartUpdateNotication", "machineName=posto1"))["Ok"]);
            Assert.True((bool)Json(_site.Post("/ServerInfo/EndUpdateNotication", "result=true"))["Ok"]);
            Assert.Equal("[]", _site.Get("/ServerInfo/GetHardwareHubListBrowserConnections").Body);
        }

        [Fact]
        public void TemplatesAnswerATemplateAndRefuseANameLeavingTheirFolder()
        {
            Directory.CreateDirectory(Path.Combine(_site.Root, "Views", "Templates"));
            // The template is written into the copied site, so the test never touches the
            // repository's own Views folder.
            File.WriteAllText(Path.Combine(_site.Root, "Views", "Templates", "cartao.tmpl.cshtml"), "<script id=\"cartao-template\" type=\"text/x-kendo-template\">#= nome #</script>");

            Assert.Contains("cartao-template", _site.Get("/Templates/GetTemplateByFileName/cartao").Body);
            // A name that climbs out of the Templates folder is refused with status 200 and an
            // empty body, not with an error status.
            var refused = _site.Get("/Templates/GetTemplateByFileName?name=../Templates/cartao");
            Assert.Equal(200, refused.Status);
            Assert.Equal("", refused.Body);
        }
    }
}
