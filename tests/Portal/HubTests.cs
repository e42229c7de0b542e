/*
 * Tests HardwareHub over real hub connections to a site that the Site fixture serves in-process.
 * HubClient instances act as hardware services or browser pages, and the tests check group joins
 * and leaves, how calls are routed between clients, and the browser-screen list exposed at
 * /ServerInfo. They also cover cache refreshes, reader configuration, update notices and logging
 * to portal.log. Screens and Screen read that list and pick a connection's entry by connection ID
 * and notification type, while SendToGroup and Reached test routing by sending a NewAcess named
 * after the group and waiting for it. Names get a random suffix from Nome, so runs sharing the
 * database and log don't collide.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.SignalR;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>Reads and fills the site's cache (CacheLogic), as the settings and security checks use it.</summary>
    public class CacheProbeController : Controller
    {
        /// <summary>
        /// Stores a string under the key valor in the given scope; Get reports whether that entry
        /// is still there, so a test can see when a hub call empties a scope.
        /// </summary>
        public ActionResult Put(string scope) { CacheLogic.Cache.AddOrUpdate(scope, "valor", "guardado"); return Content("ok"); }

        public ActionResult Get(string scope) { return Content(CacheLogic.Cache.Get<string>(scope, "valor").Ok ? "guardado" : "vazio"); }
    }

    /// <summary>
    /// The hub HardwareHub of the site hosted in-process (licence filter removed) and served over HTTP: clients of it play
    /// a workstation's hardware service (app, machineName) or a browser's page (app=browser, hostname and AUTH cookies).
    /// </summary>
    [Collection("Database")]
    public partial class HubTests : IClassFixture<HubTests.Site>
    {
        /// <summary>
        /// Builds the site once per test class and starts serving it over HTTP; Url is where every
        /// HubClient connects.
        /// </summary>
        public class Site : PortalSite
        {
            public readonly string Url;
            public Site() : base(false) { Url = Serve(); }
        }

        readonly Site _site;
        public HubTests(Site site) { _site = site; }

        /// <summary>
        /// Appends a dash and the first ten hex digits of a new GUID, so Nome("") gives a bare tag
        /// such as "-" followed by ten digits, unlikely to repeat across runs.
        /// </summary>
        internal static string Nome(string prefix) { return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        static DOPosto Posto()
        {
            var posto = new DOPosto { Nome = Nome("posto") };
            Assert.True(App.DB2.Insert(posto).Ok);
            return posto;
        }

        /// <summary>
        /// hostname names the page's posto, and auth is an AUTH cookie from SignedIn for tests that
        /// call hub methods as a signed-in operator.
        /// </summary>
        HubClient Browser(string hostname = null, string auth = null) { return new HubClient(_site.Url, "browser", hostname: hostname, authCookie: auth); }

        /// <summary>
        /// The HardwareInterface app with a machine name plays a workstation's hardware service.
        /// </summary>
        HubClient Service(string machineName) { return new HubClient(_site.Url, "HardwareInterface", machineName: machineName); }

        JArray Screens() { return JArray.Parse(_site.Get("/ServerInfo/GetHardwareHubListBrowserConnections").Body); }

        JToken Screen(HubClient client, int tipo)
        {
            // Null when the connection has no screen of that type, which the tests use to check
            // that leaving or disconnecting removes a screen.
            return Screens().FirstOrDefault(s => (string)s["ConnectionID"] == client.Connection.ConnectionId && (int)s["NotificacaoCartaoTipo"] == tipo);
        }

        /// <summary>A NewAcess to the group, through the hub's proxy call, marked with the group's name.</summary>
        static void SendToGroup(HubClient sender, string group) { sender.Call("NewAccessProxy", group, new { name = group }); }

        /// <summary>
        /// With wait false the timeout is 0, so only messages that have already arrived count; the
        /// tests make this check after the waiting checks, so a stray message has had time to show
        /// up.
        /// </summary>
        static bool Reached(HubClient client, string group, bool wait)
        {
            return client.WaitFor("NewAcess", a => (string)a[0]["name"] == group, wait ? 10000 : 0) != null;
        }

        string SignedIn()
        {
            // Creates an operator with a card and code 1357, logs in through the site, and returns
            // the auth cookie from that login.
            DOOperador operador;
            var card = SignInTests.Operador("1357", out operador);
            var cookie = SignInTests.AuthCookie(SignInTests.Login(_site, card, "1357"));
            Assert.NotNull(cookie);
            return cookie;
        }

        [Fact]
        public void ClientNameIsTheHostnameCookieElseMachineNameElseCallerStateAndDisconnectingDropsTheScreen()
        {
            var tag = Nome("");
            // Four ways of naming a client: hostname cookie plus machineName query, the query
            // alone, the caller-state value, and none. The expected names show the cookie wins
            // over the query, and with nothing the name is Desconhecido.
            var clients = new[]
            {
                new HubClient(_site.Url, "browser", machineName: "query" + tag, hostname: "cookie" + tag),
                new HubClient(_site.Url, "browser", machineName: "query" + tag),
                new HubClient(_site.Url, "browser", callerMachineName: "state" + tag),
                new HubClient(_site.Url, "browser")
            };
            // Joining canteens registers each client as a screen listed under type 2, whose
            // PostoName is checked.
            foreach (var client in clients) client.Call<JObject>("JoinGroupsRefeitorios", 1, 1);
            Assert.Equal(new[] { "cookie" + tag, "query" + tag, "state" + tag, "Desconhecido" }, clients.Select(c => (string)Screen(c, 2)["PostoName"]));

            clients[0].Dispose();
            // Polls up to 100 times at 100 ms for the disposed client's screen to leave the list,
            // while the next client's screen must remain.
            for (int i = 0; i < 100 && Screen(clients[0], 2) != null; i++) Thread.Sleep(100);
            Assert.Null(Screen(clients[0], 2));
            Assert.NotNull(Screen(clients[1], 2));
            foreach (var client in clients.Skip(1)) client.Dispose();
        }

        [Fact]
        public void GroupMessagesReachOnlyTheClientsThatJoinedTheirGroup()
        {
            var tag = Nome("");
            using (var service = Service("maquina" + tag))
            using (var browser = Browser())
            using (var sender = Browser())
            {
                service.Call("JoinGroupHardwareService", "hw" + tag, NotificacaoCartaoTipos.DemorouPoucoTempo);
                service.Call("JoinGroupHardwareBiomini", 7);
                // The service also asks to join the login group, yet must not receive that group's
                // message, so this join has no effect for a hardware-service client.
                service.Call("JoinGroupLogin", "login" + tag);
                browser.Call("JoinGroupLogin", "login" + tag);
                browser.Call("JoinGroupLoginApp", "app" + tag);
                browser.Call("JoinGroupCardSerial", "serial" + tag);
                browser.Call("JoinGroupUpdateNotifications", "Maquina" + tag);
                browser.Call("JoinGroupChamadaAcompanhada", 42);
                Thread.Sleep(1000); // (these joins do not wait for the group's change)

                // Service groups take the HardwareHub- prefix and the Biomini group carries no
                // number. The update group's name is lower-cased, which is why the join passed
                // Maquina and this list has maquina.
                var serviceGroups = new[] { "HardwareHub-hw" + tag, "HardwareHub-Biomini" };
                var browserGroups = new[] { "SigeWebGroupNameLogin-login" + tag, "SigeWebGroupNameLoginApp-app" + tag, "SigeWebGroupNameCardSerial-serial" + tag,
                                            "UpdateNotifications-maquina" + tag, "SigeWebGroupNameChamadaAcompanhada-42" };
                // The sender joined nothing, so every NewAcess should reach only the joined
                // clients and none should come back to it.
                foreach (var group in serviceGroups.Concat(browserGroups)) SendToGroup(sender, group);
                Assert.All(serviceGroups, g => Assert.True(Reached(service, g, true), g));
                Assert.All(browserGroups, g => Assert.True(Reached(browser, g, true), g));
                // The negative checks run after the positive ones have waited, so any misrouted
                // message has had time to arrive.
                Assert.All(browserGroups, g => Assert.False(Reached(service, g, false), g));
                Assert.All(serviceGroups, g => Assert.False(Reached(browser, g, false), g));
                Assert.Empty(sender.Received("NewAcess"));

                // Leaves every group except the card serial one, which has no leave call.
                service.Call("LeaveGroupHardwareService", "hw" + tag, NotificacaoCartaoTipos.DemorouPoucoTempo);
                service.Call("LeaveGroupHardwareBiomini", 7);
                browser.Call("LeaveGroupLogin", "login" + tag);
                browser.Call("LeaveGroupLoginApp", "app" + tag);
                browser.Call("LeaveGroupUpdateNotifications", "maquina" + tag);
                browser.Call("LeaveGroupChamadaAcompanhada", 42);
                Thread.Sleep(1000);
                foreach (var group in serviceGroups.Concat(browserGroups)) SendToGroup(sender, group);
                // the card serial group (which has no leave) again, then nothing more
                for (int i = 0; i < 200 && browser.Received("NewAcess").Count < 6; i++) Thread.Sleep(50);
                Thread.Sleep(500);
                // The service's 2 are the first round's. The browser's 6 are the first round's 5
                // plus the card serial message sent again, because it is still in that group.
                Assert.Equal(2, service.Received("NewAcess").Count);
                Assert.Equal(2, browser.Received("NewAcess", a => (string)a[0]["name"] == "SigeWebGroupNameCardSerial-serial" + tag).Count);
                Assert.Equal(6, browser.Received("NewAcess").Count);
            }
        }

        [Fact]
        public void ScreensJoinTheirPostosAccessPointsAndCanteensAndAreListedUntilTheyLeave()
        {
            var posto = Posto();
            // Two access points and one canteen configured for the posto.
            foreach (var config in new[] { new DOConfigPorteiroPostoLocal { refPosto = posto.ID, refLocal = 901 }, new DOConfigPorteiroPostoLocal { refPosto = posto.ID, refLocal = 902 },
                                           new DOConfigPorteiroPostoLocal { refPosto = posto.ID, refRefeitorio = 903 } })
                Assert.True(App.DB2.Insert(config).Ok);
            // The screen connects with the posto's name upper-cased and still finds its
            // configuration, so the posto lookup ignores case.
            using (var screen = Browser(posto.Nome.ToUpper()))
            using (var sender = Browser())
            using (var unconfigured = Browser(Nome("posto")))
            using (var service = Service(posto.Nome))
            {
                var pontos = screen.Call<JObject>("JoinGroupsPontosAcesso");
                Assert.True((bool)pontos["Ok"]);
                // Value counts the access-point groups joined, one per configured point.
                Assert.Equal(2, (int)pontos["Value"]);
                var refeitorios = screen.Call<JObject>("JoinGroupsRefeitorios", 5, 6);
                Assert.Equal(3, (int)refeitorios["Value"]);
                Thread.Sleep(1000); // (these joins do not wait for the groups' change)
                Assert.Equal(posto.Nome.ToUpper(), (string)Screen(screen, (int)NotificacaoCartaoTipos.AcessoRejeitado)["PostoName"]);
                // RefeicaoPeriodoIDSelected keeps the canteen join's first argument, 5.
                Assert.Equal(5, (int)Screen(screen, (int)NotificacaoCartaoTipos.Refeitorio)["RefeicaoPeriodoIDSelected"]);
                // One group per access point and per canteen, and one canteen group named after
                // the posto as the client gave it, upper-cased here.
                foreach (var group in new[] { "PontoAcesso-901", "PontoAcesso-902", "Refeitorio-903", "Refeitorio-" + posto.Nome.ToUpper() })
                {
                    SendToGroup(sender, group);
                    Assert.True(Reached(screen, group, true), group);
                }

                // A posto with no configuration gets a message instead of joins, and a service
                // client is refused both joins and gets no screen.
                Assert.Equal("Posto sem pontos de acesso a visualizar", (string)unconfigured.Call<JObject>("JoinGroupsPontosAcesso")["Message"]);
                Assert.Equal("Posto sem refeitórios para visualizar", (string)unconfigured.Call<JObject>("JoinGroupsRefeitorios", 1, 1)["Message"]);
                Assert.Equal("Tipo de cliente não suportado (não é browser).", (string)service.Call<JObject>("JoinGroupsPontosAcesso")["Message"]);
                Assert.Equal("Tipo de cliente não suportado (não é browser).", (string)service.Call<JObject>("JoinGroupsRefeitorios", 1, 1)["Message"]);
                Assert.Null(Screen(service, (int)NotificacaoCartaoTipos.AcessoRejeitado));

                // Leaving reports the same two access points and removes both screen entries.
                Assert.Equal(2, (int)screen.Call<JObject>("LeaveGroupsPontosAcesso")["Value"]);
                Assert.Equal(1, (int)screen.Call<JObject>("LeaveGroupsRefeitorios")["Value"]);
                Assert.Null(Screen(screen, (int)NotificacaoCartaoTipos.AcessoRejeitado));
                Assert.Null(Screen(screen, (int)NotificacaoCartaoTipos.Refeitorio));
            }
        }

        [Fact]
        public void PingReachesTheServiceWhoseReplyReachesThePageAndChecksAnswer()
        {
            var posto = Nome("posto");
            using (var service = Service(posto))
            using (var page = Browser(posto))
            {
                service.Call("JoinGroupHardwareService", posto, NotificacaoCartaoTipos.DemorouPoucoTempo);
                page.Call("JoinGroupHardwareService", posto, NotificacaoCartaoTipos.DemorouPoucoTempo);
                // Ping reaches the service carrying the page's connection ID, and the service
                // passes that ID back so the reply is routed to that page.
                page.Call("Ping");
                var ping = service.WaitFor("PingHardwareInterface");
                Assert.Equal(page.Connection.ConnectionId, (string)ping[0]);
                service.Call("PingHardwareInterfaceReply", (string)ping[0]);
                Assert.NotNull(page.WaitFor("PingHardwareInterfaceReply"));

                Assert.True(page.Call<bool>("IsAlive"));
                Assert.True(page.Call<bool>("Check"));
                // Makes sure access point 1 exists and is not deleted, then moves its ID sequence
                // to the highest ID so later inserts do not collide with it.
                App.DB2.Execute("insert into tblAcessoPonto (AcessoPontoID, Nome) values (1, 'Ponto 1') on conflict (AcessoPontoID) do update set deleted = false; " +
                                "select setval(pg_get_serial_sequence('tblacessoponto', 'acessopontoid'), (select max(AcessoPontoID) from tblAcessoPonto))", null);
                var antes = App.DB2.Query<DOUtilizadorAcesso>().Where("refPontoAcesso = 1").Count();
                // Check2 adds exactly one access row on point 1, with reason unregistered card and
                // type VisitorOrMember, as the before and after counts show.
                Assert.True(page.Call<bool>("Check2"));
                var acesso = App.DB2.Query<DOUtilizadorAcesso>().Where("refPontoAcesso = 1").OrderByDescending("UtilizadorAcessoID").FirstOrDefault();
                Assert.Equal(antes + 1, App.DB2.Query<DOUtilizadorAcesso>().Where("refPontoAcesso = 1").Count());
                Assert.Equal("Cartão não registado", acesso.Motivo);
                Assert.Equal(SIGE.Business.Enums.AccessValidation.VisitorOrMember, acesso.TipoAcesso);

                // The logged line carries the hardware ID and the error text.
                service.Call("LogErrorInServer", 77, "leitor desligado " + posto);
                Assert.Contains("LogErrorInServer -> HardwareId:77, error:leitor desligado " + posto,
                                File.ReadAllText(Path.Combine(_site.Root, "App_Data", "logs", "portal.log")));
            }
        }
    
        [Fact]
        public void WorkstationCommandsReachTheWorkstationsServiceButNotTheServersOwnNorABlankName()
        {
            var posto = Posto();
            var auth = SignedIn();
            // A random hardware ID of at least 100000, so the device's group is unlikely to be
            // shared with another run.
            var hardwareID = new Random().Next(100000, int.MaxValue);
            using (var service = Service(posto.Nome))
            using (var server = Service(SystemUtils.GetHostName()))
            using (var device = Service(posto.Nome))
            using (var page = Browser(posto.Nome, auth))
            {
                // Three services: one in the posto's group, one in the server host's group, and
                // one only in the hardware ID's group.
                service.Call("JoinGroupHardwareService", posto.Nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                server.Call("JoinGroupHardwareService", SystemUtils.GetHostName(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                device.Call("JoinGroupHardwareService", hardwareID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);

                // Shutdowns aimed at the server's own host name and at a blank name are not
                // forwarded; only the posto-name call gives the service its first FecharPosto.
                page.Call("DesligarPostoRemoto", SystemUtils.GetHostName());
                page.Call("DesligarPostoRemoto", " ");
                page.Call("DesligarPostoRemoto", posto.Nome);
                Assert.NotNull(service.WaitFor("FecharPosto"));
                // The upper-cased posto name still reaches the service, so this target matches
                // regardless of case.
                page.Call("ReiniciarPostoRemoto", posto.Nome.ToUpper());
                Assert.NotNull(service.WaitFor("ReiniciarPosto"));
                page.Call("FecharAplicacao", "Porteiro");
                Assert.Equal("Porteiro", (string)service.WaitFor("FecharAplicacao")[0]);
                page.Call("FecharPosto");
                // FecharPosto with no argument targets the page's own posto, the hostname it
                // connected with, which gives the service its second FecharPosto.
                Assert.NotNull(service.WaitFor("FecharPosto", a => service.Received("FecharPosto").Count == 2));
                page.Call("Open", hardwareID);
                Assert.Equal(hardwareID, (int)device.WaitFor("Open")[0]);
                page.Call("Close", hardwareID);
                Assert.Equal(hardwareID, (int)device.WaitFor("Close")[0]);
                Assert.Empty(server.Received("FecharPosto"));
                // The device shares the posto's machine name but joined only its hardware ID's
                // group and got no FecharPosto, so these commands go by group.
                Assert.Empty(device.Received("FecharPosto"));
            }
        }

        [Fact]
        public void RefreshSecurityAndRefreshParametersDropTheirCachedScopes()
        {
            DOOperador operador;
            var card = SignInTests.Operador("2468", out operador);
            SignInTests.GiveKeys(operador, SignInProbeController.Chave);
            var auth = SignInTests.AuthCookie(SignInTests.Login(_site, card, "2468"));
            Assert.Equal("ok", _site.Get("/SignInProbe/Pagina", cookie: auth).Body);
            // Deleting the operator's profiles does not yet change access, because the cached
            // security still lets the page load.
            Assert.True(App.DB2.Delete<DOSecurityOperatorProfile>("refOperador = @Operador", new { Operador = operador.ID }).Ok);
            Assert.Equal("ok", _site.Get("/SignInProbe/Pagina", cookie: auth).Body);
            // Fills a Parameters scope for the operator; RefreshSecurity leaves it, and
            // RefreshParameters empties it.
            _site.Get("/CacheProbe/Put?scope=Parameters" + operador.ID);
            Assert.Equal("guardado", _site.Get("/CacheProbe/Get?scope=Parameters" + operador.ID).Body);

            using (var page = Browser())
            {
                page.Call("RefreshSecurity");
                Assert.NotEqual("ok", _site.Get("/SignInProbe/Pagina", cookie: auth).Body);
                Assert.Equal("guardado", _site.Get("/CacheProbe/Get?scope=Parameters" + operador.ID).Body);
                page.Call("RefreshParameters");
                Assert.Equal("vazio", _site.Get("/CacheProbe/Get?scope=Parameters" + operador.ID).Body);
            }
        }

        [Fact]
        public void ServiceGetsTheSystemIDAttendancePointAndItsReadersConfiguration()
        {
            var posto = Posto();
            // Ethernet, Mx and UHF readers stored for the posto; the retrieve calls return them by
            // posto name, along with their access points.
            Assert.True(App.DB2.Insert(new DORedeEthernet { refPosto = posto.ID, Endereco = "10.0.0.5", Porta = 4370, refAcessoPonto = 3 }).Ok);
            Assert.True(App.DB2.Insert(new DOMxReader { refPosto = posto.ID, Endereco = "10.0.0.6", Porta = 5000 }).Ok);
            Assert.True(App.DB2.Insert(new DOUHFReader { refPosto = posto.ID, Endereco = "10.0.0.7", Porta = 6000, refAcessoPonto = 4 }).Ok);
            using (var page = Browser(posto.Nome))
            {
                Assert.Equal(DOLicenca.SysID(), page.Call<string>("GetSysID", 1));
                // No attendance point until a RegistaAssiduidadePonto parameter for this posto
                // names one; then the point's name comes back.
                Assert.Null((string)page.Call<JObject>("GetPontoAcesso")["Value"]);
                var ponto = new DOAcessoPonto { Nome = Nome("Portaria") };
                Assert.True(App.DB2.Insert(ponto).Ok);
                Assert.True(App.DB2.Insert(new DOConfigParam { Chave = "RegistaAssiduidadePonto", Valor = ponto.ID.ToString(), refPosto = posto.ID }).Ok);
                Assert.Equal(ponto.Nome, (string)page.Call<JObject>("GetPontoAcesso")["Value"]);

                var ethernet = page.Call<JArray>("RetrieveEthernetConfig", posto.Nome).Single();
                Assert.Equal("10.0.0.5", (string)ethernet["Endereco"]);
                Assert.Equal(4370, (int)ethernet["Porta"]);
                Assert.Equal(3, (int)ethernet["PontoAcessoID"]);
                Assert.Equal("10.0.0.6", (string)page.Call<JArray>("RetrieveMxReaderConfig", posto.Nome).Single()["Endereco"]);
                var uhf = page.Call<JArray>("RetrieveUHFReaderConfig", posto.Nome).Single();
                Assert.Equal(6000, (int)uhf["Porta"]);
                Assert.Equal(4, (int)uhf["PontoAcessoID"]);
                // A fresh posto has no ethernet readers, so its list is empty.
                Assert.Empty(page.Call<JArray>("RetrieveEthernetConfig", Posto().Nome));
            }
        }

        [Fact]
        public void UpdateNoticesOfTheSiteReachAllOthersAndOfAMachineItsGroup()
        {
            var maquina = Nome("Maquina");
            using (var updater = Service("atualizador"))
            using (var page = Browser())
            using (var pageOfMachine = Browser())
            {
                // Only pageOfMachine joins the machine's group; the machine start is sent with the
                // name upper-cased and still reaches it.
                pageOfMachine.Call("JoinGroupUpdateNotifications", maquina);
                updater.Call("UpdateSiteStart", "A atualizar o site");
                updater.Call("UpdateMachineStart", "A atualizar o posto", maquina.ToUpper());
                updater.Call("UpdateMachineEnd", false, "Falhou", maquina);
                updater.Call("UpdateSiteEnd", true, "Site atualizado");
                foreach (var client in new[] { page, pageOfMachine })
                {
                    // Site-wide notices reach every page with the tag main-website-updating, and
                    // the end notice also carries the success flag and the message.
                    Assert.Equal(new[] { "A atualizar o site", "main-website-updating" }, client.WaitFor("ShowUpdateStart").Select(a => (string)a));
                    Assert.Equal(new object[] { true, "Site atualizado", "main-website-updating" }, client.WaitFor("ShowUpdateEnd", a => (bool)a[0]).Select(a => ((JValue)a).Value));
                }
                // Machine notices reach the group with local-service-updating, and the machine
                // end's second argument is its message.
                Assert.NotNull(pageOfMachine.WaitFor("ShowUpdateStart", a => (string)a[1] == "local-service-updating"));
                Assert.NotNull(pageOfMachine.WaitFor("ShowUpdateEnd", a => (string)a[1] == "Falhou"));
                // The plain page gets one of each, so machine notices do not reach it, and the
                // updater receives none.
                Assert.Single(page.Received("ShowUpdateStart"));
                Assert.Single(page.Received("ShowUpdateEnd"));
                Assert.Empty(updater.Received("ShowUpdateStart"));
            }
        }

        [Fact]
        public void InvokerPushesToTheReadersGroupAndTheServersClientCallsTheHub()
        {
            var hardwareID = new Random().Next(100000, int.MaxValue);
            using (var reader = Service(Nome("leitor")))
            using (var door = Service(Nome("porta")))
            using (var page = Browser())
            {
                // Biometry calls go to the Biomini group of the number given, here 3, with both
                // arguments passed through.
                reader.Call("JoinGroupHardwareBiomini", 3);
                door.Call("JoinGroupHardwareService", hardwareID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                page.Call("RegistarBiometria", 3, 99);
                Assert.Equal(new[] { 3, 99 }, reader.WaitFor("RegistarBiometria").Select(a => (int)a));
                page.Call("GravarBiometria", 3, 98);
                Assert.Equal(new[] { 3, 98 }, reader.WaitFor("GravarBiometria").Select(a => (int)a));

                // HardwareHubClient connects from the server side to the site's URL, and its Open
                // reaches the device group as a page's Open does.
                HardwareHubClient.Start(_site.Url);
                HardwareHubClient.Invoke("Open", hardwareID).Wait();
                Assert.Equal(hardwareID, (int)door.WaitFor("Open")[0]);
            }
        }

        [Fact]
        public void AFailingCallFailsForTheCallerAndIsLoggedByHubLogModule()
        {
            using (var page = Browser())
            {
                // A null posto name makes the call throw. The caller sees an exception,
                // HubLogModule logs a NullReferenceException at ERROR, and the connection stays
                // usable.
                Assert.ThrowsAny<Exception>(() => page.Call("DesligarPostoRemoto", (object)null));
                var log = File.ReadAllLines(Path.Combine(_site.Root, "App_Data", "logs", "portal.log"));
                Assert.Contains(log, l => l.Contains(" ERROR SIGEPortal.Hubs.HubLogModule ") && l.Contains("NullReferenceException"));
                Assert.True(page.Call<bool>("IsAlive"));
            }
        }
    }
}
