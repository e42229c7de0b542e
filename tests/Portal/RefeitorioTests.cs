/*
 * Exercises the canteen screens and their JSON endpoints through the in-process site, with every
 * test building its own fixture rows in the shared database. Entra is the usual first call:
 * through Operador it signs in a fresh operator holding the given keys, then creates a canteen, a
 * workstation and the link between them. It stores all of these in fields, so the helpers Marca,
 * Get and Post and the assertions can reach them. The data helpers insert uniquely named pupils,
 * periods, products, classes and bookings, and each asserts that its insert succeeded. Parameters
 * a test switches on are reset to null in a finally block.
 */
using System;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The canteen (010's SIGERefeitorio plug-in, /Apps/Refeitorio) behind the licence check (the test removes that one
    /// filter), at a workstation (its hostname cookie) whose screens show a canteen, signed in as an operator the test makes.</summary>
    [Collection("Database")]
    public class RefeitorioTests : IClassFixture<RefeitorioTests.Site>
    {
        /// <summary>
        /// The class fixture: xUnit builds one instance and shares it across every test in this
        /// class.
        /// </summary>
        public class Site : PortalSite { public Site() : base(false) { } }

        /// <summary>
        /// The full set of keys the canteen screens check; tests that need a partial menu or a
        /// refusal pass a smaller list instead.
        /// </summary>
        static readonly string[] Chaves = { "AppRefeitorio", "RefeitorioConsumirMultiplas", "EntradaManual", "RefeicaoVenda", "RefeitorioEstatisticas", "RefeitorioPeriodo", "DesligarPosto" };

        readonly Site _site;
        public RefeitorioTests(Site site) { _site = site; }

        /// <summary>
        /// The fields below are rewritten by every call to Entra, and _auth and _operador also by
        /// every call to Operador, so they always describe the most recent sign-in.
        /// </summary>
        string _auth;
        DOOperador _operador;
        DOPosto _posto;
        DORefeitorio _refeitorio;

        /// <summary>An operator with the keys, at a new workstation whose screens show a new canteen.</summary>
        string Entra(params string[] chaves)
        {
            _auth = Operador(chaves);
            // The short GUID suffix keeps names unique, because rows from earlier tests and runs
            // stay in the shared database.
            Assert.True(App.DB2.Insert(_refeitorio = new DORefeitorio { Nome = "Refeitório " + Guid.NewGuid().ToString("N").Substring(0, 6) }).Ok);
            Assert.True(App.DB2.Insert(_posto = new DOPosto { Nome = "posto-" + Guid.NewGuid().ToString("N").Substring(0, 10) }).Ok);
            // This link row is what ties the workstation to the canteen;
            // GetRefeitorioIDByMachineName stops finding the canteen once it is deleted.
            Assert.True(App.DB2.Insert(new DOConfigPorteiroPostoLocal { refPosto = _posto.ID, refRefeitorio = _refeitorio.ID }).Ok);
            // Both cookies go in one header value; the hostname cookie names the workstation.
            // Without it, a request that passes the key checks is redirected to
            // SemPostoConfigurado.
            return _auth + "; hostname=" + _posto.Nome;
        }

        /// <summary>An operator with the keys, signed in: its AUTH cookie.</summary>
        string Operador(params string[] chaves)
        {
            // The same four-digit code is used to create the operator and to log in.
            var cartao = SignInTests.Operador("1234", out _operador);
            SignInTests.GiveKeys(_operador, chaves);
            var auth = SignInTests.AuthCookie(SignInTests.Login(_site, cartao, "1234"));
            Assert.NotNull(auth);
            return auth;
        }

        /// <summary>
        /// Passing ajax asks for the partial, layout-free form of a page, as the assertions on
        /// "&lt;html" show.
        /// </summary>
        Response Get(string url, string cookie, bool ajax = false)
        {
            return _site.Get(url, ajax: ajax, cookie: cookie);
        }

        [Fact]
        public void TheCanteensScreenShowsTheWorkstationsCanteenItsStatisticsAndScrollingTextInTheWorkstationsLayout()
        {
            var cookie = Entra(Chaves);
            try
            {
                // The scrolling text is a global parameter; the finally block clears it again so
                // other tests render without it.
                GestorTests.Parametro("RefeitorioTextoRolante", "Bom apetite!");
                var index = Get("/Apps/Refeitorio", cookie);
                // The canteen index only redirects, to the horizontal layout page.
                Assert.Equal(302, index.Status);
                Assert.Contains("Location: /Apps/Refeitorio/RefeitorioHorizontal", index.Headers);
                var page = Get("/Apps/Refeitorio/RefeitorioHorizontal", cookie);
                Assert.True(page.Status == 200, page.Body);
                Assert.Contains(HttpUtility.HtmlEncode(_refeitorio.Nome), page.Body);
                Assert.Contains("Bom apetite!", page.Body);
                Assert.Contains("jQuery(\"#grid-refeitorio-estatisticas-principal\").kendoGrid(", page.Body);
                Assert.Contains("class=\"app-posto app-refeitorio\"", page.Body);
                // While the QR parameter is unset, the refusal area sits at the bottom and no
                // inline PNG is embedded. Setting the parameter moves that area to the side and
                // embeds a base64 PNG.
                Assert.Contains("denied-bottom", page.Body);
                Assert.DoesNotContain("data:image/png;base64", page.Body);
                GestorTests.Parametro("MostraQRCodeRefeitorio", "true");
                page = Get("/Apps/Refeitorio/RefeitorioHorizontal", cookie);
                Assert.Contains("denied-side", page.Body);
                Assert.Contains("data:image/png;base64", page.Body);
            }
            finally
            {
                GestorTests.Parametro("RefeitorioTextoRolante", null);
                GestorTests.Parametro("MostraQRCodeRefeitorio", null);
            }
        }

        static JToken Json(Response response)
        {
            // The whole response is used as the failure message, so a failing status shows its
            // body.
            Assert.True(response.Status == 200, response.ToString());
            return JToken.Parse(response.Body);
        }

        /// <summary>
        /// One shared generator serves all the random process and card numbers.
        /// </summary>
        static readonly Random Numeros = new Random();

        /// <summary>A pupil enrolled in the active school year (in the class and fee band when given), with a card; its number.</summary>
        static DOUtilizador Aluno(out long cartao, DOTurma turma = null, DOEscaloes escalao = null, long processo = 0)
        {
            // A pupil needs an active school year and a current school, so both are created when
            // missing. Later tests, such as Turma, rely on this.
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            if (ano == null) Assert.True(App.DB2.Insert(ano = new DOAnoLectivo { Nome = "Ano", Inicio = DateTime.Today.AddMonths(-6), Fim = DateTime.Today.AddMonths(6) }).Ok);
            var escola = DOEstablecimento.GetAtual();
            if (escola == null) Assert.True(App.DB2.Insert(escola = new DOEstablecimento { Nome = "Escola", Atual = true }).Ok);
            // When no process number is given, a random one from 1000000 up to int.MaxValue is
            // used, which keeps process searches unlikely to collide with other rows.
            var aluno = new DOUtilizador { Nome = "Aluno " + Guid.NewGuid().ToString("N").Substring(0, 8), Processo = processo > 0 ? processo : Numeros.Next(1000000, int.MaxValue) };
            Assert.True(App.DB2.Insert(aluno).Ok);
            // The enrolment row carries the class and fee band. Both are null when not given,
            // which is why the first pupil in the lists test has no class.
            Assert.True(App.DB2.Insert(new DOUtilizadorAnoLectivo { refUtilizador = aluno.ID, refAnoLectivo = ano.ID, refTurma = turma?.ID, refEscalao = escalao?.ID, refEstabelecimento = escola.ID }).Ok);
            // Card numbers are drawn from 100000000 up to int.MaxValue, so they stay apart from
            // the tiny values 0 and 1 that tests use as invalid or unknown cards.
            cartao = Numeros.Next(100000000, int.MaxValue);
            Assert.True(App.DB2.Insert(new DOCartao { refUtilizador = aluno.ID, CardNumber = cartao, Estado = CartaoEstados.Activo }).Ok);
            return aluno;
        }

        static DOProdPeriodo Periodo()
        {
            var periodo = new DOProdPeriodo { Nome = "Período " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            Assert.True(App.DB2.Insert(periodo).Ok);
            return periodo;
        }

        static DOProduto Produto(decimal preco = 0, bool aVenda = false)
        {
            // PrecoBase is the base price shown when no user is given; PodeVender is set for
            // products the sale test offers.
            var produto = new DOProduto { Descricao = "Prato " + Guid.NewGuid().ToString("N").Substring(0, 6), PrecoBase = preco, PodeVender = aVenda };
            Assert.True(App.DB2.Insert(produto).Ok);
            return produto;
        }

        /// <summary>Meals booked today at the canteen for the user.</summary>
        DORefeicao Marca(DOUtilizador aluno, DOProdPeriodo periodo, DOProduto produto = null, int marcadas = 1, string restricoes = null, bool multa = false)
        {
            // The booking is always for today at the test's canteen; RefeicoesConsumidas keeps its
            // default, so the meal starts unserved.
            var refeicao = new DORefeicao { refUtilizador = aluno.ID, DataRefeicao = DateTime.Today, refRefeitorio = _refeitorio.ID, refPeriodo = periodo.ID, refProduto = produto?.ID, RefeicoesMarcadas = marcadas, Restricoes = restricoes, IsMulta = multa };
            Assert.True(App.DB2.Insert(refeicao).Ok);
            return refeicao;
        }

        /// <summary>
        /// Reads the row back from the database, because the endpoints change it on the server and
        /// the local object is never refreshed.
        /// </summary>
        static int Consumidas(DORefeicao refeicao) { return App.DB2.FindByKey<DORefeicao>(refeicao.ID).RefeicoesConsumidas; }

        [Fact]
        public void WithoutTheCanteensKeyEveryActionAnswersSemPermissaoAndWithoutAWorkstationTheNoPostoPage()
        {
            // Only the statistics key is held, not AppRefeitorio, so both the full page and the
            // partial answer with the no-permission markup.
            var cookie = Entra("RefeitorioEstatisticas");
            var page = Get("/Apps/Refeitorio/RefeitorioHorizontal", cookie);
            Assert.Contains("class=\"sem-permissao\"", page.Body);
            // A full page request wraps the refusal in a layout, while the ajax partial does not.
            Assert.Contains("<html", page.Body);
            var partial = Get("/Apps/Refeitorio/Estatisticas", cookie, ajax: true);
            Assert.Contains("class=\"sem-permissao\"", partial.Body);
            Assert.DoesNotContain("<html", partial.Body);

            // The second Entra signs in a new operator with every key, and its cookie still names
            // a workstation, so the page loads.
            var semPosto = Get("/Apps/Refeitorio/RefeitorioHorizontal", Entra(Chaves));
            Assert.Equal(200, semPosto.Status);
            // _auth now holds that operator's AUTH cookie alone, with no hostname, so the page
            // redirects to the no-workstation action.
            var outro = Get("/Apps/Refeitorio/RefeitorioHorizontal", _auth);
            Assert.Equal(302, outro.Status);
            Assert.Contains("SemPostoConfigurado", outro.Headers);
        }

        [Fact]
        public void TheLeftMenuHasAnEntryForEachKeyHeldTheSigaOnesOnlyWithTheIntegrationAndShortcutsZeroToNine()
        {
            // The key list leaves out the consuming, sale and statistics keys, so those entries
            // must be absent. It includes both integration keys, whose entries still stay hidden
            // until the integration parameter is on.
            var cookie = Entra("AppRefeitorio", "EntradaManual", "RefeitorioImportarRefeicoeSIGA", "RefeitorioRestricoesSIGA", "DesligarPosto");
            var menu = Get("/Apps/Refeitorio/RefeitorioHorizontal", cookie).Body;
            foreach (var entrada in new[] { "/Apps/Refeitorio/PesquisaRefeitorio", "/Apps/Refeitorio/EntradaManualRefeitorio" }) Assert.Contains(entrada, menu);
            foreach (var entrada in new[] { "ConsumirRefeicoes", "VenderRefeicoes", "/Apps/Refeitorio/Estatisticas", "ImportarRefeicoesSiga", "/Apps/Refeitorio/Restricoes" }) Assert.DoesNotContain(entrada, menu);
            Assert.Contains("quabelor.hardware.posto.fecharPosto()", menu);
            // These shortcut marker pairs must appear in the menu. The pair checked after the
            // parameter is switched on appears only once the integration entries are added.
            Assert.Contains("#50#,#98#", menu);
            Assert.Contains("#96#,#48#", menu);
            try
            {
                GestorTests.Parametro("IntegracaoSIGAActiva", "true");
                menu = Get("/Apps/Refeitorio/RefeitorioHorizontal", cookie).Body;
                Assert.Contains("/Apps/Refeitorio/ImportarRefeicoesSiga", menu);
                Assert.Contains("/Apps/Refeitorio/Restricoes", menu);
                Assert.Contains("#57#,#105#", menu);
            }
            finally { GestorTests.Parametro("IntegracaoSIGAActiva", null); }
        }

        [Fact]
        public void TheStatisticsSigaRestrictionsAndConsultingPanelsLoadTheirForms()
        {
            var cookie = Entra(Chaves);
            Assert.Contains("jQuery(\"#grid-refeitorio-estatisticas\").kendoGrid(", Get("/Apps/Refeitorio/Estatisticas", cookie, true).Body);
            Assert.Contains("importar-refeicoes-siga-form", Get("/Apps/Refeitorio/ImportarRefeicoesSiga", cookie, true).Body);
            Assert.Contains("jQuery(\"#grid-restricoes\").kendoGrid(", Get("/Apps/Refeitorio/Restricoes", cookie, true).Body);
            var consultar = Get("/Apps/Refeitorio/ConsultarRefeicoes", cookie, true);
            Assert.Equal(200, consultar.Status);
            // This panel answers 200 with an empty body.
            Assert.Equal("", consultar.Body.Trim());
        }

        [Fact]
        public void StatisticsCountTheDaysMealsBookedServedAndToServeByMealAndGroupAndTheListsOfTheScreen()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            var sopa = Produto();
            var escalaoA = new DOEscaloes { Nome = "A" };
            Assert.True(App.DB2.Insert(escalaoA).Ok);
            long cartao;
            // Two meals are booked with a restriction, and the update marks one of them served and
            // tags the booking with fee band A.
            var servida = Marca(Aluno(out cartao), periodo, sopa, 2, "Sem glúten");
            App.DB2.UpdateProperties<DORefeicao>(new { RefeicoesConsumidas = 1, refEscalao = escalaoA.ID }, servida.ID);
            // One meal booked as a fine with no fee band. The expected row is traced as follows:
            // booked 2 plus 1 gives 3, served is 1, normal meals still to serve are 2 minus 1,
            // which is 1, and fine meals still to serve are 1.
            Marca(Aluno(out cartao), periodo, sopa, 1, multa: true);
            var url = "/Apps/Refeicoes/Estatisticas_Read?refeitorioId=" + _refeitorio.ID + "&periodoId=" + periodo.ID;
            var linha = Json(Get(url, cookie))["Data"].Single();
            Assert.Equal(new object[] { sopa.Descricao, true, 3L, 1L, 1L, 1L },
                         new[] { "NomeRefeicao", "TemRestricoes", "TotalMarcadas", "TotalServidas", "PorServirNormal", "PorServirMulta" }.Select(k => ((JValue)linha[k]).Value));
            // Grouping 1 splits the rows by fee band. The fine booking has no band, so its group
            // comes back null and is compared as "".
            var grupos = Json(Get(url + "&agrupadorId=1", cookie))["Data"];
            Assert.Equal(new[] { "", "A" }, grupos.Select(g => (string)g["Grupo"] ?? "").OrderBy(g => g));
            // Statistics are read for a single date; tomorrow has no bookings, so the list is
            // empty.
            Assert.Empty(Json(Get(url + "&data=" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), cookie))["Data"]);

            // The grouping choices are exactly the IDs 1 to 4, in order.
            Assert.Equal(new[] { 1L, 2L, 3L, 4L }, Json(Get("/Apps/Refeitorio/GetAgrupadores_Read", cookie)).Select(a => (long)a["ID"]));
            Assert.Equal(new[] { "Processo", "Cartão" }, Json(Get("/Apps/Refeitorio/GetPesquisaProcessoCartao", cookie)).Select(a => (string)a["Name"]));
            // A schedule entry covering today is what makes the product appear in both the
            // meal-plan list and the day's booked products.
            var agenda = new DORefeicaoAgenda { refProduto = sopa.ID, refRefeitorio = _refeitorio.ID, refPeriodo = periodo.ID, Inicio = DateTime.Today, Fim = DateTime.Today };
            Assert.True(App.DB2.Insert(agenda).Ok);
            Assert.Contains(sopa.Descricao, Json(Get("/Apps/Produtos/PlanosDeRefeicao", cookie)).Select(p => (string)p["Name"]));
            Assert.Contains(sopa.Descricao, Json(Get("/Apps/Produtos/GetProdutosMarcadosDoDia", cookie)).Select(p => (string)p["Name"]));
        }

        [Fact]
        public void PeriodsMarkTheRunningOneShiftsAreListedAndTheWorkstationsCanteenIsFound()
        {
            var cookie = Entra(Chaves);
            // Reuses a period that already covers the current time, or creates one spanning the
            // whole day, so that exactly one period is running.
            var agora = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault();
            if (agora == null) Assert.True(App.DB2.Insert(agora = new DOProdPeriodo { Nome = "Dia", HoraInicio = TimeSpan.Zero, HoraFim = new TimeSpan(23, 59, 59) }).Ok);
            var periodos = Json(Get("/Apps/ProdPeriodos/GetPeriodosSelecionado_Read", cookie));
            Assert.True((bool)periodos["Ok"]);
            // Single fails unless exactly one period is marked selected, and it must be the
            // running one.
            Assert.Equal(agora.ID, (long)periodos["Value"].Single(p => (bool)p["Selected"])["ID"]);
            Assert.Contains(agora.Nome, Json(Get("/Apps/ProdTurnos/GetTurnos_Read", cookie))["Value"].Select(t => (string)t["Name"]));

            Assert.Equal(_refeitorio.ID, (long)Json(Get("/Apps/Refeitorio/GetRefeitorioIDByMachineName", cookie))["Value"]);
            // Removing the link leaves the workstation without a canteen, and the lookup then
            // answers Ok false with the resource message.
            App.DB2.Delete<DOConfigPorteiroPostoLocal>("refPosto = @Posto", new { Posto = _posto.ID });
            var sem = Json(Get("/Apps/Refeitorio/GetRefeitorioIDByMachineName", cookie));
            Assert.False((bool)sem["Ok"]);
            Assert.Equal(CalteviaResources.Strings.Posto_sem_refeitorios_configurados, (string)sem["Message"]);
        }

        [Fact]
        public void RestrictionsListTheDaysMealsWithRestrictionsAtTheWorkstationsCanteensInThePeriod()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            var outro = Periodo();
            long cartao;
            var aluno = Aluno(out cartao);
            // The first pupil has restrictions in two different periods; the second pupil's
            // booking has none and must never be listed.
            Marca(aluno, periodo, Produto(), restricoes: "Sem lactose");
            Marca(aluno, outro, Produto(), restricoes: "Vegetariano");
            Marca(Aluno(out cartao), periodo, Produto());
            var url = "/Apps/Refeitorio/Restricoes_Read?refeitorioId=" + _refeitorio.ID;
            // With no period filter, both restrictions are listed, and the unrestricted booking is
            // absent. A period filter keeps only the first pupil's booking, and yesterday's date
            // gives nothing.
            Assert.Equal(new[] { "Sem lactose", "Vegetariano" }, Json(Get(url, cookie))["Data"].Select(r => (string)r["Restricoes"]).OrderBy(r => r));
            Assert.Equal(aluno.Nome, (string)Json(Get(url + "&periodoId=" + periodo.ID, cookie))["Data"].Single()["Nome"]);
            Assert.Empty(Json(Get(url + "&data=" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), cookie))["Data"]);
        }

        Response Post(string url, string form, string cookie) { return _site.Post(url, form, cookie: cookie); }

        /// <summary>A class of the active school year, of a new year of study.</summary>
        static DOTurma Turma(out DOAno ano)
        {
            Assert.True(App.DB2.Insert(ano = new DOAno { Nome = "5.º ano " + Guid.NewGuid().ToString("N").Substring(0, 4) }).Ok);
            var nome = "5.º A " + Guid.NewGuid().ToString("N").Substring(0, 4);
            // Reads the active school year without a null check, so it relies on a caller having
            // created one first. Aluno does this when none exists.
            var turma = new DOTurma { Nome = nome, AnoTurma = nome, refAno = ano.ID, refAnoLectivo = DOAnoLectivo.GetAnoLectivoActivo().ID };
            Assert.True(App.DB2.Insert(turma).Ok);
            return turma;
        }

        [Fact]
        public void TheListsOfTheFormsAndTheirGridsReadTheActiveUsersByYearClassFeeBandGroupTextAndBookedMeal()
        {
            var cookie = Entra(Chaves);
            long cartao;
            // This first pupil has no class or fee band. It makes the unfiltered total exceed one
            // and is filtered out by the class and band filters.
            Aluno(out cartao);
            DOAno ano;
            // Comes after the Aluno call above, which guarantees the active school year that Turma
            // needs.
            var turma = Turma(out ano);
            var escalao = new DOEscaloes { Nome = "B " + Guid.NewGuid().ToString("N").Substring(0, 4) };
            Assert.True(App.DB2.Insert(escalao).Ok);
            var aluno = Aluno(out cartao, turma, escalao);
            var grupo = new DOUtilizadorGrupo { Nome = "Grupo " + Guid.NewGuid().ToString("N").Substring(0, 4) };
            Assert.True(App.DB2.Insert(grupo).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorGrupos { refUtilizador = aluno.ID, refUtilizadorGrupo = grupo.ID }).Ok);
            var periodo = Periodo();
            var prato = Produto();
            var refeicao = Marca(aluno, periodo, prato);

            Assert.Contains(ano.Nome, Json(Get("/Apps/Ano/GetAnos", cookie)).Select(a => (string)a["Name"]));
            Assert.Equal(turma.Nome, (string)Json(Get("/Apps/Turma/GetTurmas?anoId=" + ano.ID, cookie)).Single()["Name"]);
            Assert.Contains(turma.Nome, Json(Get("/Apps/Turma/GetTurmasActivas", cookie)).Select(a => (string)a["Name"]));
            Assert.Contains(escalao.Nome, Json(Get("/Apps/Escaloes/GetEscaloes", cookie)).Select(a => (string)a["Name"]));
            Assert.Contains(grupo.Nome, Json(Get("/Apps/UtilizadorGrupo/GetGruposActivos", cookie)).Select(a => (string)a["Name"]));

            // Filtering by class and fee band leaves only the second pupil, whose card, year,
            // class and band names come back in the row.
            var activos = Json(Get("/Apps/Refeitorio/ConsumirRefeicoes_Read?turmaId=" + turma.ID + "&escalaoId=" + escalao.ID + "&page=1&pageSize=5", cookie));
            var linha = activos["Data"].Single();
            Assert.Equal(new object[] { cartao, aluno.Nome, ano.Nome, turma.Nome, escalao.Nome }, new[] { "Cartao", "Nome", "Ano", "Turma", "Escalao" }.Select(k => ((JValue)linha[k]).Value));
            // A page size of 1 still reports the full count in Total, which includes at least both
            // pupils created here.
            Assert.True((int)Json(Get("/Apps/Refeitorio/ConsumirRefeicoes_Read?page=1&pageSize=1", cookie))["Total"] > 1);

            var marcadas = "/Apps/GridsRefeitorio/GridProcuraUtilizadoresComRefeicaoRefeitorio_Read?refeitorioId=" + _refeitorio.ID + "&periodoId=" + periodo.ID;
            // The booked-meal grid finds the booking by canteen, period, product and year; a fresh
            // product with no bookings gives an empty list.
            Assert.Equal(refeicao.ID, (long)Json(Get(marcadas + "&produtoId=" + prato.ID + "&anoId=" + ano.ID, cookie))["Data"].Single()["ID"]);
            Assert.Empty(Json(Get(marcadas + "&produtoId=" + Produto().ID, cookie))["Data"]);

            var procura = "/Apps/GridsRefeitorio/GridProcuraUtilizadoresRefeitorio_Read?";
            Assert.Equal(aluno.ID, (long)Json(Get(procura + "grupoId=" + grupo.ID + "&turmaId=" + turma.ID, cookie))["Data"].Single()["ID"]);
            // Substring(6) drops the "Aluno " prefix, so the search uses only the unique suffix of
            // the name.
            Assert.Equal(aluno.ID, (long)Json(Get(procura + "cartaoProcessoNome=" + HttpUtility.UrlEncode(aluno.Nome.Substring(6)), cookie))["Data"].Single()["ID"]);
            // Search type 2 matches the card number and type 1 the process number; both must find
            // only this pupil.
            Assert.Equal(aluno.ID, (long)Json(Get(procura + "processoOuCartaoTipo=2&processoOuCartaoSearchBox=" + cartao, cookie))["Data"].Single()["ID"]);
            Assert.Equal(aluno.ID, (long)Json(Get(procura + "processoOuCartaoTipo=1&processoOuCartaoSearchBox=" + aluno.Processo, cookie))["Data"].Single()["ID"]);

            Assert.Contains("GridProcuraUtilizadoresComRefeicaoRefeitorio_Read", Get("/Apps/GridsRefeitorio/GridProcuraUtilizadoresComRefeicaoRefeitorio", cookie, true).Body);
            // The grid name and the selected-id target are passed in the query and must show up in
            // the generated script.
            var grid = Get("/Apps/GridsRefeitorio/GridProcuraUtilizadoresRefeitorio?gridName=g1&selectedId=s1", cookie, true).Body;
            Assert.Contains("jQuery(\"#g1\").kendoGrid(", grid);
            // The body's line endings are normalised to CRLF before matching: every \n becomes
            // \r\n, and the \r\r left where a \r\n already existed collapses back to \r.
            Assert.Contains("new quabelor.GridProcuraGenerica(\r\n\t\t\"#g1\",\r\n\t\t\"#s1\"", grid.Replace("\n", "\r\n").Replace("\r\r", "\r"));
        }

        [Fact]
        public void TheConsumingSearchManualEntryAndSalePanelsLoadTheirFormsWithTheUserGridFeedingTheirUser()
        {
            var cookie = Entra(Chaves);
            Assert.Contains("GridProcuraUtilizadoresComRefeicaoRefeitorio_Read", Get("/Apps/Refeitorio/ConsumirRefeicoes", cookie, true).Body);
            Assert.Contains("users-grid-search-toolbar", Get("/Apps/Refeitorio/PesquisaRefeitorio", cookie, true).Body);
            foreach (var painel in new[] { "EntradaManualRefeitorio", "VenderRefeicoes" })
            {
                var form = Get("/Apps/Refeitorio/" + painel, cookie, true).Body;
                // Each panel wires the users grid to the hidden WizardUserId field, and this field
                // is what its submit reads.
                Assert.Contains("\"#users-grid\",", form);
                Assert.Contains("\"#WizardUserId\",", form);
            }
            Assert.Contains("id=\"ajax-result-test\"", Get("/Apps/Refeitorio/EntradaManualRefeitorio", cookie, true).Body);
        }

        [Fact]
        public void AnOperatorServesAUsersBookedMealOrIsToldWhyNot()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            long cartao;
            var aluno = Aluno(out cartao);
            var refeicao = Marca(aluno, periodo);
            var url = "/Apps/Refeitorio/Consumir";
            var form = "refeitorioId=" + _refeitorio.ID + "&periodoId=" + periodo.ID + "&utilizadorID=";
            // A successful serve returns the user's name and raises the consumed count from 0 to
            // 1.
            var servida = Json(Post(url, form + aluno.ID, cookie));
            Assert.True((bool)servida["Ok"]);
            Assert.Equal(aluno.Nome, (string)servida["Value"]["name"]);
            Assert.Equal(1, Consumidas(refeicao));
            // The one booked meal is already served, so a second serve is refused with this
            // message.
            var recusada = Json(Post(url, form + aluno.ID, cookie));
            Assert.Equal(new object[] { false, "Refeição já consumida" }, new[] { "Ok", "Message" }.Select(k => ((JValue)recusada[k]).Value));
            Assert.Equal(CalteviaResources.Strings.UtilizadorDesconhecido, (string)Json(Post(url, form + "-1", cookie))["Message"]);
        }

        [Fact]
        public void ConsumingTheChosenMealsStopsAtTheFirstFailureAndConsumingAllNeedsACanteenAndAPeriod()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            long cartao;
            var primeira = Marca(Aluno(out cartao), periodo);
            // A booking of zero meals sits between two valid ones. The selected ids are handled in
            // order, so the first is served, the zero booking fails, and the third is left
            // untouched, as the counts 1 and 0 show.
            var vazia = Marca(Aluno(out cartao), periodo, marcadas: 0);
            var depois = Marca(Aluno(out cartao), periodo);
            var url = "/Apps/WizardConsumirRefeicoes/ConsumirSeleccionadas?selectedIds=" + primeira.ID + "&selectedIds=" + vazia.ID + "&selectedIds=" + depois.ID;
            Assert.Equal("Refeição já consumida!", (string)Json(Get(url, cookie)));
            Assert.Equal(new[] { 1, 0 }, new[] { primeira, depois }.Select(Consumidas));
            // Sent alone, the remaining booking is served, and the message reports 1.
            Assert.Equal(string.Format(CalteviaResources.Strings.As_refeicoes_selecionadas__NUM__foram_consumidas, 1),
                         (string)Json(Get("/Apps/WizardConsumirRefeicoes/ConsumirSeleccionadas?selectedIds=" + depois.ID, cookie))["Value"]);

            var todas = "/Apps/WizardConsumirRefeicoes/ConsumirTodas?";
            // An id of 0 for the canteen or the period is rejected before anything is served.
            Assert.Equal(CalteviaResources.Strings.Refeitorio_invalido, (string)Json(Get(todas + "refeitorioId=0&periodoId=" + periodo.ID, cookie))["Message"]);
            Assert.Equal(CalteviaResources.Strings.periodo_invalido, (string)Json(Get(todas + "refeitorioId=" + _refeitorio.ID + "&periodoId=0", cookie))["Message"]);
            var outra = Marca(Aluno(out cartao), periodo, marcadas: 2);
            // By now the first booking is used up, the second has none and the third is served.
            // Only the new two-meal booking has meals left, so the count is 1 and it gets one
            // meal, not two.
            Assert.Equal(string.Format(CalteviaResources.Strings.Todas_as_refeicoes_da_lista__NUM__foram_consumidas, 1),
                         (string)Json(Get(todas + "refeitorioId=" + _refeitorio.ID + "&periodoId=" + periodo.ID, cookie))["Value"]);
            Assert.Equal(1, Consumidas(outra));
        }

        [Fact]
        public void AManualEntryServesTheMealsItSaysOrAsksHowManyAndAnEntryByCardOrProcessServesTheOnlyOneLeft()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            long cartao;
            var aluno = Aluno(out cartao);
            var refeicao = Marca(aluno, periodo, marcadas: 3);
            var url = "/Apps/WizardEntradaManualRefeitorio/ValidarSubmeter";
            var lugar = "&refeitorioId=" + _refeitorio.ID + "&periodoId=" + periodo.ID;
            // An empty user id is refused, with a full stop added to the resource text.
            Assert.Equal(CalleNor.Strings.Tem_que_escolher_um_utilizador + ".", (string)Json(Post(url, "WizardUserId=&RefNumber=1" + lugar, cookie))["Message"]);
            // Two of the three booked meals are served at once.
            Assert.True((bool)Json(Post(url, "WizardUserId=" + aluno.ID + "&RefNumber=2" + lugar, cookie))["Ok"]);
            Assert.Equal(2, Consumidas(refeicao));
            var demais = Json(Post(url, "WizardUserId=" + aluno.ID + "&RefNumber=5" + lugar, cookie));
            // One of the three meals is left, so asking for 5 is refused with MULTIREF and 1 as
            // the number still available.
            Assert.Equal(new object[] { false, "MULTIREF", 1L }, new[] { "Ok", "Message", "Value" }.Select(k => ((JValue)demais[k]).Value));

            var entrada = "/Apps/WizardEntradaManualRefeitorio/ValidarEntrada";
            // Type 0 looks the user up by card. With only one meal left it serves that meal and
            // reports granted, although Ok is false and Message is empty.
            var servida = Json(Post(entrada, "tipo=0&value=" + cartao + lugar, cookie));
            Assert.Equal(new object[] { false, "" }, new[] { "Ok", "Message" }.Select(k => ((JValue)servida[k]).Value));
            Assert.True((bool)servida["Value"]["granted"]);
            Assert.Equal(3, Consumidas(refeicao));
            var outro = Aluno(out cartao);
            Marca(outro, periodo, marcadas: 2);
            // Type 1 looks the user up by process number. With two meals left, the entry asks how
            // many instead of serving one.
            Assert.Equal("MULTIREF", (string)Json(Post(entrada, "tipo=1&value=" + outro.Processo + lugar, cookie))["Message"]);
            // Card number 1 belongs to nobody, because generated cards start at 100000000.
            Assert.Equal(CalleNor.Strings.UtilizadorNaoEncontrado, (string)Json(Post(entrada, "tipo=0&value=1" + lugar, cookie))["Message"]);
        }

        [Fact]
        public void AManualEntrysFirstSubmitWithNoNumberServesTheOnlyMealOrAsksHowMany()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            long cartao;
            var uma = Marca(Aluno(out cartao), periodo);
            var duas = Marca(Aluno(out cartao), periodo, marcadas: 2);
            var url = "/Apps/WizardEntradaManualRefeitorio/ValidarSubmeter";
            // RefNumber is sent empty, as on a first submit before any number is asked for.
            var lugar = "&RefNumber=&refeitorioId=" + _refeitorio.ID + "&periodoId=" + periodo.ID;
            Assert.True((bool)Json(Post(url, "WizardUserId=" + uma.refUtilizador + lugar, cookie))["Ok"]);
            Assert.Equal(1, Consumidas(uma));
            var pergunta = Json(Post(url, "WizardUserId=" + duas.refUtilizador + lugar, cookie));
            // With two meals booked and none served, the answer is MULTIREF with 2 available.
            Assert.Equal(new object[] { false, "MULTIREF", 2L }, new[] { "Ok", "Message", "Value" }.Select(k => ((JValue)pergunta[k]).Value));
        }

        [Fact]
        public void AMealIsSoldToTheCardsUserFromTheDaysOnSaleAndServedOrOfferedWithTheKey()
        {
            var cookie = Entra(Chaves);
            var periodo = Periodo();
            var almoco = Produto(2.5m, true);
            var agenda = new DORefeicaoAgenda { refProduto = almoco.ID, refRefeitorio = _refeitorio.ID, refPeriodo = periodo.ID, Inicio = DateTime.Today, Fim = DateTime.Today };
            Assert.True(App.DB2.Insert(agenda).Ok);
            var escalao = new DOEscaloes { Nome = "A" };
            Assert.True(App.DB2.Insert(escalao).Ok);
            // The fee-band price overrides the base price: 2.5 without a user, 0.73 for a pupil in
            // band A.
            Assert.True(App.DB2.Insert(new DOProdutoEscalao { refProduto = almoco.ID, refEscalao = escalao.ID, Preco = 0.73m }).Ok);
            long cartao;
            var aluno = Aluno(out cartao, escalao: escalao);
            // The pupil is assigned to the test's canteen, and the client account below ties the
            // pupil to the plan whose balance the sale changes.
            App.DB2.UpdateProperties<DOUtilizador>(new { refRefeitorio = _refeitorio.ID }, aluno.ID);
            var plano = new DOPlano { Nome = "Cliente " + aluno.Nome };
            Assert.True(App.DB2.Insert(plano).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorConta { refUtilizador = aluno.ID, refPlano = plano.ID, Tipo = UtilizadorContaTipos.Cliente }).Ok);

            var refeicoes = "/Apps/Refeitorio/Refeicoes_Read?page=1&pageSize=5&refeitorioId=" + _refeitorio.ID;
            // Without a period, no meals are on sale. The price is returned in the Type field.
            Assert.Empty(Json(Get(refeicoes, cookie))["Data"]);
            var aVenda = Json(Get(refeicoes + "&periodoId=" + periodo.ID, cookie))["Data"].Single();
            Assert.Equal(new object[] { agenda.ID, almoco.Descricao, 2.5 }, new[] { "ID", "Name", "Type" }.Select(k => ((JValue)aVenda[k]).Value));
            Assert.Equal(0.73, (double)Json(Get(refeicoes + "&periodoId=" + periodo.ID + "&utilizadorId=" + aluno.ID, cookie))["Data"].Single()["Type"]);

            var cartaoLido = "/Apps/WizardVenderRefeicoes/GetCardRefeicao?cardNumber=";
            Assert.Equal(aluno.ID, (long)Json(Get(cartaoLido + cartao, cookie))["Value"]["userId"]);
            // Card 0 is invalid and answers with a message, while card 1 is simply unknown.
            Assert.Equal(CalleNor.Strings.Número_de_cartao_inválido, (string)Json(Get(cartaoLido + "0", cookie))["Message"]);
            Assert.False((bool)Json(Get(cartaoLido + "1", cookie))["Ok"]);

            var venda = "/Apps/WizardVenderRefeicoes/ValidarSubmeter";
            // Selling two meals books 2 and serves 1 of them, and charges 2 times 0.73, which is
            // 1.46, to the plan's balance.
            var vendida = Json(Post(venda, "WizardUserId=" + aluno.ID + "&SelectedRefeicaoAgendaId=" + agenda.ID + "&quantidade=2", cookie));
            Assert.True((bool)vendida["Ok"], vendida.ToString());
            Assert.True((bool)vendida["Value"]["granted"]);
            var refeicao = App.DB2.Query<DORefeicao>().Where("refUtilizador = @U").Parameters(new { U = aluno.ID }).FirstOrDefault();
            Assert.Equal(new[] { 2, 1 }, new[] { refeicao.RefeicoesMarcadas, refeicao.RefeicoesConsumidas });
            Assert.Equal(1.46m, DOPlanoCC.GetSaldoAData(plano.ID, null));
            Assert.Equal(CalleNor.Strings.Tem_que_seleccionar_um_utilizador, (string)Json(Post(venda, "WizardUserId=0&SelectedRefeicaoAgendaId=" + agenda.ID, cookie))["Message"]);
            Assert.Equal(CalleNor.Strings.refeicao_nao_encontrada, (string)Json(Post(venda, "WizardUserId=" + aluno.ID + "&SelectedRefeicaoAgendaId=" + int.MaxValue, cookie))["Message"]);
            // Documents are counted before and after a zero-quantity sale, to show that the
            // refused sale creates no document.
            var documentos = App.DB2.Query<DODocumento>().Where("refUtilizador = @U").Parameters(new { U = aluno.ID }).Count();
            Assert.False((bool)Json(Post(venda, "WizardUserId=" + aluno.ID + "&SelectedRefeicaoAgendaId=" + agenda.ID + "&quantidade=0", cookie))["Ok"]);
            Assert.Equal(documentos, App.DB2.Query<DODocumento>().Where("refUtilizador = @U").Parameters(new { U = aluno.ID }).Count());

            var oferta = "/Apps/WizardVenderRefeicoes/RefeicaoGratuita";
            // The current operator lacks RefeitorioOferecer, so the free meal is refused.
            Assert.Equal(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao, (string)Json(Post(oferta, "WizardUserId=" + aluno.ID + "&SelectedRefeicaoAgendaId=" + agenda.ID, cookie))["Message"]);
            // A second operator with the extra key signs in at the same workstation. This also
            // rewrites _auth and _operador.
            var comChave = Operador(Chaves.Concat(new[] { "RefeitorioOferecer" }).ToArray()) + "; hostname=" + _posto.Nome;
            var oferecida = Json(Post(oferta, "WizardUserId=" + aluno.ID + "&SelectedRefeicaoAgendaId=" + agenda.ID, comChave));
            Assert.True((bool)oferecida["Ok"], oferecida.ToString());
            // The balance is still 1.46, so the free meal charges nothing.
            Assert.Equal(1.46m, DOPlanoCC.GetSaldoAData(plano.ID, null));
        }

        [Fact]
        public void ACanteenOutsideTheOperatorsViewingPermissionsIsRefused()
        {
            var cookie = Entra(Chaves);
            var outro = new DORefeitorio { Nome = "Outro" };
            Assert.True(App.DB2.Insert(outro).Ok);
            // The operator may view only the other canteen. The request for the workstation's own
            // canteen then gets 401, and the request for the permitted one gets 200.
            Assert.True(App.DB2.Insert(new DOPermissoesVisualizacao { refOperador = _operador.ID, Tipo = FilterTypes.Refeitorio, refRefeitorio = outro.ID }).Ok);
            var url = "/Apps/GridsRefeitorio/GridProcuraUtilizadoresComRefeicaoRefeitorio_Read?refeitorioId=";
            Assert.Equal(401, Get(url + _refeitorio.ID, cookie, true).Status);
            Assert.Equal(200, Get(url + outro.ID, cookie, true).Status);
        }
    }
}
