/*
 * Black-box tests of the running HardwareInterface program over HTTP and the file system.
 * HardwareInterfaceFixture starts one shared run with SSL off, seeding log files of different ages
 * and a stale certificate beforehand, and stops it after every HardwareInterfaceTests test has
 * run. Those tests read its status pages, static files, logs, local info and hub state on ports
 * 12344 and 1234. HardwareInterfaceSslStopTests starts a separate SSL run of its own. Both classes
 * share one non-parallel collection because every run binds the same fixed ports.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SIGE.Tests.HardwareInterface
{
    /// <summary>
    /// One run of HardwareInterface.exe with UseSSL off, its logs folder seeded, and the hub address a local port where
    /// nothing listens (no hub runs here).
    /// </summary>
    public sealed class HardwareInterfaceFixture : IDisposable
    {
        internal readonly HardwareInterfaceRun Run;
        /// <summary>
        /// A port that was free when the fixture was made and has nothing listening, so the
        /// program's hub client keeps failing to connect.
        /// </summary>
        public readonly string HubBaseAddress = "http://localhost:" + FreePort() + "/";
        /// <summary>
        /// Taken after Start returns, and used as the reference for how long the cleanup test
        /// waits.
        /// </summary>
        public readonly DateTime Started;

        public HardwareInterfaceFixture()
        {
            Run = new HardwareInterfaceRun(false, HubBaseAddress);
            // Twenty days old is past the 15-day limit the cleanup test expects, and one day is
            // within it, so recent.log must survive and the others are candidates for deletion.
            Seed("old.log", 20);
            Seed("Moedeiro_old.log", 20);
            Seed("Noteiro_old.log", 20);
            Seed("recent.log", 1);
            // Stale certificate files for port 1234 in the folder under the run's HOME where these
            // tests expect them; with SSL off the program is expected to delete the .cer.
            string certificates = Path.Combine(Run.Home, ".config", ".mono", "httplistener");
            Directory.CreateDirectory(certificates);
            File.WriteAllText(Path.Combine(certificates, "1234.cer"), "old");
            File.WriteAllText(Path.Combine(certificates, "1234.pvk"), "old");
            // The seeding above happens before the start, so the program finds it on its first
            // pass.
            Run.Start();
            Started = DateTime.Now;
        }

        private void Seed(string name, int daysOld)
        {
            string path = Path.Combine(Run.LogsDir, name);
            File.WriteAllText(path, "linha de " + name);
            // Backdating the write time is what makes a file count as old.
            File.SetLastWriteTime(path, DateTime.Now.AddDays(-daysOld));
        }

        internal static int FreePort()
        {
            // Port 0 lets the operating system choose a free loopback port, which is read back and
            // then released; nothing listens on it afterwards.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Stop runs first, so the program ends through Enter and its exit and output are
            // awaited before the folder is deleted.
            Run.Stop();
            Run.Dispose();
        }
    }

    /// <summary>
    /// Parallel runs would collide on the fixed ports 12344 and 1234 that every HardwareInterface
    /// run binds.
    /// </summary>
    [CollectionDefinition("HardwareInterface ports", DisableParallelization = true)]
    public class HardwareInterfacePorts { }

    [Collection("HardwareInterface ports")]
    public class HardwareInterfaceTests : IClassFixture<HardwareInterfaceFixture>
    {
        /// <summary>
        /// Placeholders of the page templates; finding any of them in a served page means a
        /// substitution was skipped.
        /// </summary>
        static readonly string[] Tokens = { "{Version}", "{ConnectionState}", "{URL}", "{PcName}", "{UID}", "{SrvStatusIcon}",
            "{FileBrowserM3}", "{FileBrowser}", "{ServiceRow}", "{PrintersList}", "{Footer}", "{Logo}" };
        readonly HardwareInterfaceFixture _fixture;
        /// <summary>
        /// Port 12344 is where the local status server answers.
        /// </summary>
        readonly HttpClient _client = new HttpClient { BaseAddress = new Uri("http://localhost:12344/") };

        public HardwareInterfaceTests(HardwareInterfaceFixture fixture)
        {
            _fixture = fixture;
        }

        string Get(string path)
        {
            var response = _client.GetAsync(path).Result;
            // Every page read through Get must answer 200; the body is returned as text.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void StatusPages_AnswerWithTheirTokensFilled()
        {
            foreach (string path in new[] { "/", "/index", "/simple", "/status" })
            {
                string page = Get(path);
                // No template token may survive on any of the four paths.
                Assert.DoesNotContain(Tokens, t => page.Contains(t));
                Assert.Contains("1.0.0.0", page);
                Assert.Contains(Dns.GetHostName(), page);
                // The hub address shown is the configured base address with "signalr/" appended.
                Assert.Contains(_fixture.HubBaseAddress + "signalr/", page);
                // The link to the one-day-old log shows the logs folder is listed on the page.
                Assert.Contains("href =\"/logs/recent.log", page);
                // Only "/" and "/index" carry the footer and logo; "/simple" and "/status" must
                // have neither.
                Assert.Equal(path == "/" || path == "/index", page.Contains("<footer>") && page.Contains("img/Logo_DalraBex_cor.svg"));
            }
        }

        [Fact]
        public void OtherPaths_ServeAssetsContentFiles_ElseTheInvalidUrlText()
        {
            // A file with an extension unknown to the server, written into the run's content
            // folder while the program is running.
            File.WriteAllText(Path.Combine(_fixture.Run.Dir, "Assets", "content", "data.xyz"), "dados");

            var svg = _client.GetAsync("/img/statuson.svg").Result;
            // A known extension gets its media type and the file's bytes as stored.
            Assert.Equal("image/svg+xml", svg.Content.Headers.ContentType.MediaType);
            Assert.Equal(File.ReadAllText(Path.Combine(_fixture.Run.Dir, "Assets", "content", "img", "statuson.svg")), svg.Content.ReadAsStringAsync().Result);
            var unknownType = _client.GetAsync("/data.xyz").Result;
            // An unknown extension falls back to application/octet-stream and is still served.
            Assert.Equal("application/octet-stream", unknownType.Content.Headers.ContentType.MediaType);
            Assert.Equal("dados", unknownType.Content.ReadAsStringAsync().Result);
            // A path matching no content file gets the plain invalid-URL text with status 200.
            Assert.Equal("URL invalido", Get("/nada/aqui.svg"));
        }

        [Fact]
        public void Logs_ServesALogFile_AndAnswers404ForAPathLeavingTheLogsFolder()
        {
            Assert.Equal("linha de recent.log", Get("/logs/recent.log"));
            // Sent raw because HttpClient would collapse "/logs/../" before sending, so the server
            // would never see the dot segment.
            Assert.StartsWith("HTTP/1.1 404", RawGet("/logs/../HardwareInterface.exe.config"));
            // The slashes arrive encoded as %2f, a second way of trying to leave the logs folder.
            Assert.StartsWith("HTTP/1.1 404", RawGet("/logs/..%2f..%2fetc/passwd"));
        }

        static string RawGet(string path)
        {
            using (var tcp = new TcpClient("localhost", 12344))
            using (var stream = tcp.GetStream())
            {
                // "Connection: close" makes the server end the connection after answering; only
                // the status line is read.
                byte[] request = Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.1\r\nHost: localhost\r\nConnection: close\r\n\r\n");
                stream.Write(request, 0, request.Length);
                return new StreamReader(stream).ReadLine();
            }
        }

        [Fact]
        public void LocalInfo_AnswersJsonpWithTheCorsHeader()
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "/LocalInfo/Info?callback=f");
            // The Origin header is what the CORS answer must echo back.
            request.Headers.Add("Origin", "http://localhost:8080");
            var response = _client.SendAsync(request).Result;

            // With a callback parameter the JSON is wrapped as a call to that function and ended
            // with a semicolon.
            Assert.Equal("f({\"postoName\":\"" + Dns.GetHostName() + "\"});", response.Content.ReadAsStringAsync().Result);
            Assert.Equal("application/javascript", response.Content.Headers.ContentType.MediaType);
            Assert.Equal("http://localhost:8080", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
        }

        [Fact]
        public void UseSslOff_ServesHttpOnPort1234_AndDeletesTheCertificate()
        {
            // With UseSSL off, port 1234 serves plain HTTP, and without a callback the answer is
            // bare JSON.
            var response = new HttpClient().GetAsync("http://localhost:1234/LocalInfo/Info").Result;
            Assert.Equal("{\"postoName\":\"" + Dns.GetHostName() + "\"}", response.Content.ReadAsStringAsync().Result);
            // The seeded .cer is gone, while the SSL test below expects a .pvk to exist when SSL
            // is on.
            Assert.False(File.Exists(Path.Combine(_fixture.Run.Home, ".config", ".mono", "httplistener", "1234.cer")));
        }

        [Fact]
        public void LogCleanup_DeletesLogsOlderThan15Days_ExceptMoedeiroAndNoteiro()
        {
            // The service's timer first runs the cleanup a minute after the start.
            string old = Path.Combine(_fixture.Run.LogsDir, "old.log");
            // Waits until old.log disappears or 90 seconds have passed since the start, whichever
            // comes first.
            while (File.Exists(old) && DateTime.Now - _fixture.Started < TimeSpan.FromSeconds(90))
                Thread.Sleep(500);

            Assert.False(File.Exists(old));
            // The two prefixed logs survive despite being 20 days old. Files starting with
            // HardwareInterface_ are left out of the comparison because the run writes them
            // itself.
            Assert.Equal(new[] { "Moedeiro_old.log", "Noteiro_old.log", "recent.log" },
                Directory.GetFiles(_fixture.Run.LogsDir).Select(Path.GetFileName).Where(f => !f.StartsWith("HardwareInterface_")).OrderBy(f => f));
        }

        [Fact]
        public void HubClient_TriesTheConfiguredAddress_AndTheStatusPageShowsItsState()
        {
            string page = "";
            // Reads "/simple" every 250 ms for up to 20 seconds until the hub client has reported
            // a failed connection.
            for (var started = DateTime.Now; DateTime.Now - started < TimeSpan.FromSeconds(20); Thread.Sleep(250))
                if ((page = Get("/simple")).Contains("Disconnected"))
                    break;

            // If the loop timed out, this assertion fails with the last page read.
            Assert.Contains("<img src=\"img/statusoff.svg\"", page);
            // The printed hub line shows the client used the address written into the config.
            Assert.Contains("HardwareHub " + _fixture.HubBaseAddress + "signalr/: ", _fixture.Run.Output);
        }
    }

    [Collection("HardwareInterface ports")]
    public class HardwareInterfaceSslStopTests
    {
        [Fact]
        public void UseSslOn_ServesHttpsOnPort1234_AndEnterStopsTheServiceCleanly()
        {
            // A run of its own, with SSL on and a hub port of its own; the shared fixture's run is
            // not used here.
            using (var run = new HardwareInterfaceRun(true, "http://localhost:" + HardwareInterfaceFixture.FreePort() + "/"))
            {
                run.Start();
                // Accepts whatever certificate the program presents, since the test checks the
                // answer rather than the certificate.
                var handler = new HttpClientHandler { ServerCertificateCustomValidationCallback = (m, c, ch, e) => true };
                string jsonp = new HttpClient(handler).GetStringAsync("https://localhost:1234/LocalInfo/Info?callback=f").Result;
                Assert.Equal("f({\"postoName\":\"" + Dns.GetHostName() + "\"});", jsonp);
                // With SSL on, a private key for port 1234 exists in the certificate folder under
                // the run's HOME.
                Assert.True(File.Exists(Path.Combine(run.Home, ".config", ".mono", "httplistener", "1234.pvk")));

                // Enter must end the program with exit code 0 within Stop's 30 seconds.
                Assert.Equal(0, run.Stop());
                Assert.Contains("HardwareInterfaceComponent: parado", run.Output);
                Assert.Contains("HardwareInterface parado", run.Output);
                // After the stop nothing answers on 12344, so the request fails with the
                // connection error wrapped in an AggregateException.
                Assert.Throws<AggregateException>(() => new HttpClient().GetAsync("http://localhost:12344/LocalInfo/Info").Result);
            }
        }
    }
}
