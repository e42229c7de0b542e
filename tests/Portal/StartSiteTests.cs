using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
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
    /// <summary>The README's start command, run once: the site under fastcgi-mono-server4 behind nginx on port 8080.</summary>
    public sealed class ReadmeSite : IDisposable
    {
        public const string Url = "http://localhost:8080/";
        readonly Process _script;

        public ReadmeSite()
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            _script = Process.Start(new ProcessStartInfo("bash", "003_SIGEPortal/start-site.sh")
            {
                WorkingDirectory = repo.FullName, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            for (int i = 0; i < 90 && Get("ServerInfo/GetTime") == null && !_script.HasExited; i++) Thread.Sleep(2000);
        }

        /// <summary>The page at the path, or null when the site does not answer.</summary>
        public string Get(string path)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    return client.DownloadString(Url + path);
            }
            catch (WebException) { return null; }
        }

        public void Dispose()
        {
            var pid = "/tmp/sige-portal-nginx/nginx.pid";
            if (File.Exists(pid)) Process.Start("kill", File.ReadAllText(pid).Trim()).WaitForExit();
            if (!_script.WaitForExit(20000)) _script.Kill();
        }
    }

    /// <summary>The site as the README starts it, and the workstation's hardware service (004) joining its hub. (Port 8080 and
    /// the service's ports: this collection runs alone.)</summary>
    [Collection("HardwareInterface ports")]
    public class StartSiteTests : IClassFixture<ReadmeSite>
    {
        readonly ReadmeSite _site;
        public StartSiteTests(ReadmeSite site) { _site = site; }

        [Fact]
        public void StartCommandServesTheSiteBehindTheLicenceCheck()
        {
            var page = _site.Get("ServerInfo/GetTime");
            Assert.NotNull(page);
            Assert.Contains(System.Web.HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), page);
        }

        [Fact]
        public void SiteServesTheHubsProxyAndThePagesHubScripts()
        {
            var hubs = _site.Get("signalr/hubs");
            Assert.Contains("proxies['hardwareHub'] = this.createHubProxy('hardwareHub');", hubs);
            Assert.Contains("joinGroupsPontosAcesso: function", hubs);
            Assert.Contains("signalr.start = function", _site.Get("Scripts/quabelor.signalr.js"));
            Assert.Contains("hardware.joinGroupLogin = function", _site.Get("Scripts/quabelor.hardware.js"));
        }

        [Fact]
        public void HardwareServiceJoinsTheHubAndGetsItsUidAndDevices()
        {
            var nome = Dns.GetHostName().ToLowerInvariant();
            var posto = DOPosto.GetByName(nome);
            if (posto == null) Assert.True(App.DB2.Insert(posto = new DOPosto { Nome = nome }).Ok);
            var porta = "COM" + new Random().Next(10, 100000);
            Assert.True(App.DB2.Insert(new DOPostoHardware { refPosto = posto.ID, Tipo = (int)HardwareTipos.NoteiroJCM, Porta = porta }).Ok);
            var escola = DOEstablecimento.GetAtual();
            if (escola == null) Assert.True(App.DB2.Insert(escola = new DOEstablecimento { Nome = "Escola", Atual = true }).Ok);
            if (string.IsNullOrEmpty(escola.UpdateUID)) App.DB2.UpdateProperties<DOEstablecimento>(new { UpdateUID = Guid.NewGuid().ToString() }, escola.ID);

            using (var service = new HardwareInterfaceRun(false, ReadmeSite.Url))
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

                using (var page = new HubClient(ReadmeSite.Url, "browser", hostname: nome))
                {
                    page.Call("JoinGroupHardwareService", nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                    page.Call("Ping");
                    Assert.NotNull(page.WaitFor("PingHardwareInterfaceReply"));
                    Assert.Empty(page.Call<JArray>("RequestHardwareList", "posto-inexistente-" + Guid.NewGuid().ToString("N")));
                }
                service.Stop();
            }
        }
    }
}
