using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SIGE.Business;
using SIGE.Business.Data;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>
    /// The README's start command: the site under fastcgi-mono-server4 behind nginx on port 8080, started once for these
    /// tests. The first request the site answers is an anonymous AJAX one.
    /// </summary>
    public class StartedSite : IDisposable
    {
        public readonly Response FirstAjaxAnswer;
        readonly Process _script;

        public StartedSite()
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            _script = Process.Start(new ProcessStartInfo("bash", "003_SIGEPortal/start-site.sh")
            {
                WorkingDirectory = repo.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            for (int i = 0; i < 90 && FirstAjaxAnswer == null && !_script.HasExited; i++)
            {
                Thread.Sleep(2000);
                var answer = Send("GET", "/Home/MenuPrincipal", null, true);
                if (answer != null && answer.Status != 502) FirstAjaxAnswer = answer;
            }
        }

        /// <summary>A request to the site (no redirect followed); null while nothing listens.</summary>
        public static Response Send(string method, string path, string form = null, bool ajax = false)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://localhost:8080" + path);
            request.Method = method;
            request.AllowAutoRedirect = false;
            if (ajax) request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (form != null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                using (var body = request.GetRequestStream()) body.Write(Encoding.UTF8.GetBytes(form), 0, Encoding.UTF8.GetByteCount(form));
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            catch (WebException) { return null; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return new Response { Status = (int)response.StatusCode, Body = reader.ReadToEnd(), Headers = response.Headers.ToString() };
        }

        public void Dispose()
        {
            var pid = "/tmp/sige-portal-nginx/nginx.pid";
            if (File.Exists(pid)) Process.Start("kill", File.ReadAllText(pid).Trim()).WaitForExit();
            if (!_script.WaitForExit(20000)) _script.Kill();
        }
    }

    [Collection("Database")]
    public class StartSiteTests : IClassFixture<StartedSite>
    {
        readonly StartedSite _site;
        public StartSiteTests(StartedSite site) { _site = site; }

        [Fact]
        public void StartCommandServesTheSiteBehindTheLicenceCheck()
        {
            var page = StartedSite.Send("GET", "/ServerInfo/GetTime");
            Assert.NotNull(page);
            Assert.Contains(System.Web.HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), page.Body);
        }

        [Fact]
        public void AnonymousAjaxRequestAnswers401FromTheStart()
        {
            Assert.NotNull(_site.FirstAjaxAnswer);
            Assert.Equal(401, _site.FirstAjaxAnswer.Status);
        }

        [Fact]
        public void SignInPageIsAWholeUtf8DocumentWhoseLinksAnswerAndWhoseFormSignsIn()
        {
            var login = StartedSite.Send("GET", "/Account/Login");
            Assert.Contains("Content-Type: text/html; charset=utf-8", login.Headers);
            Assert.StartsWith("<!DOCTYPE html>", login.Body.TrimStart());
            Assert.Contains("<body class=\"user-not-logged\">", login.Body);
            Assert.Contains("placeholder=\"N.º cartão\"", login.Body);
            var links = Regex.Matches(login.Body, "(?:src|href)=\"(/[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains(links, l => l.StartsWith("/Scripts/kendo/"));
            foreach (var link in links)
                Assert.True(StartedSite.Send("GET", link.Replace(" ", "%20")).Status == 200, link);

            DOOperador operador;
            var cardNumber = SignInTests.Operador("2468", out operador);
            var form = Regex.Match(login.Body, "<form action=\"([^\"]+)\" method=\"post\">");
            var fields = Regex.Matches(login.Body.Substring(form.Index), "<input [^>]*name=\"([A-Za-z]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(new[] { "CardNumber", "Pin" }, fields);
            var signedIn = StartedSite.Send("POST", form.Groups[1].Value, "CardNumber=" + cardNumber + "&Pin=2468");
            Assert.Equal(302, signedIn.Status);
            Assert.Contains("AUTH=", signedIn.Headers);
        }

        [Fact]
        public void PrivateFoldersAreRefused()
        {
            foreach (var path in new[] { "/bin/SIGEPortal.dll", "/BIN/SIGEPortal.dll", "/App_Data/database/schema.sql" })
                Assert.Equal(404, StartedSite.Send("GET", path).Status);
        }
    }
}
