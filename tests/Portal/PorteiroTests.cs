/*
 * Drives the gatehouse screens of the portal end to end through the shared test site: each test
 * seeds rows with App.DB2, signs an operator in at the workstation of a HubTests.Portao, then
 * requests pages and JSON endpoints under /Apps/ and asserts on the bodies or on the stored rows.
 * The Porteiro helper builds the cookie: an operator with the given keys (or the default set), the
 * login cookie, and a hostname naming the gate's workstation. Get, Json and Post all route through
 * the fixture, and Post and Json parse the reply with Parse, which turns a non-JSON answer into a
 * readable failure. Settings such as PorteiroLocalManual hold only inside their using blocks.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using IntegracoesDeDados.Logica.Inovar;
using IntegracoesDeDados.Logica.Inovar.Models;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>Inovar's meetings (the stand-in's, in the site's process) as a test schedules them.</summary>
    public class InovarProbeController : Controller
    {
        /// <summary>
        /// Schedules one meeting for the given ID on today plus dias at 10:00, with a parent name
        /// built from the ID and the given nif, so a test can create a meeting on any day relative
        /// to today and decide whether it is notifiable.
        /// </summary>
        public ActionResult Agenda(long id, string nif, string chave, int dias = 0, bool notificavel = true)
        {
            InovarAtendimentoEE.Agenda(new InovarPedidoAtendimentoEE { Id = id, Data = DateTime.Today.AddDays(dias), Hora = "10:00", NomeEE = "Encarregado " + id, NifEE = nif, NomeAluno = "Aluno" }, chave, notificavel);
            return Content("ok");
        }

        /// <summary>
        /// Answers "True" or "False" as text, depending on whether the meeting ID is among those
        /// recorded in InovarAtendimentoEE.Notificacoes, so a test can check a notification over
        /// plain HTTP.
        /// </summary>
        public ActionResult Notificado(long id) { return Content(InovarAtendimentoEE.Notificacoes.Contains(id).ToString()); }
    }

    /// <summary>The gatehouse (SIGEPorteiro, 008) in the portal: an operator with AppPorteiro at a workstation whose screens show
    /// a gate (HubTests.Portao), its manual point the gate's.</summary>
    [Collection("Database")]
    public partial class PorteiroTests : IClassFixture<PorteiroTests.Site>
    {
        /// <summary>
        /// The fixture shared by every test of the class, so all of them talk to the same running
        /// site.
        /// </summary>
        public class Site : PortalSite { public Site() : base(false) { } }

        /// <summary>
        /// Default keys granted when Porteiro is called with none; VerVideoDeAcessos is not among
        /// them, so by default the access feed reports no camera.
        /// </summary>
        static readonly string[] Chaves = { "AppPorteiro", "SaidaAcompanhada", "ConsultarAcessos", "ConsultarHorarioUtilizador", "EntradaManual", "SubstituicaoCartao",
                                            "Visitantes", "UtilizadoresDentro", "UltimoTempo", "Reunioes", "AbrirPorta", "DesligarPosto" };

        /// <summary>
        /// The shared site; every request in these tests goes through it.
        /// </summary>
        readonly Site _site;
        public PorteiroTests(Site site) { _site = site; }

        /// <summary>The operator's cookie (its keys) at the gate's workstation.</summary>
        string Porteiro(HubTests.Portao portao, params string[] chaves)
        {
            // Filled by SignInTests.Operador so the keys can be attached to this operator before
            // logging in.
            DOOperador operador;
            // The same code is passed here and to Login below, so the two must stay equal or the
            // sign-in fails.
            var card = SignInTests.Operador("1357", out operador);
            // An empty chaves array falls back to Chaves, so Porteiro(portao) yields an operator
            // holding every gatehouse key.
            SignInTests.GiveKeys(operador, chaves.Length == 0 ? Chaves : chaves);
            // The hostname cookie names the gate's workstation, which is how the site learns which
            // points and terminals belong to this operator.
            return SignInTests.AuthCookie(SignInTests.Login(_site, card, "1357")) + "; hostname=" + portao.Posto.Nome;
        }

        /// <summary>
        /// Every URL is taken relative to /Apps/; ajax defaults to true, so callers pass false to
        /// get the full page instead of a fragment.
        /// </summary>
        Response Get(string url, string cookie, bool ajax = true) { return _site.Get("/Apps/" + url, ajax, cookie: cookie); }

        /// <summary>
        /// GET followed by JSON parsing, for endpoints that answer GET with JSON.
        /// </summary>
        JToken Json(string url, string cookie) { return Parse(url, Get(url, cookie)); }

        /// <summary>
        /// POSTs an url-encoded form and parses the JSON reply.
        /// </summary>
        JToken Post(string url, string form, string cookie) { return Parse(url, _site.Post("/Apps/" + url, form, cookie: cookie)); }

        /// <summary>
        /// Parses the reply as JSON; when it is not JSON (an error page, say), the test fails with
        /// the URL, the status and the page text instead of a bare parse error.
        /// </summary>
        static JToken Parse(string url, Response resposta)
        {
            try { return JToken.Parse(resposta.Body); }
            catch (Newtonsoft.Json.JsonException)
            {
                // Drops everything before <body> when present, so the head's scripts and styles do
                // not crowd the message.
                var corpo = resposta.Body.Contains("<body>") ? resposta.Body.Substring(resposta.Body.IndexOf("<body>")) : resposta.Body;
                // Replaces every tag with a space, then collapses runs of whitespace into one
                // space, leaving readable text.
                corpo = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(corpo, "<[^>]*>", " "), @"\s+", " ");
                // Caps the message at 2000 characters; a shorter body is used whole.
                throw new Xunit.Sdk.XunitException(url + " " + resposta.Status + ": " + corpo.Substring(0, Math.Min(2000, corpo.Length)));
            }
        }

        [Fact]
        public void TheGateScreenNeedsAppPorteiroAndShowsTheSchoolTheLeftMenuOfTheKeysHeldAndTheFeed()
        {
            var portao = new HubTests.Portao();
            // An operator holding EntradaManual but not AppPorteiro, used to prove that the gate
            // screen is refused.
            var semApp = Porteiro(portao, "EntradaManual");
            // A full-page request without the key shows the refusal text.
            Assert.Contains("Sem permissão", Get("Porteiro/Index", semApp, false).Body);
            // An ajax request gets the refusal as a fragment marked sem-permissao and with no html
            // element.
            Assert.Contains("sem-permissao", Get("Porteiro/Index", semApp).Body);
            Assert.DoesNotContain("<html", Get("Porteiro/Index", semApp).Body);

            var cookie = Porteiro(portao, "AppPorteiro", "EntradaManual", "ConsultarAcessos", "DesligarPosto");
            // Index answers with a redirect; the first header line starting with Location is cut
            // after its first 10 characters, "Location: ", to compare the target path.
            Assert.Equal("/Apps/Porteiro/PorteiroHorizontal", Get("Porteiro/Index", cookie, false).Headers.Split('\n').First(h => h.StartsWith("Location")).Substring(10).Trim());
            var pagina = Get("Porteiro/PorteiroHorizontal", cookie, false).Body;
            Assert.Contains(DOEscola.Get().Nome, pagina);
            // The page records the app's ID in the browser's sessionStorage as 2.
            Assert.Contains("sessionStorage.setItem(\"AppID\", 2)", pagina);
            Assert.Contains("porteiro-feed", pagina);
            // With no manual point configured, the manual entry menu item points at the
            // ErroSemLocalManual panel.
            Assert.Contains("/Apps/Porteiro/ErroSemLocalManual", pagina);
            Assert.Contains("/Apps/Porteiro/HistoricoDeAcessos", pagina);
            Assert.Contains("quabelor.hardware.posto.fecharPosto()", pagina);
            // Visitantes is not among the keys given, so its menu entry must be absent.
            Assert.DoesNotContain("/Apps/Porteiro/Visitantes", pagina);
            // With the gate's point set as the manual point for the block's duration, the menu
            // opens the EntradaManual panel; the quotes appear HTML-encoded as &#39;.
            using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
                Assert.Contains("showMenuContentAjax(&#39;EntradaManual&#39;", Get("Porteiro/PorteiroHorizontal", cookie, false).Body);
            // The p parameter sets the column count of the vertical layout: p=3 gives a
            // three-column grid.
            Assert.Contains("repeat(3, 1fr)", Get("Porteiro/PorteiroVertical?p=3", cookie, false).Body);
        }

        [Fact]
        public void EachPanelOfTheLeftMenuRendersItsFormAndAnAccessRendersAsTheFeedShowsIt()
        {
            var portao = new HubTests.Portao();
            var cookie = Porteiro(portao);
            // The manual point is configured so that panels needing one, EntradaManual among them,
            // render their form rather than an error.
            using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
                foreach (var painel in new[] { "ErroSemLocalManual", "SaidasAcompanhadas", "HistoricoDeAcessos", "ConsultaDeAcessos", "Horarios", "EntradaManual", "Reunioes",
                                               "AbrirPortaView", "SubstituirCartao", "Visitantes", "UtilizadorDentro", "HistoricoAlertas", "Mensagens", "UltimoTempo", "CustomWizardForm" })
                {
                    var resposta = Get("Porteiro/" + painel, cookie);
                    // On failure, the message shows the panel's name and the first 2000 characters
                    // of its body.
                    Assert.True(resposta.Status == 200, painel + ": " + resposta.Body.Substring(0, Math.Min(2000, resposta.Body.Length)));
                }
            // A POST with an empty form to CustomWizardForm answers the plain text OK.
            Assert.Equal("OK", _site.Post("/Apps/Porteiro/CustomWizardForm", "", cookie: cookie).Body);

            // The reply is HTML-decoded so the accented words can be compared as plain text; the
            // relative image URL "../Imagem/View/7" is expected to come back as "/Imagem/View/7".
            var alerta = HttpUtility.HtmlDecode(_site.Post("/Apps/Porteiro/Alerta", "name=Ana+Silva&className=5A&granted=false&reason=Sem+permiss%C3%A3o&direction=S&accessPoint=Port%C3%A3o&imageUrl=..%2FImagem%2FView%2F7", cookie: cookie).Body);
            // granted=false gives the alert the denied class, and direction=S is shown as Saída.
            Assert.Contains("porteiro-alerta denied", alerta);
            Assert.Contains("Ana Silva", alerta);
            Assert.Contains("Sem permissão", alerta);
            Assert.Contains("src=\"/Imagem/View/7\"", alerta);
            Assert.Contains(">Saída<", alerta);
        }

        [Fact]
        public void TheFeedListsTheAccessesAtThisWorkstationsPointsOfTheDaysGroupClassAndTextAsked()
        {
            var portao = new HubTests.Portao();
            // A second gate whose access must not show up in the feed of the first gate's
            // workstation.
            var outro = new HubTests.Portao();
            var grupo = new DOUtilizadorGrupo { Nome = HubTests.Nome("Grupo") };
            Assert.True(App.DB2.Insert(grupo).Ok);
            // Puts the student in the new group so the grupoid filter can be checked.
            Assert.True(App.DB2.Insert(new DOUtilizadorGrupos { refUtilizador = portao.Aluno.ID, refUtilizadorGrupo = grupo.ID }).Ok);
            foreach (var p in new[] { portao, outro })
                Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = p.Aluno.ID, refCartao = p.Cartao.ID, Data = DateTime.Now, Hora = DateTime.Now, InOut = AcessoTipos.Entrada, TipoAcesso = AccessValidation.OK, refPontoAcesso = p.Ponto.ID, refLocal = p.Local.ID }).Ok);
            // An older access, three days ago, with no card and no place, recorded as NOK; inside
            // the five-day range it brings the feed to two rows.
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = portao.Aluno.ID, Data = DateTime.Today.AddDays(-3), Hora = DateTime.Today.AddDays(-3), InOut = AcessoTipos.Saida, TipoAcesso = AccessValidation.NOK, refPontoAcesso = portao.Ponto.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOPontoAcessoCamera { refAcessoPonto = portao.Ponto.ID }).Ok);
            var cookie = Porteiro(portao);
            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            // Every query covers the last five days up to today; the filter text is appended to
            // that form.
            Func<string, JArray> acessos = filtro => (JArray)Post("Porteiro/Acessos_Read", "inicio=" + DateTime.Today.AddDays(-5).ToString("yyyy-MM-dd") + "&fim=" + hoje + filtro, cookie)["Data"];

            var todos = acessos("");
            // Two rows: today's entry and the older exit at this gate, while the other gate's
            // entry is left out.
            Assert.Equal(2, todos.Count);
            Assert.All(todos, a => Assert.Equal(portao.Aluno.Nome, (string)a["Name"]));
            // The default keys lack VerVideoDeAcessos, so no row reports a camera even though one
            // is installed.
            Assert.All(todos, a => Assert.False((bool)a["TemCamara"]));
            // Exactly one returned row is granted: today's OK entry, since the older one was
            // stored as NOK.
            Assert.Single(acessos("&inicio=" + hoje).Where(a => (bool)a["Granted"]));
            Assert.Equal(2, acessos("&grupoid=" + grupo.ID).Count);
            // A group ID a million past the new one is expected to match nothing.
            Assert.Empty(acessos("&grupoid=" + (grupo.ID + 1000000)));
            Assert.Equal(2, acessos("&txt=" + HttpUtility.UrlEncode(portao.Aluno.Nome)).Count);
            // Only today's access carries the card, so filtering by card number leaves one row.
            Assert.Single(acessos("&txt=" + portao.Cartao.CardNumber));
            // The student is in no class with ID 1, so the class filter yields nothing.
            Assert.Empty(acessos("&turmaid=1"));
            var comVideo = Porteiro(portao, "AppPorteiro", "VerVideoDeAcessos");
            // With VerVideoDeAcessos, today's access at the point with a camera reports it.
            Assert.All((JArray)Post("Porteiro/Acessos_Read", "inicio=" + hoje + "&fim=" + hoje, comVideo)["Data"], a => Assert.True((bool)a["TemCamara"]));
        }

        [Fact]
        public void AUserWithoutAPhotoShowsThePlaceholder()
        {
            var portao = new HubTests.Portao();
            // A user with no image asks for image 0; the reply must still be 200, as an SVG
            // placeholder.
            var foto = Get("Imagem/View/" + (portao.Aluno.refImagem ?? 0), Porteiro(portao), false);
            Assert.True(foto.Status == 200 && foto.Headers.Contains("Content-Type: image/svg+xml"), foto.ToString());
        }

        [Fact]
        public void PanicAlertsAndWhoIsInsideEachPlaceAreListed()
        {
            var portao = new HubTests.Portao();
            // A panic alert raised by the student.
            Assert.True(App.DB2.Insert(new DOAlertas { BoardID = "placa", Data = DateTime.Now, refUtilizador = portao.Aluno.ID }).Ok);
            // An entry into the gate's place with no exit afterwards, so the student counts as
            // inside.
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = portao.Aluno.ID, Data = DateTime.Now, InOut = AcessoTipos.Entrada, TipoAcesso = AccessValidation.OK, refPontoAcesso = portao.Ponto.ID, refLocal = portao.Local.ID }).Ok);
            var cookie = Porteiro(portao);
            // The test expects the alert to be listed under the student's name with reason Atrio.
            Assert.Contains((JArray)Post("Porteiro/HistoricoAlertas_Read", "", cookie)["Data"], a => (string)a["Name"] == portao.Aluno.Nome && (string)a["Reason"] == "Atrio");
            // The gate's place counts one person inside: the entry stored above.
            Assert.Equal(1, (int)((JArray)Post("Porteiro/UtilizadorDentro_Read", "", cookie)["Data"]).Single(z => (string)z["Zona"] == portao.Local.Nome)["Quantidade"]);
            // The wizard's search by name finds the student and reports the place they are in.
            var dentro = (JArray)Post("WizardUtlizadoresDentro/Read", "search=" + HttpUtility.UrlEncode(portao.Aluno.Nome), cookie)["Data"];
            Assert.Equal(portao.Local.Nome, (string)dentro.Single()["Local"]);
            Assert.Equal(200, Get("WizardUtlizadoresDentro/Index", cookie).Status);
        }

        [Fact]
        public void TheWorkstationsDoorTerminalsAreListedByKindAndOnlyAnEthernetOneIsSaidToOpen()
        {
            var portao = new HubTests.Portao();
            // Looked up before the raw inserts below change the place table.
            var local = App.DB2.FindByKey<DOAcessoLocal>(portao.Local.ID);
            // (the terminals' SQL joins their access point with the place of the same ID)
            App.DB2.Execute("insert into tblAcessoLocal (ID, Nome) values (@Ponto, 'Local do ponto') on conflict (ID) do nothing", new { Ponto = portao.Ponto.ID });
            // Moves the place table's ID sequence past the highest ID, since the explicit insert
            // above bypasses it and later inserts would otherwise collide.
            App.DB2.Execute("select setval(pg_get_serial_sequence('tblAcessoLocal', 'id'), (select max(ID) from tblAcessoLocal))", null);
            // Ties the workstation to the place that has the point's ID, which the terminals'
            // query follows.
            Assert.True(App.DB2.Insert(new DOPostoDadosExtra { refPosto = portao.Posto.ID, refLocal = portao.Ponto.ID }).Ok);
            // An Ethernet terminal, a biometric one, and one with neither link; the third is
            // expected to be left out of the list.
            foreach (var t in new[] { new DOAcessoTerminal { refAcessoPonto = portao.Ponto.ID, refRedeEthernet = 5 }, new DOAcessoTerminal { refAcessoPonto = portao.Ponto.ID, refBioTerminal = 6 }, new DOAcessoTerminal { refAcessoPonto = portao.Ponto.ID } })
                Assert.True(App.DB2.Insert(t).Ok);
            var cookie = Porteiro(portao);
            var terminais = (JArray)Post("Porteiro/ReadTerminais", "", cookie)["Data"];
            // Compared after sorting, since the list's order is not what is under test.
            Assert.Equal(new[] { (int)global::QuabeLor.Core.Hardware.AcessoTerminalTipos.Ethernet, (int)global::QuabeLor.Core.Hardware.AcessoTerminalTipos.Bioterminal }, terminais.Select(t => (int)t["Tipo"]).OrderBy(t => t));
            // An Ethernet terminal gets the open request, with device 5 matching the
            // refRedeEthernet set above.
            Assert.Equal("Pedido enviado com sucesso", (string)Post("Porteiro/AbrirPorta", "ID=1&DeviceID=5&Tipo=Ethernet", cookie)["Value"]);
            // A biometric terminal does not support opening the door, and the reply says so in
            // Message.
            Assert.Equal("Funcionalidade não suportada pelo terminal.", (string)Post("Porteiro/AbrirPorta", "ID=2&DeviceID=6&Tipo=Bioterminal", cookie)["Message"]);
            // without the door's key the door is not opened
            Assert.False((bool)Post("Porteiro/AbrirPorta", "ID=1&DeviceID=5&Tipo=Ethernet", Porteiro(portao, "AppPorteiro"))["Ok"]);
        }

        [Fact]
        public void TheSearchGridsFindUsersByGroupClassAndTextInTheModeChosenAndAUsersHistoryInARange()
        {
            var portao = new HubTests.Portao();
            // A class in the year that HubTests.Portao.AnoLectivo returns, so class searches can
            // find the student.
            var turma = new DOTurma { Nome = "A", Ano = "5", AnoTurma = "5.º A", refAnoLectivo = HubTests.Portao.AnoLectivo().ID };
            Assert.True(App.DB2.Insert(turma).Ok);
            // Moves the student's year record into the new class.
            App.DB2.UpdateProperties<DOUtilizadorAnoLectivo>(new { refTurma = turma.ID }, "refUtilizador = " + portao.Aluno.ID);
            // Adding 90000 to the ID gives each run a process number that does not clash, and the
            // full name gains an accented word.
            App.DB2.UpdateProperties<DOUtilizador>(new { Processo = 90000 + portao.Aluno.ID, NomeCompleto = portao.Aluno.Nome + " Conceição" }, portao.Aluno.ID);
            // An automatic OK entry ten days ago, outside today's range.
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = portao.Aluno.ID, Data = DateTime.Today.AddDays(-10), Hora = DateTime.Today.AddDays(-10), Manual = false, InOut = AcessoTipos.Entrada, TipoAcesso = AccessValidation.OK, refPontoAcesso = portao.Ponto.ID, refLocal = portao.Local.ID }).Ok);
            // A manual NOK exit today, the only access inside today's range.
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = portao.Aluno.ID, Data = DateTime.Now, Hora = DateTime.Now, Manual = true, InOut = AcessoTipos.Saida, TipoAcesso = AccessValidation.NOK, refPontoAcesso = portao.Ponto.ID, refLocal = portao.Local.ID }).Ok);
            var cookie = Porteiro(portao);
            // Every search posts its filter as a form to the user search grid.
            Func<string, JArray> procura = filtro => (JArray)Post("Grids/GridProcuraUtilizadores_Read", filtro, cookie)["Data"];

            Assert.Equal(portao.Cartao.CardNumber, (long)procura("turmaId=" + turma.ID).Single()["NumCartao"]);
            // filtro=3 matches the process number: the same number finds the student here but
            // nothing under filtro=4 below.
            Assert.Single(procura("nomeOuCartaoOuProcesso=" + (90000 + portao.Aluno.ID) + "&filtro=3"));
            Assert.Empty(procura("nomeOuCartaoOuProcesso=" + (90000 + portao.Aluno.ID) + "&filtro=4"));
            // filtro=4 matches the card number instead.
            Assert.Single(procura("nomeOuCartaoOuProcesso=" + portao.Cartao.CardNumber + "&filtro=4"));
            Assert.Single(procura("nomeOuCartaoOuProcesso=" + HttpUtility.UrlEncode(portao.Aluno.Nome) + "&filtro=2&turmaId=" + turma.ID));
            // A group ID a million past the class ID is expected to match no group, so even the
            // right name finds nothing.
            Assert.Empty(procura("nomeOuCartaoOuProcesso=" + HttpUtility.UrlEncode(portao.Aluno.Nome) + "&grupoId=" + (turma.ID + 1000000)));
            // The search modes on offer are 2, 3 and 4, while NoFilter lists only 1.
            Assert.Equal(new[] { 2, 3, 4 }, Post("Grids/GetNomeCartaoProcesso", "", cookie).Select(f => (int)f["ID"]));
            Assert.Equal(1, (int)Post("Grids/NoFilter", "", cookie).Single()["ID"]);
            Assert.Equal(portao.Aluno.ID, (long)((JArray)Post("Grids/GridConsultaUtilizadores_Read", "turmaId=" + turma.ID, cookie)["Data"]).Single()["ID"]);

            var dia = DateTime.Today.ToString("yyyy-MM-dd");
            var historico = (JArray)Post("Grids/GridHistoricoAcessosByUtilizador_Read", "dataI=" + dia + "&dataF=" + dia + "&UserID=" + portao.Aluno.ID, cookie)["Data"];
            // Only today's manual exit falls in the range, and it is recorded as not valid.
            Assert.False((bool)historico.Single()["AcessoValido"]);
            Assert.Equal(portao.Ponto.Nome, (string)historico.Single()["PontoAcesso"]);
            // With filtro=1 the same one-day range returns both accesses, the one ten days old
            // included.
            Assert.Equal(2, ((JArray)Post("Grids/GridHistoricoAcessosByUtilizador_Read", "dataI=" + dia + "&dataF=" + dia + "&filtro=1&UserID=" + portao.Aluno.ID, cookie)["Data"]).Count);

            foreach (var grelha in new[] { "GridProcuraUtilizadores", "GridConsultaUtilizadores", "GridHistoricoAcessosByUtilizador", "GridProcuraProfessores", "GridProcuraTurmas" })
                Assert.Equal(200, Get("Grids/" + grelha, cookie).Status);
            // The auxGridId parameter becomes the rendered grid's element ID.
            Assert.Contains("id=\"users-grid\"", Get("Grids/GridProcuraUtilizadores?auxGridId=users-grid", cookie).Body);
        }

        [Fact]
        public void TheTeachersAndClassesLookupsIgnoreAccentsAndAreReadOnlyByPostAndTheFiltersListTheYearsClassesAndTheirUsersGroups()
        {
            var portao = new HubTests.Portao();
            var professor = new DOUtilizador { Nome = "Prof", NomeCompleto = "João " + HubTests.Nome("Gonçalves"), Tipo = UtilizadorGrupoTipos.Docente };
            Assert.True(App.DB2.Insert(professor).Ok);
            // The accented name lets the class search be tried without accents.
            var turma = new DOTurma { Nome = HubTests.Nome("Ção"), Ano = "7", AnoTurma = HubTests.Nome("7"), refAnoLectivo = HubTests.Portao.AnoLectivo().ID };
            Assert.True(App.DB2.Insert(turma).Ok);
            // Points at a year ID a million past the current one, expected not to be active, so
            // this class must not be listed.
            var antiga = new DOTurma { Nome = "Antiga", Ano = "7", AnoTurma = HubTests.Nome("7"), refAnoLectivo = HubTests.Portao.AnoLectivo().ID + 1000000 };
            Assert.True(App.DB2.Insert(antiga).Ok);
            var grupos = new[] { new DOUtilizadorGrupo { Nome = HubTests.Nome("Professores") }, new DOUtilizadorGrupo { Nome = HubTests.Nome("Funcionarios") } };
            foreach (var grupo in grupos) Assert.True(App.DB2.Insert(grupo).Ok);
            // The teacher's group is set after the teacher is inserted, whereas the staff member
            // below gets its group on insert.
            App.DB2.UpdateProperties<DOUtilizador>(new { refUtilizadorGrupo = grupos[0].ID }, professor.ID);
            var funcionario = new DOUtilizador { Nome = "Func", Tipo = UtilizadorGrupoTipos.NaoDocente, refUtilizadorGrupo = grupos[1].ID };
            Assert.True(App.DB2.Insert(funcionario).Ok);
            var cookie = Porteiro(portao);
            Func<string, JArray> lista = url => (JArray)Json(url, cookie);
            Assert.Contains(lista("Turma/GetTurmasActivas"), t => (long)t["ID"] == turma.ID && (string)t["Name"] == turma.AnoTurma);
            Assert.DoesNotContain(lista("Turma/GetTurmasActivas"), t => (long)t["ID"] == antiga.ID);
            // The teachers-and-students group list takes the teacher's group but not the
            // non-teaching staff's, while the active group list includes the latter.
            Assert.Contains(lista("UtilizadorGrupo/GetGruposPofessoresEAlunos"), g => (long)g["ID"] == grupos[0].ID);
            Assert.DoesNotContain(lista("UtilizadorGrupo/GetGruposPofessoresEAlunos"), g => (long)g["ID"] == grupos[1].ID);
            Assert.Contains(lista("UtilizadorGrupo/GetGruposActivos"), g => (long)g["ID"] == grupos[1].ID);
            // Substring(5) drops "João " (five characters), so the search sends "joao" plus the
            // surname with ç written as c: lower case and without accents, it must still find the
            // teacher.
            Assert.Equal(professor.ID, (long)Post("Grids/GridProcuraProfessores_Read", "text=" + HttpUtility.UrlEncode("joao " + professor.NomeCompleto.Substring(5).Replace("ç", "c")), cookie).Single()["ID"]);
            // The class is found under its name with Ç as C and ã as a, and is listed as year, " -
            // ", name.
            Assert.Equal("7 - " + turma.Nome, (string)Post("Grids/GridProcuraTurmas_Read", "text=" + HttpUtility.UrlEncode(turma.Nome.Replace("Ç", "C").Replace("ã", "a")), cookie).Single()["Name"]);
            // A GET to the read action is not answered with 200; these lookups answer only POST.
            Assert.NotEqual(200, Get("Grids/GridProcuraTurmas_Read?text=x", cookie).Status);
        }

        [Fact]
        public void AManualEntryChecksTheCardThenTheRulesAndRecordsTheAccessWithItsReasonPlateAndTicketAndClosesAnOpenCall()
        {
            var portao = new HubTests.Portao();
            DOUtilizador expirado, inativo;
            var caducado = HubTests.Portao.Utilizador(out expirado);
            // Validity is checked and the card expired yesterday.
            App.DB2.UpdateProperties<DOCartao>(new { ValidadeActiva = true, DataValidade = DateTime.Today.AddDays(-1) }, caducado.ID);
            var desactivado = HubTests.Portao.Utilizador(out inativo);
            App.DB2.UpdateProperties<DOCartao>(new { Estado = (int)CartaoEstados.Anulado }, desactivado.ID);
            // A card number from 100000000 up to int.MaxValue, with no user attached.
            var semDono = new DOCartao { CardNumber = new Random().Next(100000000, int.MaxValue) };
            Assert.True(App.DB2.Insert(semDono).Ok);
            DOUtilizador acompanhante;
            HubTests.Portao.Utilizador(out acompanhante);
            // An open call to have the student accompanied, which a recorded access must close.
            var chamada = new DOChamadaAcompanhantes { refAcompanhado = portao.Aluno.ID, refAcompanhante = acompanhante.ID, DataChamada = DateTime.Now };
            Assert.True(App.DB2.Insert(chamada).Ok);
            var cookie = Porteiro(portao);
            // Manual point, plate recording and access printing are all on for the block's
            // duration.
            using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
            using (HubTests.Parametro("RegistaMatricula", "true"))
            using (HubTests.Parametro("ImprimeAcesso", "true"))
            {
                Assert.Equal(200, Get("WizardEntradaManual/Index", cookie).Status);
                Assert.Contains(Json("WizardEntradaManual/Utilizadores_Read?nomeOuCartaoOuProcesso=" + portao.Cartao.CardNumber, cookie)["Data"], u => (long)u["ID"] == portao.Aluno.ID);
                // uid=0 checks a card by its number alone and returns the refusal text.
                Func<long, string> motivo = card => (string)Json("WizardEntradaManual/UtilizadorSelecionado_Info?uid=0&direction=1&card=" + card, cookie)["AccessResult"];
                // Card 1 is expected to be unknown, then in order: no owner, expired, annulled.
                Assert.Equal(new[] { "Cartão não registado", "Cartão sem utilizador atribuído", "Cartão com validade expirada", "Cartão inativo" },
                             new[] { 1L, semDono.CardNumber.Value, caducado.CardNumber.Value, desactivado.CardNumber.Value }.Select(motivo));
                var info = Json("WizardEntradaManual/UtilizadorSelecionado_Info?uid=" + portao.Aluno.ID + "&direction=1&card=" + portao.Cartao.CardNumber, cookie);
                Assert.True((bool)info["AccessGranted"]);
                Assert.Equal(portao.Aluno.Nome, (string)info["Name"]);

                // WizardUserId=0 is refused before any rule is checked.
                Assert.Equal("Tem de escolher um utilizador", (string)Post("WizardEntradaManual/ValidarSubmeter", "WizardUserId=0&CardNumber=1&Direction=1", cookie)["Message"]);
                var entrada = Post("WizardEntradaManual/ValidarSubmeter", "WizardUserId=" + portao.Aluno.ID + "&CardNumber=" + portao.Cartao.CardNumber + "&Direction=1&Reason=" + HttpUtility.UrlEncode("Esqueceu o cartão") + "&Matricula=AA-00-BB", cookie);
                Assert.True((bool)entrada["Ok"]);
                Assert.True((bool)entrada["Value"]["granted"]);
                var registo = App.DB2.FindByKey<DOUtilizadorAcesso>((long)entrada["Value"]["ID"]);
                Assert.True(registo.Manual.Value);
                // A manual entry is stored as manual with type CartaoManual, not as the rule's
                // result.
                Assert.Equal(AccessValidation.CartaoManual, registo.TipoAcesso);
                Assert.Equal("Esqueceu o cartão", registo.Motivo);
                Assert.Equal("AA-00-BB", DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(registo.ID).Matricula);
                // A reason given as free text is also kept in the reasons table, which the exit
                // below reuses by ID.
                Assert.True(App.DB2.Query<DOMotivo>().Where("Nome = 'Esqueceu o cartão'").Any());
                // Recording the access closed the open call created above.
                Assert.False(DOChamadaAcompanhantes.ChamadaAtiva(portao.Aluno.ID));
                // an access the database refuses to store (observations over its 400 characters) is not said to be recorded
                var recusada = Post("WizardEntradaManual/ValidarSubmeter", "WizardUserId=" + portao.Aluno.ID + "&CardNumber=" + portao.Cartao.CardNumber + "&Direction=1&Observations=" + new string('x', 401), cookie);
                Assert.Equal(new object[] { false, "Erro ao introduzir o registo" }, new[] { "Ok", "Message" }.Select(k => ((JValue)recusada[k]).Value));

                var motivoID = App.DB2.Query<DOMotivo>().Where("Nome = 'Esqueceu o cartão'").FirstOrDefault().ID;
                // Reason is here the ID of the reason stored earlier, and the access is stored
                // with that reason's name; Direction=9 is expected to come back as an exit, S.
                var saida = Post("WizardEntradaManual/ValidarSubmeter", "WizardUserId=" + portao.Aluno.ID + "&CardNumber=" + portao.Cartao.CardNumber + "&Direction=9&Reason=" + motivoID, cookie);
                Assert.Equal("S", (string)saida["Value"]["direction"]);
                Assert.Equal("Esqueceu o cartão", App.DB2.FindByKey<DOUtilizadorAcesso>((long)saida["Value"]["ID"]).Motivo);

                var semCartao = new DOUtilizador { Nome = HubTests.Nome("Aluno"), Tipo = UtilizadorGrupoTipos.Aluno };
                Assert.True(App.DB2.Insert(semCartao).Ok);
                Assert.True(App.DB2.Insert(new DOChamadaAcompanhantes { refAcompanhado = semCartao.ID, refAcompanhante = acompanhante.ID, DataChamada = DateTime.Now }).Ok);
                // CardNumber=0 records an entry for a user who has no card, plate included.
                var semCartaoEntrada = Post("WizardEntradaManual/ValidarSubmeter", "WizardUserId=" + semCartao.ID + "&CardNumber=0&Direction=1&Matricula=CC-11-DD", cookie);
                Assert.True((bool)semCartaoEntrada["Ok"], semCartaoEntrada.ToString());
                Assert.Equal(semCartao.Nome, (string)semCartaoEntrada["Value"]["name"]);
                Assert.Equal("CC-11-DD", DOUtilizadorAcessoInfo.GetByUtilizadorAcesso((long)semCartaoEntrada["Value"]["ID"]).Matricula);
                // This user's open call is closed too, the same way as for a user with a card.
                Assert.False(DOChamadaAcompanhantes.ChamadaAtiva(semCartao.ID));
            }
        }
    }
}
