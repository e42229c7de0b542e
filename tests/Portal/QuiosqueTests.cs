/*
 * End-to-end tests that drive the kiosk app of the portal over HTTP and through hub clients,
 * against one shared database. Static helpers seed what each test needs: a workstation with two
 * hardware rows, an operator with keys who is signed in, a pupil with card, enrolment and account,
 * a register, products, meal schedules and config parameters, asserting that each insert succeeds.
 * A test sets the field _cookie and then calls Send, which GETs or POSTs and adds the server's
 * session cookie to later requests. Hub tests join groups, wait a second, then check the messages
 * the server relays between the service client and the page client.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>
    /// The kiosk (009's SIGEQuiosque plug-in, /Apps/Quiosque) in the portal hosted in-process (licence filter removed) and
    /// served over HTTP, signed in as a kiosk operator at a registered workstation; hub clients play the workstation's
    /// hardware service (card reader, money reader) and the kiosk's page.
    /// </summary>
    [Collection("Database")]
    public class QuiosqueTests : IClassFixture<QuiosqueTests.Site>
    {
        /// <summary>
        /// Fixture built once for the whole class; Url is the address Serve returned, used only by
        /// the hub clients, while HTTP requests go through the site's own Get and Post.
        /// </summary>
        public class Site : PortalSite
        {
            public readonly string Url;
            public Site() : base(false) { Url = Serve(); }
        }

        readonly Site _site;
        public QuiosqueTests(Site site) { _site = site; }

        /// <summary>
        /// Appends the first ten hex digits of a new GUID in "N" format, e.g. "Caixa-3f9a0c1b2d",
        /// so rows looked up by name (the workstation's hostname, registers, products) don't clash
        /// with rows other tests left in the shared database.
        /// </summary>
        internal static string Nome(string prefix) { return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>A kiosk's operator and workstation: the operator holds the keys, the workstation its card reader and coin
        /// acceptor; the cookies (AUTH, hostname) of its page.</summary>
        internal class Quiosque
        {
            /// <summary>
            /// Cookie is the AUTH cookie followed by "; hostname=&lt;workstation name&gt;"; hub
            /// tests split it on ';' and pass only its first part as the auth cookie, with the
            /// hostname given separately.
            /// </summary>
            public DOOperador Operador;
            public DOPosto Posto;
            public DOPostoHardware Leitor, Moedeiro;
            public string Cookie;
        }

        /// <summary>
        /// Every call creates a new workstation and a new operator, so a test needing other keys
        /// calls it again rather than changing an existing operator; the keys are granted before
        /// sign-in and the cookie comes from that sign-in.
        /// </summary>
        internal static Quiosque NovoQuiosque(PortalSite site, params string[] keys)
        {
            var q = new Quiosque { Posto = new DOPosto { Nome = Nome("quiosque") } };
            Assert.True(App.DB2.Insert(q.Posto).Ok);
            // Both hardware rows use the ID that the workstation's insert just filled in, so the
            // workstation must be inserted first.
            q.Leitor = new DOPostoHardware { refPosto = q.Posto.ID, Tipo = 1001 };
            q.Moedeiro = new DOPostoHardware { refPosto = q.Posto.ID, Tipo = 1003 };
            Assert.True(App.DB2.Insert(q.Leitor).Ok && App.DB2.Insert(q.Moedeiro).Ok);
            var card = SignInTests.Operador("1357", out q.Operador);
            SignInTests.GiveKeys(q.Operador, new[] { "AppQuiosque" }.Concat(keys).ToArray());
            // The operator's PIN is fixed at 1357, the same one Login is given; the hostname part
            // names the workstation the portal should match.
            q.Cookie = SignInTests.AuthCookie(SignInTests.Login(site, card, "1357")) + "; hostname=" + q.Posto.Nome;
            return q;
        }

        /// <summary>A pupil the kiosk serves: an active card, enrolled in the school year, a normal account (its ledger).</summary>
        internal static DOUtilizador Aluno(string pin, out long cardNumber)
        {
            DOOperador ignored;
            // A pupil is created through the same helper as an operator, with a display name made
            // unique by six GUID digits; the operator it returns is discarded, and the user is
            // then found through the card, which the lookup must still accept.
            cardNumber = SignInTests.Operador(pin, out ignored, false, "Aluno " + Guid.NewGuid().ToString("N").Substring(0, 6));
            var utilizador = DOCartao.GetValidoByCardNumber(cardNumber).Utilizador;
            // The card's state is set directly in the table, after the lookup that found the user.
            App.DB2.Execute("update tblCartao set Estado = 1 where CardNumber = @Card", new { Card = cardNumber });
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            // Reuses the active school year when one exists; only when none does is one created
            // for the current calendar year, so later calls enrol into that same year.
            if (ano == null) Assert.True(App.DB2.Insert(ano = new DOAnoLectivo { Nome = "Ano", Ano = DateTime.Today.Year, Activo = true }).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorAnoLectivo { refUtilizador = utilizador.ID, refAnoLectivo = ano.ID }).Ok);
            var plano = new DOPlano { Nome = "Conta " + utilizador.Nome };
            Assert.True(App.DB2.Insert(plano).Ok);
            // Each pupil gets its own plan linked as a Normal account; Credito and GetSaldoNormal
            // work on this account.
            Assert.True(App.DB2.Insert(new DOUtilizadorConta { refUtilizador = utilizador.ID, refPlano = plano.ID, Tipo = UtilizadorContaTipos.Normal }).Ok);
            return utilizador;
        }

        /// <summary>
        /// Replaces a setting: every row with the key and scope is deleted, then one is inserted
        /// unless valor is null, so passing null only removes it. "is not distinct from" makes a
        /// null posto match the global row, where plain equality would match nothing.
        /// </summary>
        internal static void Parametro(string chave, string valor, long? posto = null)
        {
            App.DB2.Execute("delete from corConfigParam where Chave = @Chave and refPosto is not distinct from @Posto", new { Chave = chave, Posto = posto });
            if (valor != null) Assert.True(App.DB2.Insert(new DOConfigParam { Chave = chave, Valor = valor, refPosto = posto }).Ok);
        }

        /// <summary>The register (the setting PlanoCaixa: a new till account), open or not, with a top-up series and cash payments.</summary>
        internal static DOPlano Caixa(bool aberta)
        {
            // A new plan on each call, with PlanoCaixa repointed to it, so the register a test
            // sees is always the last one created; an opening row with no close marks it as open.
            var plano = new DOPlano { Nome = Nome("Caixa") };
            Assert.True(App.DB2.Insert(plano).Ok);
            Parametro("PlanoCaixa", plano.ID.ToString());
            if (aberta) Assert.True(App.DB2.Insert(new DOFechoCaixa { refPlano = plano.ID, DataAbertura = DateTime.Now }).Ok);
            // The cash payment mode and the active series for document type 9 are created only
            // when missing, so they are shared by every test after the first.
            if (!App.DB2.Query<DOModoPagamento>().Where("Numerario = true").Any())
                Assert.True(App.DB2.Insert(new DOModoPagamento { Descricao = "Numerário", Numerario = true }).Ok);
            if (!App.DB2.Query<DOTipoDocumentoSerie>().InnerJoin<DOTipoDocumento>("tblTipoDocumento.TipoDocumentoID = tblTipoDocumentoSerie.refTipoDocumento and tblTipoDocumento.Tipo = 9")
                    .Where("tblTipoDocumentoSerie.Activa = true").Any())
            {
                var tipo = new DOTipoDocumento { Descricao = "Carregamento", Tipo = 9 };
                Assert.True(App.DB2.Insert(tipo).Ok);
                Assert.True(App.DB2.Insert(new DOTipoDocumentoSerie { refTipoDocumento = tipo.ID, Serie = "C", Activa = true }).Ok);
            }
            return plano;
        }

        /// <summary>A product at a price (every fee band's), on the point of sale's page when given.</summary>
        internal static DOProduto Produto(string nome, decimal preco, DOPOSPagina pagina = null)
        {
            // The price is stored on a DOProdutoEscalao with no band set; the page link is added
            // only when a page is passed.
            var produto = new DOProduto { Descricao = Nome(nome) };
            Assert.True(App.DB2.Insert(produto).Ok);
            Assert.True(App.DB2.Insert(new DOProdutoEscalao { refProduto = produto.ID, Preco = preco }).Ok);
            if (pagina != null) Assert.True(App.DB2.Insert(new DOPOSPaginaProduto { refPOSPagina = pagina.ID, refProduto = produto.ID }).Ok);
            return produto;
        }

        /// <summary>A week's meal schedule from today (a lunch of the product, at the price) in a new canteen.</summary>
        internal static DORefeicaoAgenda Agenda(decimal preco)
        {
            var refeitorio = new DORefeitorio { Nome = Nome("Cantina") };
            var periodo = new DOProdPeriodo { Nome = "Almoço" };
            Assert.True(App.DB2.Insert(refeitorio).Ok && App.DB2.Insert(periodo).Ok);
            // The schedule runs from today to today plus seven days; the meal test expects
            // GetDiasRefeicoes to list this agenda on eight days.
            var agenda = new DORefeicaoAgenda { refProduto = Produto("Prato", preco).ID, refRefeitorio = refeitorio.ID, refPeriodo = periodo.ID, Inicio = DateTime.Today, Fim = DateTime.Today.AddDays(7), Preco = preco };
            Assert.True(App.DB2.Insert(agenda).Ok);
            return agenda;
        }

        /// <summary>Credits the user's normal account with the amount (a top-up of the ledger).</summary>
        internal static void Credito(DOUtilizador utilizador, decimal valor)
        {
            // Value assumes the account has a plan, which Aluno always sets.
            var conta = DOUtilizadorConta.GetByUserAndTipo(utilizador.ID, UtilizadorContaTipos.Normal);
            // The movement is written with a negative sign: Credito(aluno, 10) stores -10 and
            // GetSaldoNormal then reads 10, while register movements are stored positive (4 stored
            // reads 4).
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Valor = -valor, Data = DateTime.Now }).Ok);
        }

        [Fact]
        public void ShellOpensForTheKioskOperatorAtARegisteredWorkstationElseSemPermissaoOrSemPostoConfigurado()
        {
            // Three cases share one workstation: the keyed operator at it gets the shell, an
            // unknown hostname is redirected, and an operator without the app key gets the
            // no-permission view.
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            var shell = Send("/Apps/Quiosque");
            Assert.True(shell.Status == 200, shell.ToString());
            Assert.Contains("/Apps/Quiosque/GetRoutes", shell.Body);
            Assert.Contains("OperadorID: " + q.Operador.ID, shell.Body);

            // Keeps the same sign-in but names a fresh workstation that was never inserted.
            _cookie = q.Cookie.Replace("hostname=" + q.Posto.Nome, "hostname=" + Nome("desconhecido"));
            var semPosto = Send("/Apps/Quiosque");
            Assert.True(semPosto.Status == 302 && semPosto.Headers.Contains("/Account/SemPostoConfigurado"), semPosto.ToString());

            DOOperador semChave;
            // This operator is never given keys, not even AppQuiosque.
            var card = SignInTests.Operador("1357", out semChave);
            _cookie = SignInTests.AuthCookie(SignInTests.Login(_site, card, "1357")) + "; hostname=" + q.Posto.Nome;
            var page = Send("/Apps/Quiosque");
            // The same URL requested as ajax must give the no-permission fragment without the page
            // shell, while the plain request gets a full html page.
            var partial = Send("/Apps/Quiosque", ajax: true);
            Assert.Contains("class=\"sem-permissao\"", page.Body);
            Assert.Contains("<html", page.Body);
            Assert.Contains("class=\"sem-permissao\"", partial.Body);
            Assert.DoesNotContain("<html", partial.Body);
        }

        [Fact]
        public void RoutesTemplatesAndTheOperatorsMissingOptions()
        {
            // The operator holds only FecharCaixa and TestarImpressora besides the app key, so
            // neither appears in the missing-options list checked below.
            var q = NovoQuiosque(_site, "FecharCaixa", "TestarImpressora");
            _cookie = q.Cookie;
            var routes = Send("/Apps/Quiosque/GetRoutes");
            Assert.Contains("quabelor.quiosque.routes.AllRoutes = [", routes.Body);
            Assert.Contains("new quabelor.quiosque.routes.RouteInfo(\"/StandBy\",true,'_quiosqueStandBy'", routes.Body);

            var templates = Send("/Apps/Quiosque/RenderQuiosqueTemplatesFiles");
            Assert.True(templates.Status == 200, templates.ToString());
            Assert.Contains("id=\"quiosque-standby-template\"", templates.Body);
            var one = Send("/Templates/GetTemplateByFileName/_quiosqueLogin");
            Assert.True(one.Status == 200 && one.Body.Contains("<script"), one.ToString());
            // Each of these templates must render with status 200; the message names the one that
            // failed.
            foreach (var raw in new[] { "_quiosqueAcessos", "_quiosqueFecharCaixa", "_quiosqueMovimentos", "_quiosqueAssociarCartao", "_quiosqueConsultarSaldo", "_quiosqueOperadorMovimentos" })
            {
                var template = Send("/Templates/GetTemplateByFileName/" + raw);
                Assert.True(template.Status == 200, raw + ": " + template);
            }

            var missing = JArray.Parse(Send("/Apps/Quiosque/GetNotPermitedOptions?operadorid=" + q.Operador.ID).Body).Select(k => (string)k).ToList();
            // Assert.Equal compares the sequences in order, so the server must list the missing
            // options in exactly this order.
            Assert.Equal(new[] { "RegistoDeAssiduidade", "TestarMoneyReader", "DesligarPosto", "DesligarAplicacao", "MudarDeOperador" }, missing);
        }

        [Fact]
        public void SigaLinkIsNullWithoutSigaUserAndScriptErrorsAreLogged()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            long card;
            var aluno = Aluno("2468", out card);
            // A pupil with no SIGA user gets a JSON empty string, not null.
            Assert.Equal("\"\"", Send("/Apps/Quiosque/GetSIGAUrl", "utilizadorID=" + aluno.ID).Body);
            Assert.Equal("true", Send("/Apps/Quiosque/LogErrorJavaScript", "Message=kiosk-script-error&Line=3").Body);
            // The last log line holding the script's message must carry "Quiosque | " and the
            // workstation's name.
            Assert.Contains("Quiosque | " + q.Posto.Nome, File.ReadAllLines(Path.Combine(_site.Root, "App_Data", "logs", "portal.log")).Last(l => l.Contains("kiosk-script-error")));
        }

        [Fact]
        public void UserSignsInByCardAndPinSeesBalanceAndChangesPin()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            long card;
            var aluno = Aluno("2468", out card);
            Credito(aluno, 10);
            // A wrong PIN fails before the right one is tried; after sign-in the balance is the 10
            // credited and the pupil has one account.
            Assert.False((bool)Json(Send("/Apps/Quiosque/LoginUtilizador", "cartao=" + card + "&pin=1111"))["Ok"]);
            var login = Json(Send("/Apps/Quiosque/LoginUtilizador", "cartao=" + card + "&pin=2468"));
            Assert.True((bool)login["Ok"], login.ToString());
            Assert.Equal(aluno.ID, (long)login["Value"]["UserId"]);
            Assert.Equal(10m, (decimal)login["Value"]["Saldo"]);
            Assert.Single(login["Value"]["Contas"]);
            Assert.Equal(10m, (decimal)Json(Send("/Apps/Quiosque/GetSaldo?userId=" + aluno.ID))["Value"]["Saldo"]);

            // A PIN whose confirmation differs is rejected; after a matching change only the new
            // PIN is tried, and it signs in.
            Assert.False((bool)Json(Send("/Apps/Quiosque/AlterarPin", "userId=" + aluno.ID + "&pin=1357&confirmacao=1358"))["Ok"]);
            Assert.True((bool)Json(Send("/Apps/Quiosque/AlterarPin", "userId=" + aluno.ID + "&pin=1357&confirmacao=1357"))["Ok"]);
            Assert.True((bool)Json(Send("/Apps/Quiosque/LoginUtilizador", "cartao=" + card + "&pin=1357"))["Ok"]);
        }

        [Fact]
        public void RegisterOpensClosesAndShowsItsBalance()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            // The register is created closed first; the next call repoints PlanoCaixa to a new,
            // open register, so the status flips from false to true.
            Caixa(false);
            Assert.Equal("false", Send("/Apps/Quiosque/IsCaixaAberta").Body);
            var plano = Caixa(true);
            Assert.Equal("true", Send("/Apps/Quiosque/IsCaixaAberta").Body);
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = plano.ID, Valor = 4, Data = DateTime.Now }).Ok);
            Assert.Equal(4m, (decimal)Json(Send("/Apps/Quiosque/GetSaldoCaixa"))["Value"]["Saldo"]);
            // An empty form still makes Send POST; passing null would GET instead.
            var fecho = Json(Send("/Apps/Quiosque/FecharCaixa", ""));
            Assert.True((bool)fecho["Ok"], fecho.ToString());
            Assert.Equal("false", Send("/Apps/Quiosque/IsCaixaAberta").Body);
            Parametro("PrinterDefaultName", "talões");
            // The service client joins the group named by the workstation, where the page's print
            // request is relayed.
            using (var service = new HubClient(_site.Url, "HardwareInterface", machineName: q.Posto.Nome))
            using (var page = new HubClient(_site.Url, "browser", hostname: q.Posto.Nome, authCookie: q.Cookie.Split(';')[0]))
            {
                service.Call("JoinGroupHardwareService", q.Posto.Nome, 0);
                // Gives the join a second to take effect before the page's call is relayed.
                Thread.Sleep(1000);
                // The close's ID comes from the FecharCaixa result; the ticket's first argument
                // must be the printer named by PrinterDefaultName.
                page.Call("PrintFechoCaixa", (long)fecho["Value"]["ID"]);
                var talao = service.WaitFor("PrintTextTicket");
                Assert.True(talao != null && (string)talao[0] == "talões", "no ticket");
            }
            // Removes the printer setting so later tests don't see it.
            Parametro("PrinterDefaultName", null);
        }

        [Fact]
        public void SaleByCardNeedsItsKeyAndPaysFromTheChosenAccount()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            long card;
            var aluno = Aluno("2468", out card);
            Credito(aluno, 10);
            var conta = DOUtilizadorConta.GetByUserAndTipo(aluno.ID, UtilizadorContaTipos.Normal);
            var pagina = new DOPOSPagina { Nome = Nome("Bebidas") };
            Assert.True(App.DB2.Insert(pagina).Ok);
            var sumo = Produto("Sumo", 2, pagina);
            // The new page must be listed for the kiosk before its products are read.
            Assert.Contains(Json(Send("/Apps/Produtos/GetPaginasPOS?tipoConta=1&isQuiosque=true"))["Data"], p => (long)p["POSPaginaID"] == pagina.ID);
            var linha = Json(Send("/Apps/Produtos/GetProdutosPagina?paginaId=" + pagina.ID + "&userId=" + aluno.ID))["Data"].Single();
            Assert.Equal(sumo.ID, (long)linha["id"]);
            Assert.Equal(2m, (decimal)linha["price"]);
            // The product line is posted back unchanged as a one-item basket, serialised compactly
            // and escaped for the form body.
            var items = "[" + linha.ToString(Newtonsoft.Json.Formatting.None) + "]";
            var form = "userId=" + aluno.ID + "&contaId=" + conta.ID + "&items=" + Uri.EscapeDataString(items);
            // The first operator lacks VendasComCartao, so the sale is refused and the balance
            // stays 10.
            Assert.False((bool)Json(Send("/Apps/Quiosque/VendaComCartao", form))["Ok"]);

            // A second kiosk whose operator holds VendasComCartao sends the same form; the 2 paid
            // leaves 10 - 2 = 8.
            q = NovoQuiosque(_site, "VendasComCartao");
            _cookie = q.Cookie;
            var venda = Json(Send("/Apps/Quiosque/VendaComCartao", form));
            Assert.True((bool)venda["Ok"], venda.ToString());
            Assert.Equal(8m, DOUtilizadorConta.GetSaldoNormal(aluno.ID));
            var movimento = Json(Send("/Apps/Documento/GetDocumentosByUtilizadorId?userId=" + aluno.ID))["Data"].Single(d => (long)d["ID"] == (long)venda["Value"]);
            Assert.Equal(2m, (decimal)movimento["Total"]);
            // The document found by the ID the sale returned must have a total of 2 and a single
            // detail line.
            Assert.Single(Json(Send("/Apps/Documento/GetDocumentoDetalhes?documentoId=" + movimento["ID"]))["Data"]);
        }

        [Fact]
        public void MealsAreBookedFromTheBasketAndCancelledBackToTheAccount()
        {
            var q = NovoQuiosque(_site, "VendasComCartao", "AnularRefeicoes");
            _cookie = q.Cookie;
            // Lets cancelled meals be refunded to the user's account, which the last balance check
            // relies on.
            Parametro("UsaAnulacaoEmContaUtilizador", "1");
            long card;
            var aluno = Aluno("2468", out card);
            Credito(aluno, 10);
            var agenda = Agenda(3);
            var conta = DOUtilizadorConta.GetByUserAndTipo(aluno.ID, UtilizadorContaTipos.Normal);
            // A one-line basket booking tomorrow's meal at 3, with refInfo naming the date
            // (yyyy-MM-dd), period, canteen and agenda.
            var items = "[{\"id\":" + agenda.refProduto + ",\"quantity\":1,\"pricePerUnit\":3,\"price\":3,\"refInfo\":{\"data\":\"" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")
                        + "\",\"periodoId\":" + agenda.refPeriodo + ",\"refeitorioId\":" + agenda.refRefeitorio + ",\"agendaId\":" + agenda.ID + "}}]";
            var marcacao = Json(Send("/Apps/Quiosque/MarcarRefeicoes", "userId=" + aluno.ID + "&contaId=" + conta.ID + "&items=" + Uri.EscapeDataString(items)));
            Assert.True((bool)marcacao["Ok"], marcacao.ToString());
            // Booking takes the 3 from the 10 credited, leaving 7.
            Assert.Equal(7m, DOUtilizadorConta.GetSaldoNormal(aluno.ID));
            var agendas = Json(Send("/Apps/Quiosque/GetDiasRefeicoes?userId=" + aluno.ID))["Data"].SelectMany(d => d["Agendas"]).Where(a => (long)a["ID"] == agenda.ID).ToList();
            // Eight days match the agenda's today to today plus seven, and exactly one of them
            // holds the booking.
            Assert.Equal(8, agendas.Count);
            Assert.Equal(1, agendas.Sum(a => (int)a["Marcadas"]));

            var marcadas = Json(Send("/Apps/Refeicoes/GetRefeicoesParaDesmarcar?utilizadorId=" + aluno.ID))["Data"];
            Assert.Single(marcadas);
            // Cancelling the one booked meal empties the list and returns the 3, bringing the
            // balance back to 10.
            var anulacao = Json(Send("/Apps/Quiosque/AnularRefeicoes", "userId=" + aluno.ID + "&ids=" + marcadas[0]["Id"]));
            Assert.True((bool)anulacao["Ok"], anulacao.ToString());
            Assert.Empty(Json(Send("/Apps/Refeicoes/GetRefeicoesParaDesmarcar?utilizadorId=" + aluno.ID))["Data"]);
            Assert.Equal(10m, DOUtilizadorConta.GetSaldoNormal(aluno.ID));
        }

        [Fact]
        public void CardAssociatedUnlessAnotherUsersAndAttendanceAtTheWorkstationsPoint()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            long card, outro;
            var aluno = Aluno("2468", out card);
            Aluno("2468", out outro);
            var serial = Nome("serial");
            // The serial is unique, so the first association succeeds and the card with that
            // serial belongs to the pupil.
            Assert.True((bool)Json(Send("/Apps/Quiosque/AssociarCartao", "userId=" + aluno.ID + "&serial=" + serial))["Ok"]);
            Assert.Equal(aluno.ID, DOCartao.GetBySerial(serial).refUtilizador);
            // Gives the other pupil's card the serial tried next, so associating it to the first
            // pupil is refused.
            App.DB2.Execute("update tblCartao set Serial = @Serial where CardNumber = @Card", new { Serial = serial + "x", Card = outro });
            Assert.False((bool)Json(Send("/Apps/Quiosque/AssociarCartao", "userId=" + aluno.ID + "&serial=" + serial + "x"))["Ok"]);

            // Without RegistaAssiduidadePonto for this workstation, attendance is refused.
            Assert.False((bool)Json(Send("/Apps/Quiosque/RegistoAssiduidade", "userId=" + aluno.ID + "&tipo=Entrada"))["Ok"]);
            var ponto = new DOAcessoPonto { Nome = Nome("ponto") };
            Assert.True(App.DB2.Insert(ponto).Ok);
            // The setting is scoped to this test's workstation, which no other test uses, so it is
            // left in place.
            Parametro("RegistaAssiduidadePonto", ponto.ID.ToString(), q.Posto.ID);
            Assert.True((bool)Json(Send("/Apps/Quiosque/RegistoAssiduidade", "userId=" + aluno.ID + "&tipo=Entrada"))["Ok"]);
            var acessos = Json(Send("/Apps/Acesso/GetByUtilizador?userId=" + aluno.ID))["Data"];
            Assert.Equal(ponto.Nome, (string)acessos.Single()["PontoAcesso"]);
            // The access is recorded at the configured point, and an "Entrada" comes back as type
            // 1.
            Assert.Equal(1, (int)acessos.Single()["Tipo"]);
        }

        [Fact]
        public void TopUpThroughTheWorkstationsCoinAcceptorCreditsTheUser()
        {
            var q = NovoQuiosque(_site);
            long card;
            var aluno = Aluno("2468", out card);
            // A top-up needs an open register.
            Caixa(true);
            // No _cookie is set: this test works only through hub clients, and the service
            // client's machine name is unique rather than the workstation's.
            using (var service = new HubClient(_site.Url, "HardwareInterface", machineName: Nome("servico")))
            using (var page = new HubClient(_site.Url, "browser", hostname: q.Posto.Nome, authCookie: q.Cookie.Split(';')[0]))
            {
                // Both clients join the group named by the coin acceptor's ID, through which the
                // reader messages travel in both directions.
                service.Call("JoinGroupHardwareService", q.Moedeiro.ID.ToString(), 0);
                page.Call("JoinGroupHardwareService", q.Moedeiro.ID.ToString(), 0);
                Thread.Sleep(1000); // (the joins do not wait for the group's change)
                // The page opens a reader session for the pupil; the service must receive that
                // same session ID.
                var sessao = page.Call<long>("OpenMoneyReader", aluno.ID, "carregamento");
                var aberto = service.WaitFor("OpenMoedeiroNRI");
                Assert.True(aberto != null && (long)aberto[0] == sessao, "reader not opened for session " + sessao);
                // The service reports 2 received for the session; the page must be shown 2 as its
                // second argument.
                service.Call("MoneyRecieved", q.Moedeiro.ID, 2m, 0, 2m, sessao);
                var valor = page.WaitFor("MoneyRecieved");
                Assert.True(valor != null && (decimal)valor[1] == 2m, "amount not shown");
                // Closing the reader with 2 finishes the top-up, which credits the pupil's account
                // with 2.
                service.Call("MoneyReaderClosed", q.Moedeiro.ID, sessao, 2m);
                var fim = page.WaitFor("moneyReaderPaymentFinished");
                Assert.True(fim != null && (bool)fim[0]["Ok"], "top-up not finished: " + fim);
            }
            Assert.Equal(2m, DOUtilizadorConta.GetSaldoNormal(aluno.ID));
        }

        [Fact]
        public void TheSecondPeriodsBalanceAndCloseCountOnlyItsOpeningAndMovements()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            var plano = Caixa(true);
            // First period: 7.3 is moved in and the close totals 7.3.
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = plano.ID, Valor = 7.3m, Data = DateTime.Now }).Ok);
            Assert.Equal(7.3m, (decimal)Json(Send("/Apps/Quiosque/FecharCaixa", ""))["Value"]["Total"]);
            // A new opening row on the same plan starts a second period; after 5 more is moved in,
            // the balance and the close count 5, not 7.3 + 5 = 12.3.
            Assert.True(App.DB2.Insert(new DOFechoCaixa { refPlano = plano.ID, DataAbertura = DateTime.Now }).Ok);
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = plano.ID, Valor = 5, Data = DateTime.Now }).Ok);
            Assert.Equal(5m, (decimal)Json(Send("/Apps/Quiosque/GetSaldoCaixa"))["Value"]["Saldo"]);
            Assert.Equal(5m, (decimal)Json(Send("/Apps/Quiosque/FecharCaixa", ""))["Value"]["Total"]);
        }

        [Fact]
        public void DirectSaleInvoicesTheTaxpayerIntoTheOpenRegister()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            Caixa(true);
            // A random nine-digit taxpayer number from 200000000 to 299999998, so the client the
            // sale creates is found by a number no other test used.
            var nif = new Random().Next(200000000, 299999999).ToString();
            // Two units at 1.5, so the basket totals 3.
            var items = "[{\"id\":" + Produto("Sumo", 1.5m).ID + ",\"quantity\":2,\"pricePerUnit\":1.5,\"price\":3}]";
            using (var service = new HubClient(_site.Url, "HardwareInterface", machineName: Nome("servico")))
            using (var page = new HubClient(_site.Url, "browser", hostname: q.Posto.Nome, authCookie: q.Cookie.Split(';')[0]))
            {
                service.Call("JoinGroupHardwareService", q.Moedeiro.ID.ToString(), 0);
                page.Call("JoinGroupHardwareService", q.Moedeiro.ID.ToString(), 0);
                Thread.Sleep(1000);
                var sessao = page.Call<long>("OpenMoneyReaderVendaDireta", 3m);
                var aberto = service.WaitFor("OpenVendaDiretaMoedeiroNRI");
                // The service must receive the page's session and the amount due, 3.
                Assert.True(aberto != null && (long)aberto[0] == sessao && (decimal)aberto[1] == 3m, "reader not opened for " + sessao);
                service.Call("MoneyRecieved", q.Moedeiro.ID, 5m, 1, 5m, sessao);
                // The service reports 5 received and closes with 5 paid against 3 due.
                service.Call("MoneyReaderClosedVendaDireta", q.Moedeiro.ID, sessao, 5m, 3m);
                var pago = page.WaitFor("moneyReaderPaymentVendaDiretaFinished");
                Assert.True(pago != null && (bool)pago[0]["Ok"], "payment not finished: " + pago);
                // (sent while the hub's clients still poll: a request right after their stop met the aborted polls' end)
                var venda = Json(Send("/Apps/Quiosque/FinalizarVendaDireta", "nome=Maria+Sousa&nif=" + nif + "&morada=Rua&localidade=Braga&codigoPostal=4700&items=" + Uri.EscapeDataString(items)));
                Assert.True((bool)venda["Ok"], venda.ToString());
                var documento = DODocumento.GetByID((long)venda["Value"]);
                Assert.Equal(3m, documento.Total);
                // The invoice totals 3 and is addressed to the client created for the taxpayer
                // number.
                Assert.Equal(DOTerceiro.GetClienteByNIF(nif).ID, documento.refTerceiro);
                Assert.Contains(Json(Send("/Apps/Documento/GetDocumentosByPosto"))["Data"], d => (long)d["ID"] == documento.ID);
                // The register's balance and its close count 3, the sale's amount, not the 5 fed
                // in.
                Assert.Equal(3m, (decimal)Json(Send("/Apps/Quiosque/GetSaldoCaixa"))["Value"]["Saldo"]);
                Assert.Equal(3m, (decimal)Json(Send("/Apps/Quiosque/FecharCaixa", ""))["Value"]["Total"]);
            }
        }

        [Fact]
        public void DocumentsToAskForListedWithTheirPriceUntilAsked()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            long card;
            var aluno = Aluno("2468", out card);
            // A document that can be requested, priced through a product at 2.
            var requisicao = new DORequisicao { Nome = Nome("Declaração"), refProduto = Produto("Declaracao", 2).ID };
            Assert.True(App.DB2.Insert(requisicao).Ok);
            var url = "/Apps/Documento/GetPedirDocumentosByUtilizadorId?userId=" + aluno.ID;
            Assert.Equal(2m, (decimal)Json(Send(url))["Data"].Single(r => (long)r["ID"] == requisicao.ID)["Preco"]);
            Assert.True((bool)Json(Send("/Apps/Documento/PedirDocumento", "userId=" + aluno.ID + "&reqid=" + requisicao.ID))["Ok"]);
            // After the pupil asks for it, the document no longer appears in the pupil's list.
            Assert.DoesNotContain(Json(Send(url))["Data"], r => (long)r["ID"] == requisicao.ID);
        }

        [Fact]
        public void AppSignInReachesTheKioskWithoutPin()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            long card;
            var aluno = Aluno("2468", out card);
            using (var service = new HubClient(_site.Url, "HardwareInterface", machineName: Nome("servico")))
            using (var page = new HubClient(_site.Url, "browser", hostname: q.Posto.Nome, authCookie: q.Cookie.Split(';')[0]))
            {
                // The page joins the group named "app-" plus the workstation's name, to which the
                // service's app sign-in is relayed.
                page.Call("JoinGroupHardwareService", "app-" + q.Posto.Nome, 0);
                Thread.Sleep(1000);
                service.Call("IniciarSessaoByApp", aluno.ID, q.Posto.ID, 0L);
                var lido = page.WaitFor("NewCardDetected");
                // The relayed card event must flag that no PIN is needed, and its UserId signs the
                // pupil in without one.
                Assert.True((bool)lido[0]["Value"]["SemPin"], lido.ToString());
                var login = Json(Send("/Apps/Quiosque/LoginUtilizadorSemPin", "utilizadorId=" + lido[0]["Value"]["UserId"]));
                Assert.Equal(aluno.ID, (long)login["Value"]["UserId"]);
            }
        }

        [Fact]
        public void UserMenuShowsTheTilesWhoseKeyTheOperatorHolds()
        {
            // The operator holds Carregamento and MarcacaoRefeicao; the buy tile must be absent,
            // while the top-up and attendance tiles must be shown.
            var q = NovoQuiosque(_site, "Carregamento", "MarcacaoRefeicao");
            _cookie = q.Cookie;
            var menu = Send("/Templates/GetTemplateByFileName/_quiosqueUserMenu");
            Assert.True(menu.Status == 200, menu.ToString());
            Assert.Contains("item-button item-func-carregar", menu.Body);
            Assert.Contains("item-button item-func-assiduidade", menu.Body);
            Assert.DoesNotContain("item-button item-func-comprar", menu.Body);
            // Captures the href of the meal-booking tile; without the SIGA setting it ends in
            // /MarcarRefeicoes.
            Assert.EndsWith("/MarcarRefeicoes", Regex.Match(menu.Body, "item-func-marcarrefeicoes[^>]*href=\"([^\"]*)\"").Groups[1].Value);
            // With IntegracaoSIGAActiva set the same tile points to /RefeicoesSIGA; the finally
            // block removes the setting even when the check fails.
            Parametro("IntegracaoSIGAActiva", "1");
            try
            {
                var siga = Send("/Templates/GetTemplateByFileName/_quiosqueUserMenu").Body;
                Assert.EndsWith("/RefeicoesSIGA", Regex.Match(siga, "item-func-marcarrefeicoes[^>]*href=\"([^\"]*)\"").Groups[1].Value);
            }
            finally { Parametro("IntegracaoSIGAActiva", null); }
        }

        [Fact]
        public void OperatorOptionsReachTheWorkstationsService()
        {
            var q = NovoQuiosque(_site);
            using (var service = new HubClient(_site.Url, "HardwareInterface", machineName: q.Posto.Nome))
            using (var page = new HubClient(_site.Url, "browser", hostname: q.Posto.Nome, authCookie: q.Cookie.Split(';')[0]))
            {
                // The service joins both the workstation's group and the coin acceptor's group, so
                // each option below reaches it through one or the other.
                service.Call("JoinGroupHardwareService", q.Posto.Nome, 0);
                service.Call("JoinGroupHardwareService", q.Moedeiro.ID.ToString(), 0);
                Thread.Sleep(1000);
                page.Call("OpenMoneyReaderTest");
                // The test reader is opened with session 0.
                Assert.Equal(0L, (long)service.WaitFor("OpenMoedeiroNRI")[0]);
                page.Call("PrintTextTicketServer", "", 1, "Teste de impressão");
                // The ticket's text arrives as the third argument.
                Assert.Equal("Teste de impressão", (string)service.WaitFor("PrintTextTicket")[2]);
                page.Call("FecharPosto");
                Assert.NotNull(service.WaitFor("FecharPosto"));
            }
        }

        [Fact]
        public void StandbyShowsTheAdvertisementsPictures()
        {
            var q = NovoQuiosque(_site);
            _cookie = q.Cookie;
            // The advertisement's file name ends in .png and its picture is four bytes.
            var publicidade = new DOPublicidade { Nome = Nome("cartaz") + ".png", Imagem = new byte[] { 0x89, 0x50, 0x4E, 0x47 } };
            Assert.True(App.DB2.Insert(publicidade).Ok);
            var standby = Send("/Templates/GetTemplateByFileName/_quiosqueStandbyPublicidade");
            // \b stops the ID from matching a longer one, e.g. 12 within 123; an empty match means
            // the picture is not on the page.
            var url = Regex.Match(standby.Body, "[^\"']*SlideShow/View\\?fileId=" + publicidade.ID + "\\b").Value;
            Assert.False(url == "", standby.ToString());
            var picture = Send(url);
            // Fetching the URL found must give status 200 with an image/png content type.
            Assert.True(picture.Status == 200 && picture.Headers.Contains("Content-Type: image/png"), picture.ToString());
        }

        /// <summary>
        /// Set by each test before its HTTP calls and grown by Send; xUnit builds a new test class
        /// instance per test, so it never carries over.
        /// </summary>
        string _cookie;

        /// <summary>
        /// With no form it GETs, passing ajax; with a form it POSTs and ajax is ignored. The first
        /// ASP.NET_SessionId in a Set-Cookie header is appended once, so later requests share one
        /// server session and any later session cookie is ignored.
        /// </summary>
        Response Send(string url, string form = null, bool ajax = false)
        {
            var response = form == null ? _site.Get(url, ajax, cookie: _cookie) : _site.Post(url, form, cookie: _cookie);
            var session = Regex.Match(response.Headers, "^Set-Cookie: (ASP.NET_SessionId=[^;]+)", RegexOptions.Multiline);
            if (session.Success && !_cookie.Contains("ASP.NET_SessionId")) _cookie += "; " + session.Groups[1].Value;
            return response;
        }

        /// <summary>
        /// Asserts status 200, giving the whole response as the message, before parsing the body as
        /// an object; endpoints that answer with a bare true, false or string are read from Body
        /// instead.
        /// </summary>
        static JObject Json(Response response)
        {
            Assert.True(response.Status == 200, response.ToString());
            return JObject.Parse(response.Body);
        }
    }
}
