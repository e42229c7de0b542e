using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using SIGE.Business;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The README's start command: the site under fastcgi-mono-server4 behind nginx on port 8080.</summary>
    [Collection("Database")]
    public class StartSiteTests
    {
        [Fact]
        public void StartCommandServesTheSiteBehindTheLicenceCheck()
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "SIGE.sln"))) repo = repo.Parent;
            var script = Process.Start(new ProcessStartInfo("bash", "003_SIGEPortal/start-site.sh")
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
                            page = client.DownloadString("http://localhost:8080/ServerInfo/GetTime");
                    }
                    catch (WebException) { }
                }
                Assert.NotNull(page);
                Assert.Contains(System.Web.HttpUtility.HtmlEncode(LicenseChecker.MensagemSemLicenca), page);
            }
            finally
            {
                var pid = "/tmp/sige-portal-nginx/nginx.pid";
                if (File.Exists(pid)) Process.Start("kill", File.ReadAllText(pid).Trim()).WaitForExit();
                if (!script.WaitForExit(20000)) script.Kill();
            }
        }
    }
}
