/*
 * Starts the real site with the repository's start script and checks it from outside over HTTP on
 * port 8080. StartedSite runs the script once for the class, polls until something other than a
 * 502 answers, and keeps that first answer. Send is the only way the tests talk to the site, and
 * it returns null while nothing listens. Dispose stops nginx through its pid file and then the
 * script. The tests cover the licence page, the sign-in page and its links, private folders, the
 * SignalR scripts, and a running hardware service joining the hub.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Tests.HardwareInterface;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>
    /// The README's start command: the site under fastcgi-mono-server4 behind nginx on port 8080, started once for these
    /// tests. The first request the site answers is an anonymous AJAX one.
    /// </summary>
    public class StartedSite : IDisposable
    {
        /// <summary>
        /// Stays null if the site never answered within the polling window; the 401 test asserts it
        /// isn't null.
        /// </summary>
        public readonly Response FirstAjaxAnswer;
        readonly Process _script;

        public StartedSite()
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            _script = Process.Start(new ProcessStartInfo("bash", "SIGEPortal/start-site.sh")
            {
                WorkingDirectory = repo.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            // At most 90 tries two seconds apart, about three minutes; polling stops early once an
            // answer is kept or the script has exited.
            for (int i = 0; i < 90 && FirstAjaxAnswer == null && !_script.HasExited; i++)
            {
                Thread.Sleep(2000);
                var answer = Send("GET", "/Home/MenuPrincipal", null, true);
                // A 502 means nginx is up but the backend behind it isn't yet, so polling goes on;
                // the first other answer is the anonymous AJAX one.
                if (answer != null && answer.Status != 502) FirstAjaxAnswer = answer;
            }
        }

        /// <summary>A request to the site (no redirect followed); null while nothing listens.</summary>
        public static Response Send(string method, string path, string form = null, bool ajax = false)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://localhost:8080" + path);
            request.Method = method;
            // Redirects are returned as they are, so tests can read the 302 and its Location.
            request.AllowAutoRedirect = false;
            // MVC uses this header to recognise an AJAX request, which turns refusals into 401.
            if (ajax) request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (form != null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                using (var body = request.GetRequestStream()) body.Write(Encoding.UTF8.GetBytes(form), 0, Encoding.UTF8.GetByteCount(form));
            }
            HttpWebResponse response;
            // A 4xx or 5xx answer arrives as a WebException that carries the response, and that
            // response is used as usual. A WebException without a response means no connection,
            // hence null.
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
            // nginx runs apart from the script, so it is stopped first by the PID in its pid file.
            if (File.Exists(pid)) Process.Start("kill", File.ReadAllText(pid).Trim()).WaitForExit();
            // The script gets 20 seconds to end after nginx stops; after that it is killed.
            if (!_script.WaitForExit(20000)) _script.Kill();
        }
    }

    /// <summary>(Port 8080, and the hardware service's ports: this collection runs alone.)</summary>
    [Collection("HardwareInterface ports")]
    public class StartSiteTests : IClassFixture<StartedSite>
    {
        readonly StartedSite _site;
        public StartSiteTests(StartedSite site) { _site = site; }

        [Fact]
        public void StartCommandServesTheSiteBehindTheLicenceCheck()
        {
            // Without a licence, a page answers with the licence message.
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
            // Collects every root-relative src or href in the page. Each must answer 200, with
            // spaces escaped because the URL is built from the page text.
            var links = Regex.Matches(login.Body, "(?:src|href)=\"(/[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains(links, l => l.StartsWith("/Scripts/kendo/"));
            foreach (var link in links)
                Assert.True(StartedSite.Send("GET", link.Replace(" ", "%20")).Status == 200, link);

            DOOperador operador;
            var cardNumber = SignInTests.Operador("2468", out operador);
            var form = Regex.Match(login.Body, "<form action=\"([^\"]+)\" method=\"post\">");
            // Only inputs after the form's start count, and only names made of letters, so the
            // form must post exactly CardNumber and then Pin.
            var fields = Regex.Matches(login.Body.Substring(form.Index), "<input [^>]*name=\"([A-Za-z]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(new[] { "CardNumber", "Pin" }, fields);
            // Posts to whatever action the form names, following the page rather than a fixed
            // path.
            var signedIn = StartedSite.Send("POST", form.Groups[1].Value, "CardNumber=" + cardNumber + "&Pin=2468");
            Assert.Equal(302, signedIn.Status);
            Assert.Contains("AUTH=", signedIn.Headers);
        }

        [Fact]
        public void PrivateFoldersAreRefused()
        {
            // Both casings of bin, and App_Data, must give 404.
            foreach (var path in new[] { "/bin/SIGEPortal.dll", "/BIN/SIGEPortal.dll", "/App_Data/database/schema.sql" })
                Assert.Equal(404, StartedSite.Send("GET", path).Status);
        }
    
        [Fact]
        public void SiteServesTheHubsProxyAndThePagesHubScripts()
        {
            var hubs = StartedSite.Send("GET", "/signalr/hubs").Body;
            Assert.Contains("proxies['hardwareHub'] = this.createHubProxy('hardwareHub');", hubs);
            Assert.Contains("joinGroupsPontosAcesso: function", hubs);
            Assert.Contains("signalr.start = function", StartedSite.Send("GET", "/Scripts/quabelor.signalr.js").Body);
            Assert.Contains("hardware.joinGroupLogin = function", StartedSite.Send("GET", "/Scripts/quabelor.hardware.js").Body);
        }

        [Fact]
        public void HardwareServiceJoinsTheHubAndGetsItsUidAndDevices()
        {
            // The posto takes the machine's lowercased host name, the name the hardware service
            // and the hub client use below; a posto left by an earlier run is reused.
            var nome = Dns.GetHostName().ToLowerInvariant();
            var posto = DOPosto.GetByName(nome);
            if (posto == null) Assert.True(App.DB2.Insert(posto = new DOPosto { Nome = nome }).Ok);
            // A random COM port marks this run's device, so the status page can be matched to this
            // run.
            var porta = "COM" + new Random().Next(10, 100000);
            Assert.True(App.DB2.Insert(new DOPostoHardware { refPosto = posto.ID, Tipo = (int)HardwareTipos.NoteiroJCM, Porta = porta }).Ok);
            var escola = DOEstablecimento.GetAtual();
            if (escola == null) Assert.True(App.DB2.Insert(escola = new DOEstablecimento { Nome = "Escola", Atual = true }).Ok);
            // A school marked current, with an UpdateUID, must exist, because the status page
            // shows that UID.
            if (string.IsNullOrEmpty(escola.UpdateUID)) App.DB2.UpdateProperties<DOEstablecimento>(new { UpdateUID = Guid.NewGuid().ToString() }, escola.ID);

            using (var service = new HardwareInterfaceRun(false, "http://localhost:8080/"))
            {
                service.Start();
                string status = null;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    for (int i = 0; i < 60 && (status == null || !status.Contains(porta)); i++, Thread.Sleep(1000))
                        status = client.DownloadString("http://localhost:12344/simple");
                Assert.Contains("Connected", status);
                Assert.Contains("UID: " + DOEstablecimento.GetUpdateUID(), status);
                Assert.Contains("NoteiroJCM", status);
                Assert.Contains(porta, status);

                // A hub client acting as a browser on the same host.
                using (var page = new HubClient("http://localhost:8080/", "browser", hostname: nome))
                {
                    page.Call("JoinGroupHardwareService", nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                    page.Call("Ping");
                    Assert.NotNull(page.WaitFor("PingHardwareInterfaceReply"));
                    page.Call("PrintTextTicketServer", "Impressora1", 1, "Senha 42");
                    // Waits up to 10 s for the printed text to show in the service's output.
                    for (int i = 0; i < 100 && !service.Output.Contains("Senha 42"); i++) Thread.Sleep(100);
                    Assert.Contains("Impressora Impressora1 (1 c", service.Output);
                    Assert.Contains("Senha 42", service.Output);
                    // A posto that doesn't exist has no hardware, so the list is empty.
                    Assert.Empty(page.Call<JArray>("RequestHardwareList", "posto-inexistente-" + Guid.NewGuid().ToString("N")));
                }
                service.Stop();
            }
        }
    }
}
