/*
 * Drives the Gestor area as a signed-in operator and asserts on status codes, redirect headers and
 * HTML. SignIn stores the auth cookie. Send reuses that cookie and appends the first session
 * cookie the server sets, so values kept in session, such as the chosen establishment, last across
 * requests. Settings are written and removed through Parametro inside finally blocks. The
 * dashboard tests read each widget before and after inserting rows and compare the differences, so
 * data already present does not change the result. Widget and Number scrape those values out of
 * the partial HTML.
 */
using QuabeLor.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGEGestor.Areas.Gestor.Controllers;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>What the Gestor keeps in the session.</summary>
    public class GestorProbeController : System.Web.Mvc.Controller
    {
        /// <summary>
        /// Convert.ToString turns a missing session value into an empty string, so an unset
        /// establishment answers with an empty body.
        /// </summary>
        public System.Web.Mvc.ActionResult Estabelecimento() { return Content(Convert.ToString(Session["Estabelecimento"])); }
    }

    /// <summary>The Gestor (007's SIGEGestor plug-in, /Apps/Gestor) behind the licence check (the test removes that one filter),
    /// signed in as an operator the test makes.</summary>
    [Collection("Database")]
    public class GestorTests : IClassFixture<PortalJobTests.Site>
    {
        readonly PortalSite _site;
        public GestorTests(PortalJobTests.Site site) { _site = site; }

        /// <summary>
        /// Set by SignIn and grown by Send; it must be set before Send runs, since Send reads it.
        /// </summary>
        string _cookie;

        /// <summary>
        /// The operator gets its keys before logging in, so the cookie carries exactly those keys;
        /// a failed login stops the test at the null check.
        /// </summary>
        DOOperador SignIn(params string[] keys)
        {
            DOOperador operador;
            var cardNumber = SignInTests.Operador("1234", out operador);
            SignInTests.GiveKeys(operador, keys);
            _cookie = SignInTests.AuthCookie(SignInTests.Login(_site, cardNumber, "1234"));
            Assert.NotNull(_cookie);
            return operador;
        }

        /// <summary>A request with the operator's cookies; the session's cookie, once answered, goes with the next ones.</summary>
        Response Send(string url, string form = null, bool ajax = false)
        {
            var response = form == null ? _site.Get(url, ajax, cookie: _cookie) : _site.Post(url, form, cookie: _cookie);
            // Multiline lets ^ match at each header line, and the group captures name=value up to
            // the first semicolon.
            var session = Regex.Match(response.Headers, "^Set-Cookie: (ASP.NET_SessionId=[^;]+)", RegexOptions.Multiline);
            // Only the first session cookie is appended; later Set-Cookie headers for the session
            // are ignored.
            if (session.Success && !_cookie.Contains("ASP.NET_SessionId")) _cookie += "; " + session.Groups[1].Value;
            return response;
        }

        static Response Ok(Response response)
        {
            // The whole response becomes the failure message.
            Assert.True(response.Status == 200, response.ToString());
            return response;
        }

        internal static void Parametro(string chave, string valor)
        {
            // Deleting first means repeated calls never leave two rows for one key, and a null
            // valor leaves the key absent.
            App.DB2.Delete<DOConfigParam>("Chave = @Chave", new { Chave = chave });
            if (valor != null) Assert.True(App.DB2.Insert(new DOConfigParam { Chave = chave, Valor = valor }).Ok);
        }

        /// <summary>
        /// Eight hex characters of a new GUID keep names from clashing with rows of earlier runs.
        /// </summary>
        static string Unique(string name) { return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        [Fact]
        public void MenuPrincipalSendsAGestorOnlyOperatorToTheGestorAndHomeIndexBringsItBack()
        {
            // With only AppGestor, both MenuPrincipal and Home/Index redirect into the Gestor
            // shell.
            SignIn("AppGestor");
            var menu = Send("/Home/MenuPrincipal");
            Assert.Equal(302, menu.Status);
            Assert.Contains("Location: /Apps/Gestor/Main/Index", menu.Headers);

            var shell = Ok(Send("/Apps/Gestor/Main/Index")).Body;
            Assert.Contains("<title>Gestor</title>", shell);
            Assert.Contains("id=\"TopBarMenu\"", shell);
            var home = Send("/Home/Index");
            Assert.Equal(302, home.Status);
            Assert.Contains("Location: /Apps/Gestor/Main/Index", home.Headers);
        }

        [Fact]
        public void IndexRendersTheShellWithTheLeftMenuOfTheOperatorsKeysSettingsAndReports()
        {
            // Settings that switch on left-menu entries; each is removed in finally.
            var parametros = new Dictionary<string, string> { { "SigeBox", "1" }, { "UsaAAAF", "1" }, { "TipoDeRefeicoes", "Agendadas" },
                { "IntegracaoSIGAActiva", "1" }, { "ModoEmpresa", "1" }, { "BioUsaFPI", "1" } };
            var relatorio = Unique("Relatorio");
            // Two reports at the same menu location; in SQL, || builds the first file name from
            // Nome. The second needs the key RelatorioSecreto, which the operator lacks.
            App.DB2.Execute("insert into tblRelatorio (Nome, Ficheiro, Descricao, Localizacao) values (@Nome, @Nome || '.trdp', 'Listagem_de_cartoes', 'leftmenu/GestaoUtilizadores'); " +
                            "insert into tblRelatorio (Nome, Ficheiro, Descricao, Localizacao, SecurityKey) values (@Nome || 'S', 'secreto.trdp', 'Secreto', 'leftmenu/GestaoUtilizadores', 'RelatorioSecreto')",
                            new { Nome = relatorio });
            // An active series of type-2 documents without a validation code makes the menu show
            // the AT warning; finally gives it a code so later runs start without it.
            var tipo = new DOTipoDocumento { Descricao = "Fatura", Tipo = 2 };
            Assert.True(App.DB2.Insert(tipo).Ok);
            Assert.True(App.DB2.Insert(new DOTipoDocumentoSerie { refTipoDocumento = tipo.ID, Activa = true }).Ok);
            try
            {
                foreach (var p in parametros) Parametro(p.Key, p.Value);
                SignIn("AppGestor", "Utilizadores", "ListaUtilizadores", "Turmas", "Modulo_Refeicoes", "Menus", "SigeBox",
                       "Modulo_Ferramentas", "GerirCartoes", "SIGAImportUtilizadores");
                var shell = Ok(Send("/Apps/Gestor/Main/Index")).Body;
                Assert.Contains("<div class=\"main-left-inner\">", shell);
                Assert.Contains("<div class=\"main-content-inner\">", shell);
                Assert.Contains("id=\"left-menu-module\"", shell);
                Assert.Contains("data-widget-url=\"/Apps/Gestor/Dashboard/UtilizadoresNaEscola\"", shell);

                var menu = Ok(Send("/Apps/Gestor/Main/MenuModuleLeft", ajax: true)).Body;
                // Matches an item by the text of its label span.
                Func<string, bool> entry = text => menu.Contains("-text\">" + text + "</span>");
                Assert.True(entry("Lista") && entry("Sem Biometria") && entry("Agendamento de menus") && entry("SIGE Box") && entry("AAAF")
                            && entry("Presenças") && entry("Gestão de cartões") && entry("SIGA"), menu);
                Assert.Contains("data-ajax-update=\".main-content .main-content-inner\"", menu);
                // keys the operator lacks, a setting that hides (ModoEmpresa: no classes), groups left empty
                Assert.False(entry("Turmas") || entry("Acessos") || entry("Armários") || entry("Importações") || entry("Exportações"), menu);
                // the reports of the location that the operator may open, described by a UI string's text
                Assert.True(entry("Listagem de cartões"), menu);
                // The space from Unique is encoded as %20 in the report link.
                Assert.Contains("reportName=" + relatorio.Replace(" ", "%20") + ".trdp", menu);
                Assert.False(entry("Secreto"));
                // series without the AT's validation code: the window asks for the AT's credentials, from tomorrow on
                Assert.Contains("séries sem código de validação atribuído pela AT", HttpUtility.HtmlDecode(menu));
                // The date input defaults to tomorrow in yyyy-MM-dd form.
                Assert.Contains("value=\"" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "\"", menu);
            }
            finally
            {
                foreach (var p in parametros) Parametro(p.Key, null);
                App.DB2.UpdateProperties<DOTipoDocumentoSerie>(new { CodigoValidacao = "VALIDADO1" }, "refTipoDocumento = " + tipo.ID);
            }
        }

        [Fact]
        public void MudaEstabelecimentoKeepsAnEstablishmentTheOperatorMaySeeAndRedirectToModuloReachesEachModule()
        {
            var operador = SignIn("AppGestor");
            var visivel = new DOEstablecimento { Nome = Unique("Escola") };
            var outro = new DOEstablecimento { Nome = Unique("Escola") };
            Assert.True(App.DB2.Insert(visivel).Ok && App.DB2.Insert(outro).Ok);
            // A view permission of type Estabelecimento covers visivel only.
            Assert.True(App.DB2.Insert(new DOPermissoesVisualizacao { refOperador = operador.ID, Tipo = global::QuabeLor.Core.DataObjects.FilterTypes.Estabelecimento, refEstabelecimento = visivel.ID }).Ok);

            Assert.True((bool)JObject.Parse(Ok(Send("/Apps/Gestor/Main/MudaEstabelecimento", "estabelecimento=" + visivel.ID)).Body)["Ok"]);
            // The probe can read the session value only because Send carried the session cookie.
            Assert.Equal(visivel.ID.ToString(), Send("/GestorProbe/Estabelecimento").Body);
            // Choosing an establishment without permission redirects to login and leaves the
            // session value as it was.
            var recusado = Send("/Apps/Gestor/Main/MudaEstabelecimento", "estabelecimento=" + outro.ID);
            Assert.Equal(302, recusado.Status);
            Assert.Contains("Location: /Account/Login", recusado.Headers);
            Assert.Equal(visivel.ID.ToString(), Send("/GestorProbe/Estabelecimento").Body);

            // Module ids mapped to the action each redirect reaches; pageToRenderUrl is passed on
            // URL-encoded.
            var modulos = new Dictionary<GestorModuloIDs, string> { { GestorModuloIDs.GestaoDeUtilizadores, "Index" }, { GestorModuloIDs.ControloDeAcessos, "ControloAcessos" },
                { GestorModuloIDs.Refeicoes, "Refeicoes" }, { GestorModuloIDs.Produtos, "Produtos" }, { GestorModuloIDs.Financeiro, "Financeiro" }, { GestorModuloIDs.OutrosModulos, "OutrosModulos" } };
            foreach (var modulo in modulos)
            {
                var redirect = Send("/Apps/Gestor/Main/RedirectToModulo?moduloId=" + modulo.Key + "&pageToRenderUrl=/Apps/Gestor/Main/TesteGridster");
                Assert.Equal(302, redirect.Status);
                Assert.Contains("Location: /Apps/Gestor/Main/" + modulo.Value + "?pageToRenderUrl=%2FApps%2FGestor%2FMain%2FTesteGridster", redirect.Headers);
            }
        }

        [Fact]
        public void ModulePagesNeedTheirKeyGoOnlyToALocalPageAndShowTheOperatorsDashboard()
        {
            // Keys for five modules; OutrosModulos is left without one.
            var operador = SignIn("AppGestor", "Modulo_Utilizadores", "Modulo_Acessos", "Modulo_Refeicoes", "Modulo_Produtos", "Modulo_Financeiro");
            // A dashboard profile for the Refeicoes module. Its id appears on that page, while
            // Produtos, with no profile, shows 0.
            var perfil = new DODashBoardProfile { refOperador = operador.ID, Aplicacao = AppIDs.Gestor, Modulo = (int)GestorModuloIDs.Refeicoes };
            Assert.True(App.DB2.Insert(perfil).Ok);
            var titulos = new Dictionary<string, string> { { "GestaoUtilizadores", "Gestão de utilizadores" }, { "ControloAcessos", "Controlo de acessos" },
                { "Refeicoes", "Refeições" }, { "Produtos", "Produtos" }, { "Financeiro", "Financeiro" } };
            foreach (var modulo in titulos)
            {
                // AJAX requests get the partial without the html shell.
                var partial = Ok(Send("/Apps/Gestor/Main/" + modulo.Key, ajax: true)).Body;
                Assert.Contains("<h2>" + modulo.Value + "</h2>", partial);
                Assert.DoesNotContain("<html>", partial);
            }
            var page = Ok(Send("/Apps/Gestor/Main/Refeicoes")).Body;
            Assert.Contains("<html>", page);
            Assert.Contains("id=\"left-menu-module\"", page);
            Assert.Contains("data-dashboard-profile-id=\"" + perfil.ID + "\"", page);
            Assert.Contains("data-dashboard-profile-id=\"0\"", Send("/Apps/Gestor/Main/Produtos", ajax: true).Body);

            // A local pageToRenderUrl is followed with a redirect; an external one is ignored and
            // the module page renders.
            var local = Send("/Apps/Gestor/Main/Financeiro?pageToRenderUrl=/Apps/Gestor/Main/TesteGridster");
            Assert.Equal(302, local.Status);
            Assert.Contains("Location: /Apps/Gestor/Main/TesteGridster", local.Headers);
            Assert.Contains("<h2>Financeiro</h2>", Ok(Send("/Apps/Gestor/Main/Financeiro?pageToRenderUrl=http://example.invalid/x")).Body);

            // The missing key gives Sem permissão, as a full page or, over AJAX, a partial.
            var semChave = Ok(Send("/Apps/Gestor/Main/OutrosModulos")).Body;
            Assert.Contains("<h2>Sem permissão</h2>", semChave);
            Assert.Contains("<html>", semChave);
            Assert.DoesNotContain("<html>", Ok(Send("/Apps/Gestor/Main/OutrosModulos", ajax: true)).Body);
        }

        [Fact]
        public void EveryMainActionAnswersSemPermissaoToAnOperatorWithoutTheGestor()
        {
            SignIn("Modulo_Utilizadores");
            // Public, instance, declared-only methods stand for the controller's actions. The
            // count check keeps the loop from passing on an empty list.
            var actions = typeof(MainController).GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            Assert.True(actions.Length > 20);
            foreach (var action in actions)
            {
                var url = "/Apps/Gestor/Main/" + action.Name;
                // Actions marked HttpPost get an empty form post; the others get a GET.
                var post = action.GetCustomAttributes(typeof(System.Web.Mvc.HttpPostAttribute), false).Any();
                var page = Ok(post ? Send(url, "") : Send(url));
                Assert.Contains("<h2>Sem permissão</h2>", page.Body);
                Assert.Contains("<html>", page.Body);
            }
            var partial = Ok(Send("/Apps/Gestor/Main/MenuModuleLeft", ajax: true)).Body;
            Assert.Contains("<h2>Sem permissão</h2>", partial);
            Assert.DoesNotContain("<html>", partial);
        }

        [Fact]
        public void DemoPagesRenderAndTheirActionsAnswerAsWritten()
        {
            SignIn("AppGestor");
            // Demo pages, some with a query value that their title echoes.
            foreach (var demo in new[] { "MultiSelectTest", "TesteGridster", "TesteWidgetsDashBoard", "TestChartsTemp?id=3", "BreadCrumbSamplePage",
                                         "ItemViewerContainer", "GridViewerContainer", "BlockContainer", "EditView?itemId=7", "CreateView" })
            {
                Assert.Contains("<html>", Ok(Send("/Apps/Gestor/Main/" + demo)).Body);
                Assert.DoesNotContain("<html>", Ok(Send("/Apps/Gestor/Main/" + demo, ajax: true)).Body);
            }
            Assert.Contains("<h2>Gráfico 3</h2>", HttpUtility.HtmlDecode(Send("/Apps/Gestor/Main/TestChartsTemp?id=3", ajax: true).Body));
            Assert.Contains("<h2>Editar item 7</h2>", Send("/Apps/Gestor/Main/EditView?itemId=7", ajax: true).Body);
            Assert.Contains("<td>40</td><td>980</td><td>21</td><td>54</td>", Send("/Apps/Gestor/Main/TesteWidgetsDashBoard", ajax: true).Body);

            // Page 2 of size 10 returns names 10 to 19 of a total of 100.
            var read = JObject.Parse(Ok(Send("/Apps/Gestor/Main/MultiSelectTestRead?page=2&pageSize=10")).Body);
            Assert.Equal(100, (int)read["Total"]);
            Assert.Equal(Enumerable.Range(10, 10).Select(i => "Name - " + i), read["Data"].Select(i => (string)i["Name"]));

            Assert.Equal("create", Send("/Apps/Gestor/Main/Create", "").Body);
            Assert.Equal("update", Send("/Apps/Gestor/Main/Update", "").Body);
            var delete = JObject.Parse(Send("/Apps/Gestor/Main/Delete", "ids=1&ids=2").Body);
            Assert.False((bool)delete["Ok"]);
            Assert.Equal("Nao apagou nada", (string)delete["Message"]);

            // The file is sent as base64 of ASCII bytes and URL-encoded. The answer carries the
            // decoded bytes with the given content type and file name.
            var pdf = Send("/Apps/Gestor/Main/Pdf_Export_Save", "contentType=application%2Fpdf&fileName=grafico.pdf&base64=" +
                           HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4 grafico"))));
            Assert.Equal("%PDF-1.4 grafico", pdf.Body);
            Assert.Contains("Content-Type: application/pdf", pdf.Headers);
            Assert.Contains("filename=grafico.pdf", pdf.Headers);
            // Without fileName the attachment is named Export.
            Assert.Contains("attachment; filename=Export", Send("/Apps/Gestor/Main/Pdf_Export_Save", "contentType=text%2Fhtml&base64=PGI%2BPC9iPg%3D%3D").Headers);

            Assert.Equal(100, JArray.Parse(Ok(Send("/Apps/Gestor/Main/_BoeingStockData", "")).Body).Count);
        }

        /// <summary>A widget (AJAX: its partial): its single value (under ""), and its table's names and values (of the table captioned so);
        /// a table of zeros is not shown.</summary>
        Dictionary<string, string> Widget(string action, string caption = null)
        {
            // The partial is cut from the given caption onward. A caption absent from the body
            // gives an empty result, which is the case for a table of zeros.
            var body = Ok(Send("/Apps/Gestor/Dashboard/" + action, ajax: true)).Body;
            Assert.DoesNotContain("<html>", body);
            if (caption != null)
            {
                var at = body.IndexOf("<caption>" + HttpUtility.HtmlEncode(caption) + "</caption>", StringComparison.Ordinal);
                if (at < 0) return new Dictionary<string, string>();
                body = body.Substring(at);
            }
            // Only the text up to the first table end after the cut is read; each row pairs a name
            // cell, which may start with an indent span, with a value cell.
            var rows = Regex.Matches(body.Split(new[] { "</table>" }, StringSplitOptions.None)[0],
                                     "<td>(?:<span[^>]*>&nbsp;&nbsp;</span>)? *([^<]*?)</td>\\s*<td class=\"dashboard-widget-value\">([^<]*)</td>");
            var values = new Dictionary<string, string>();
            foreach (Match row in rows) values[HttpUtility.HtmlDecode(row.Groups[1].Value)] = HttpUtility.HtmlDecode(row.Groups[2].Value);
            var single = Regex.Match(body, "<div class=\"dashboard-widget-value\">([^<]*)</div>");
            // A widget's single value is stored under the empty key.
            if (single.Success) values[""] = HttpUtility.HtmlDecode(single.Groups[1].Value);
            return values;
        }

        static decimal Number(Dictionary<string, string> widget, string name)
        {
            string value;
            // A missing name reads as 0, so a row that appears only after the inserts still
            // compares correctly.
            return widget.TryGetValue(name, out value) ? Number(value) : 0;
        }

        static decimal Number(string text)
        {
            // Keeps digits, comma and minus, with the comma as the decimal point: "1.234,50 €"
            // becomes "1234,50" and then 1234.50.
            return decimal.Parse(Regex.Replace(text, "[^0-9,-]", "").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }

        static long Utilizador(long? grupo = null, long? escalao = null)
        {
            var utilizador = new DOUtilizador { Nome = Unique("Aluno") };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            // Group and escalão are set after the insert; null leaves either unset.
            App.DB2.UpdateProperties<DOUtilizador>(new { refUtilizadorGrupo = grupo, refEscalao = escalao }, utilizador.ID);
            return utilizador.ID;
        }

        [Fact]
        public void UserAndAccessWidgetsCountTheRowsOfToday()
        {
            SignIn("AppGestor");
            // The portal-access tables have a column per day, keyed by today's dd/MM.
            var portal = DateTime.Today.ToString("dd/MM");
            Func<string, decimal> today = caption => Number(Widget("AcessoAoPortalDeAlunosEEncarregadosDeEducacao", caption), portal);
            var naEscola = Number(Widget("UtilizadoresNaEscola")[""]);
            var acessos = Widget("AcessosValidosENegados");
            var alunos = today("Alunos");
            var encarregados = today("Encarregados de educação");

            var grupo = new DOUtilizadorGrupo { Nome = Unique("Grupo") };
            var escalao = new DOEscaloes { Nome = Unique("Escalão") };
            Assert.True(App.DB2.Insert(grupo).Ok && App.DB2.Insert(escalao).Ok);
            // Two users enter today and stay. saiu entered yesterday and a minute ago, then left
            // now, so the in-school count rises by 2, while the group counts all 3.
            var dentro = new[] { Utilizador(grupo.ID, escalao.ID), Utilizador(grupo.ID, escalao.ID) };
            var saiu = Utilizador(grupo.ID);
            foreach (var u in dentro) Assert.True(App.DB2.Insert(new DOAcessoLocalUtilizador { refUtilizador = u, refAcessoLocal = 1, AcessoTipo = AcessoTipos.Entrada, Data = DateTime.Now }).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoLocalUtilizador { refUtilizador = saiu, refAcessoLocal = 1, AcessoTipo = AcessoTipos.Entrada, Data = DateTime.Today.AddDays(-1) }).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoLocalUtilizador { refUtilizador = saiu, refAcessoLocal = 1, AcessoTipo = AcessoTipos.Entrada, Data = DateTime.Now.AddMinutes(-1) }).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoLocalUtilizador { refUtilizador = saiu, refAcessoLocal = 1, AcessoTipo = AcessoTipos.Saida, Data = DateTime.Now }).Ok);
            // Three accesses of type 0 and one of type 3 today raise valid accesses by 3 and
            // denied by 1; yesterday's row is not counted.
            foreach (var tipoAcesso in new[] { 0, 0, 0, 3 })
                Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = saiu, Data = DateTime.Now, TipoAcesso = (SIGE.Business.Enums.AccessValidation)tipoAcesso }).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = saiu, Data = DateTime.Today.AddDays(-1) }).Ok);
            // Two student logins and one guardian login today: Alunos +2, Encarregados +1.
            foreach (var tipo in new[] { AuthenticationTypes.Estudante, AuthenticationTypes.Estudante, AuthenticationTypes.EE })
                Assert.True(App.DB2.Insert(new DOAcessoPortalValido { Tipo = tipo, Data = DateTime.Now }).Ok);

            Assert.Equal(naEscola + 2, Number(Widget("UtilizadoresNaEscola")[""]));
            Assert.Equal("2", Widget("UtilizadoresPorTipoNaEscola")[grupo.Nome]);
            Assert.Equal("3", Widget("CountUtilizadoresPorGrupo")[grupo.Nome]);
            Assert.Equal("2", Widget("CountAlunosPorEscalao")[escalao.Nome]);
            var depois = Widget("AcessosValidosENegados");
            Assert.Equal(Number(acessos, "Acessos válidos") + 3, Number(depois, "Acessos válidos"));
            Assert.Equal(Number(acessos, "Acessos negados") + 1, Number(depois, "Acessos negados"));
            Assert.Equal(alunos + 2, today("Alunos"));
            Assert.Equal(encarregados + 1, today("Encarregados de educação"));
        }

        [Fact]
        public void MealProductAndMoneyWidgetsReadTheirRowsAndTheFullViewHasTheShell()
        {
            SignIn("AppGestor");
            var refeicoes = Widget("RefeicoesEPrato");
            var carregamentos = Number(Widget("TotalDeCarregamento")[""]);
            var saldo = Number(Widget("SaldoActual")[""]);

            var periodo = new DOProdPeriodo { Nome = Unique("Almoço") };
            var semMarcacoes = new DOProdPeriodo { Nome = Unique("Jantar") };
            var sopa = new DOProduto { Descricao = Unique("Sopa") };
            var prato = new DOProduto { Descricao = Unique("Prato") };
            var fruta = new DOProduto { Descricao = Unique("Fruta") };
            var caderno = new DOProduto { Descricao = Unique("Caderno"), Stock = 0, StockMinimo = 2 };
            Assert.True(App.DB2.Insert(periodo).Ok && App.DB2.Insert(semMarcacoes).Ok && App.DB2.Insert(sopa).Ok && App.DB2.Insert(prato).Ok && App.DB2.Insert(fruta).Ok && App.DB2.Insert(caderno).Ok);
            // Menus active from yesterday to tomorrow; fruta's period gets no meals.
            foreach (var agenda in new[] { new DORefeicaoAgenda { refPeriodo = periodo.ID, refProduto = sopa.ID }, new DORefeicaoAgenda { refPeriodo = periodo.ID, refProduto = prato.ID },
                                           new DORefeicaoAgenda { refPeriodo = semMarcacoes.ID, refProduto = fruta.ID } })
            {
                agenda.Inicio = DateTime.Today.AddDays(-1);
                agenda.Fim = DateTime.Today.AddDays(1);
                Assert.True(App.DB2.Insert(agenda).Ok);
            }
            var aluno = Utilizador();
            // Today: sopa marked 3 and consumed 2, prato marked 1 and consumed none, giving total
            // +4, consumed +2 and not consumed +2. The 5 marked for tomorrow do not count.
            Assert.True(App.DB2.Insert(new DORefeicao { refUtilizador = aluno, refPeriodo = periodo.ID, refProduto = sopa.ID, DataRefeicao = DateTime.Now, RefeicoesMarcadas = 3, RefeicoesConsumidas = 2 }).Ok);
            Assert.True(App.DB2.Insert(new DORefeicao { refUtilizador = aluno, refPeriodo = periodo.ID, refProduto = prato.ID, DataRefeicao = DateTime.Now, RefeicoesMarcadas = 1 }).Ok);
            Assert.True(App.DB2.Insert(new DORefeicao { refUtilizador = aluno, refPeriodo = periodo.ID, refProduto = prato.ID, DataRefeicao = DateTime.Today.AddDays(1), RefeicoesMarcadas = 5 }).Ok);
            // Type 9 adds 10 and type -9 adds 2.5, giving +7.5 in top-ups; type 2 is left out.
            foreach (var documento in new[] { new DODocumento { TipoDocumentoTipo = 9, Total = 10 }, new DODocumento { TipoDocumentoTipo = -9, Total = 2.5m },
                                              new DODocumento { TipoDocumentoTipo = 2, Total = 100 } })
            {
                documento.Data = DateTime.Now;
                Assert.True(App.DB2.Insert(documento).Ok);
            }
            var aberta = new DOPlano { Nome = Unique("Caixa aberta") };
            var fechada = new DOPlano { Nome = Unique("Caixa fechada") };
            Assert.True(App.DB2.Insert(aberta).Ok && App.DB2.Insert(fechada).Ok);
            // aberta has a row with no DataFecho, while fechada's row is closed now.
            App.DB2.Execute("insert into tblFechoCaixa (refPlano) values (@Aberta); insert into tblFechoCaixa (refPlano, DataFecho) values (@Fechada, localtimestamp)",
                            new { Aberta = aberta.ID, Fechada = fechada.ID });
            // aberta nets 50 − 20 = 30 and fechada 7. SaldoActual rises by 30 only, while
            // SaldoDeCaixa lists both.
            foreach (var linha in new[] { new DOPlanoCC { refPlano = aberta.ID, Valor = 50 }, new DOPlanoCC { refPlano = aberta.ID, Valor = -20 }, new DOPlanoCC { refPlano = fechada.ID, Valor = 7 } })
            {
                linha.Data = DateTime.Now;
                Assert.True(App.DB2.Insert(linha).Ok);
            }

            var depois = Widget("RefeicoesEPrato");
            Assert.Equal(Number(refeicoes[""]) + 4, Number(depois[""]));
            Assert.Equal(Number(refeicoes, "Consumidas") + 2, Number(depois, "Consumidas"));
            Assert.Equal(Number(refeicoes, "Não consumidas") + 2, Number(depois, "Não consumidas"));
            Assert.Equal("3", Widget("RefeicoesEPrato", "Marcadas")[sopa.Descricao]);
            Assert.Equal("0", Widget("RefeicoesEPrato", "Consumidas")[prato.Descricao]);
            Assert.Equal("1", Widget("Refeicoes", periodo.Nome)[prato.Descricao]);
            // a series whose values are all "0" shows "Sem dados" in place of its table
            Assert.Contains(semMarcacoes.Nome + " Sem dados", Ok(Send("/Apps/Gestor/Dashboard/Refeicoes", ajax: true)).Body);
            // Stock 0 is below the minimum of 2.
            Assert.True(Widget("AlertaDeStockMinimo").ContainsKey(caderno.Descricao));

            Assert.Equal(carregamentos + 7.5m, Number(Widget("TotalDeCarregamento")[""]));
            Assert.Equal(saldo + 30, Number(Widget("SaldoActual")[""]));
            var caixas = Widget("SaldoDeCaixa");
            Assert.Equal(30m, Number(caixas[aberta.Nome]));
            Assert.Equal(7m, Number(caixas[fechada.Nome]));

            // Without AJAX the widget comes as a full page inside the shell.
            var page = Ok(Send("/Apps/Gestor/Dashboard/SaldoDeCaixa")).Body;
            Assert.Contains("<html>", page);
            Assert.Contains("<div class=\"main-content-inner\">", page);
            Assert.Contains(HttpUtility.HtmlEncode(aberta.Nome), page);
        }
    }
}
