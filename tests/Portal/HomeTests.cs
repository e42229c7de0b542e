/*
 * Drives the portal's Home endpoints end to end through a shared site fixture: each test writes
 * its own rows straight to the database, then checks the rendered HTML, the redirects or the JSON
 * replies. Every test first calls SignIn, which keeps the login cookie in _cookie, and each later
 * request sends that cookie, so a second SignIn in the same test changes the acting operator. Json
 * fails on any status other than 200 before parsing, so the failure shows the whole response
 * instead of a parse error. HomePartialsController answers under /HomePartials and renders the
 * shared left-menu and container partials, so their markup can be checked outside any app.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using QuabeLor.Pages.Menus;
using SIGE.Business;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>Renders the shared partials the way the apps' controllers do (008's Porteiro: PartialView("_MenuModuleLeft", menu)).</summary>
    public class HomePartialsController : Controller
    {
        /// <summary>
        /// Builds a menu with one top entry and one AJAX child, so the rendered partial must show
        /// both levels; the test looks for the child's text.
        /// </summary>
        public ActionResult MenuModuleLeft()
        {
            var menu = new CMenu { Name = "Teste.LeftMenu" };
            var acessos = new MenuItemData { Text = "Acessos", IconClass = "icon-acessos", Action = "Index", Controller = "Acessos" };
            acessos.ChildItems.Add(new MenuItemData { Text = "Consultar acessos", Action = "Consultar", Controller = "Acessos", AjaxRequest = true });
            menu.Items.Add(acessos);
            return PartialView("_MenuModuleLeft", menu);
        }

        /// <summary>
        /// Renders the container partial with no model, so its markup can only come from the view
        /// itself.
        /// </summary>
        public ActionResult PorteiroContainers()
        {
            return PartialView("_AllMenuPorteiroOptionContainers");
        }
    }

    /// <summary>The Home jobs behind the licence check (the test removes that one filter), signed in as an operator the test makes.</summary>
    [Collection("Database")]
    public class HomeTests : IClassFixture<PortalJobTests.Site>
    {
        /// <summary>
        /// The constructor stores the class fixture here, so the fixture type must convert to
        /// PortalSite.
        /// </summary>
        readonly PortalSite _site;
        public HomeTests(PortalJobTests.Site site) { _site = site; }

        static JObject Json(Response response)
        {
            // The message is the full response, so a failing request shows its status, headers and
            // body.
            Assert.True(response.Status == 200, response.ToString());
            return JObject.Parse(response.Body);
        }

        /// <summary>
        /// Set by SignIn and null before it; each SignIn overwrites it. The Error request sends no
        /// cookie at all.
        /// </summary>
        string _cookie;

        /// <summary>An operator the test makes (with a card and PIN, given the security keys), signed in through Account/Login.</summary>
        DOOperador SignIn(string nome, bool admin, string[] keys = null, long entidadeID = 0)
        {
            DOOperador operador;
            // The same PIN creates the operator's card and then logs in with it, so the two must
            // match.
            var cardNumber = SignInTests.Operador("1234", out operador, nome: nome, admin: admin);
            // Null keys become an empty array, so the operator then has no security keys.
            SignInTests.GiveKeys(operador, keys ?? new string[0]);
            // An entidadeID of 0 logs in without an entity. The feed test passes a real one so
            // entity-scoped alerts can show up.
            _cookie = SignInTests.AuthCookie(SignInTests.Login(_site, cardNumber, "1234", entidadeID));
            Assert.NotNull(_cookie);
            return operador;
        }

        static long Mensagem(string assunto, long paraUtilizador, DateTime enviada)
        {
            // Each message gets its own text, "Texto de " plus the subject; the kiosk test reads
            // that text back.
            var mensagem = new DOMensagemOrigem { Assunto = assunto, Text = "Texto de " + assunto, DataEnvio = enviada };
            Assert.True(App.DB2.Insert(mensagem).Ok);
            var destino = new DOMensagemDestino { refMensagemOrigem = mensagem.ID, refDestinatario = paraUtilizador };
            Assert.True(App.DB2.Insert(destino).Ok);
            // Returns the recipient row's ID, not the message's. The endpoints report this ID, and
            // SetMensagemLida and Mensagem_Read take it. DataLeitura stays unset, and the kiosk
            // test sets it to mark a message read.
            return destino.ID;
        }

        [Fact]
        public void IndexRedirectsToTheAppsMenu()
        {
            SignIn("Index Operador", true);
            // Home/Index answers with a redirect rather than a page; the target is then fetched to
            // show that it renders the top bar.
            var index = _site.Get("/Home/Index", cookie: _cookie);
            Assert.Equal(302, index.Status);
            Assert.Contains("Location: /Apps/Home/MenuPrincipal", index.Headers);
            Assert.Contains("id=\"TopBarMenu\"", _site.Get("/Apps/Home/MenuPrincipal", cookie: _cookie).Body);
        }

        [Fact]
        public void MenuPrincipalShowsTheOperatorsAppsInTheLayoutWithItsPartials()
        {
            var operador = SignIn("Rita Sousa Lopes", false, new[] { "AppGestor", "AppPOS" });
            // Moves the last password change to 176 days before today; the assertions below expect
            // the page to report 4 days left.
            App.DB2.UpdateProperties<DOUtilizador>(new { Password = "x", DataAlteracaoPassword = DateTime.Today.AddDays(-176) }, operador.refUtilizador.Value);

            var page = _site.Get("/Home/MenuPrincipal", cookie: _cookie);
            Assert.True(page.Status == 200, page.ToString());
            Assert.Contains("logo-gestor background-gestor", page.Body);
            Assert.Contains("logo-pos", page.Body);
            // Without the AppPorteiro key the operator gets no porteiro tile.
            Assert.DoesNotContain("logo-porteiro", page.Body);
            // password expiring in 4 days; no licence; the footer
            Assert.Contains("var showPasswordExpiresIn = true;", page.Body);
            Assert.Contains("var diasExpirarPassword = 4;", page.Body);
            // No licence is registered, so the page raises the no-licence warning with the
            // checker's exact text.
            Assert.Contains("quabelor.showAlertWarning(\"" + LicenseChecker.MensagemSemLicenca + "\")", page.Body);
            Assert.Contains("Apoio ao Cliente", page.Body);
            Assert.Contains("Este posto não se encontra registado no sistema", page.Body);
            // A random name keeps the station unique across runs. Sending it as the hostname
            // cookie below must make the unregistered-station warning go away.
            var posto = new DOPosto { Nome = "posto-" + Guid.NewGuid().ToString("N") };
            Assert.True(App.DB2.Insert(posto).Ok);
            Assert.DoesNotContain("Este posto não se encontra registado no sistema", _site.Get("/Home/MenuPrincipal", cookie: _cookie + "; hostname=" + posto.Nome).Body);
            // the layout: session storage, top menu bar with the apps button, user panel, hardware panel, alerts and module operations
            Assert.Contains("<title>Menu</title>", page.Body);
            Assert.Contains("sessionStorage.setItem(\"SYSID\"", page.Body);
            Assert.Contains("id=\"TopBarMenu\"", page.Body);
            // The top bar shows a shortened name made of the first and last words, and the user
            // panel shows the full name.
            Assert.Contains("Rita Lopes</span>", page.Body);
            Assert.Contains("<span class=\"user-panel-name\">Rita Sousa Lopes</span>", page.Body);
            // The operator has no messages yet, so the counter reads 0.
            Assert.Contains("<span class=\"message-panel-count\">0</span>", page.Body);
            Assert.Contains("id=\"estadoLigacao\"", page.Body);
            Assert.Contains("src=\"/Scripts/quabelor.signalr.js", page.Body); // (connects to the hub: README, HardwareHub)
            Assert.Contains("id=\"lvTopMenuAlertas\"", page.Body);
            Assert.Contains("id=\"top-bar-menu-operations-menu\"", page.Body);
        }

        [Fact]
        public void MenuPrincipalLinksEachClientFileOnceAndMakesTheTopBarAKendoMenu()
        {
            SignIn("Cliente Operador", true, new[] { "AppGestor", "AppPOS" });
            var page = _site.Get("/Home/MenuPrincipal", cookie: _cookie);
            // Collects the URL of every script src and stylesheet href on the page, in the order
            // they appear.
            var links = Regex.Matches(page.Body, "(?:<script src|<link href)=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // Any file linked twice would make the distinct count smaller than the full count.
            Assert.Equal(links.Distinct().Count(), links.Count);
            Assert.Contains(links, l => l.StartsWith("/Scripts/jquery/jquery-1.10.2.js"));
            foreach (var link in links)
                Assert.True(_site.Get(link).Status == 200, link);
            Assert.Contains("jQuery(\"#TopBarMenu\").kendoMenu({\"open\":openSignalrPanel});", page.Body);
            // The portal base script must alias the client library under a second global name.
            Assert.Contains("var microio = quabelor;", _site.Get(links.Single(l => l.StartsWith("/Scripts/quabelor.sige.portal.base.js"))).Body);
        }

        [Fact]
        public void MenuPrincipalRedirectsWhenTheOperatorMayOpenOnlyOneApp()
        {
            // With only one app key the menu is skipped and the operator goes straight to that
            // app.
            SignIn("Porteiro Operador", false, new[] { "AppPorteiro" });
            var menu = _site.Get("/Home/MenuPrincipal", cookie: _cookie);
            Assert.Equal(302, menu.Status);
            Assert.Contains("Location: /Apps/Porteiro", menu.Headers);
        }

        [Fact]
        public void FeedListsUnreadMessagesAndSystemAlertsAndDropsAMessageOnceRead()
        {
            var entidade = new DOEntidade { Nome = "Escola" };
            Assert.True(App.DB2.Insert(entidade).Ok);
            var operador = SignIn("Feed Operador", false, entidadeID: entidade.ID);
            var utilizadorID = operador.refUtilizador.Value;
            var destino = Mensagem("Reunião de pais", utilizadorID, DateTime.Now);
            // A pending second-copy card row for this user should raise the system alert for
            // pending cards.
            Assert.True(App.DB2.Insert(new DOSIGACartaoSegundaVia { refUtilizador = utilizadorID }).Ok);
            // Offsetting by the operator ID keeps the terminal ID distinct from other runs. The
            // raw insert below marks it offline, which should raise the offline-readers alert.
            var terminal = new DOBioActualizarUPD { refTerminalID = 900000 + operador.ID };
            Assert.True(App.DB2.Insert(terminal).Ok);
            App.DB2.Execute("insert into tblBioTerminalInfo2 (refTerminal, IsOnline) values (@Terminal, false)", new { Terminal = terminal.refTerminalID });
            var tipo = new DOTipoDocumento { Descricao = "Fatura", Tipo = 2 };
            Assert.True(App.DB2.Insert(tipo).Ok);
            Assert.True(App.DB2.Insert(new DOTipoDocumentoSerie { refTipoDocumento = tipo.ID, refEntidade = entidade.ID, Activa = true, CodigoValidacao = "ABC" }).Ok);
            // Stock 1 at or below minimum 5, together with the operator's visual alert for that
            // type, should raise the stock alert.
            Assert.True(App.DB2.Insert(new DOProduto { Descricao = "Caderno", Stock = 1, StockMinimo = 5 }).Ok);
            Assert.True(App.DB2.Insert(new DOOperadorAlerta { refOperador = operador.ID, Tipo = OperadorAlertaTipos.ProdutosComStockMinimoDefinidoIgualOuInferiorAoActual, Visual = true }).Ok);

            var feed = Json(_site.Get("/Home/MensagensNovas_Read", cookie: _cookie))["Data"];
            // Single also proves that the message appears only once in the feed.
            var mensagem = feed.Single(m => (long)m["Id"] == destino);
            Assert.Equal("Reunião de pais", (string)mensagem["Assunto"]);
            Assert.False((bool)mensagem["FlagLida"]);
            Assert.Equal((int)MensagemTipo.Normal, (int)mensagem["Tipo"]);
            // System alerts carry Id 0 and are keyed here by Tipo; ToDictionary throws on a
            // repeated type, so each alert must appear once.
            var sistema = feed.Where(m => (long)m["Id"] == 0).ToDictionary(m => (int)m["Tipo"], m => (string)m["Assunto"]);
            Assert.Equal("Cartões pendentes EE", sistema[(int)MensagemTipo.CartoesPendetesEE]);
            Assert.Equal("Série(s) sem código de validação configurado", sistema[(int)MensagemTipo.SemCodigoDeValidacao]);
            Assert.EndsWith("offline.", sistema[(int)MensagemTipo.LeitoresBioOffline]);
            Assert.True(sistema.ContainsKey((int)MensagemTipo.ProdutosComStockMinimoDefinidoIgualOuInferiorAoActual));
            // The count is 1 even with several system alerts, so only real unread messages are
            // counted.
            Assert.Equal(1, (int)Json(_site.Get("/Home/MensagensNovas_Count?userId=" + utilizadorID, cookie: _cookie))["Value"]);

            // Marking the message read must drop it from the feed and bring the count to 0.
            Assert.True((bool)Json(_site.Post("/Home/SetMensagemLida", "id=" + destino, cookie: _cookie))["Ok"]);
            Assert.DoesNotContain(Json(_site.Get("/Home/MensagensNovas_Read", cookie: _cookie))["Data"], m => (long)m["Id"] == destino);
            Assert.Equal(0, (int)Json(_site.Get("/Home/MensagensNovas_Count?userId=" + utilizadorID, cookie: _cookie))["Value"]);
        }

        [Fact]
        public void KioskListsAUsersMessagesNewestFirstAndReadsOne()
        {
            SignIn("Quiosque Operador", false, new[] { "AppQuiosque" });
            // The kiosk operator reads messages for another user, given by userId.
            var aluno = new DOUtilizador { Nome = "Aluno Quiosque" };
            Assert.True(App.DB2.Insert(aluno).Ok);
            var antiga = Mensagem("Antiga", aluno.ID, DateTime.Now.AddDays(-2));
            var nova = Mensagem("Nova", aluno.ID, DateTime.Now.AddDays(-1));
            // Only the older message is marked read, so the list must show both read and unread
            // messages.
            App.DB2.UpdateProperties<DOMensagemDestino>(new { DataLeitura = DateTime.Now }, antiga);

            var lista = Json(_site.Get("/Home/MensagensQuiosque_Read?userId=" + aluno.ID, cookie: _cookie))["Data"];
            // Newest first: the message sent a day ago comes before the one sent two days ago,
            // whatever their read state.
            Assert.Equal(new[] { nova, antiga }, lista.Select(m => (long)m["Id"]));
            Assert.Equal(new[] { false, true }, lista.Select(m => (bool)m["FlagLida"]));

            var lida = Json(_site.Get("/Home/Mensagem_Read?mid=" + nova + "&userId=" + aluno.ID, cookie: _cookie));
            Assert.True((bool)lida["Ok"]);
            Assert.Equal("Texto de Nova", (string)lida["Value"]["Conteudo"]);
            // Without userId the message is looked up for the signed-in operator, who isn't its
            // recipient, so it isn't found.
            var alheia = Json(_site.Get("/Home/Mensagem_Read?mid=" + nova, cookie: _cookie));
            Assert.False((bool)alheia["Ok"]);
            Assert.Equal("Mensagem não encontrada", (string)alheia["Message"]);

            // an operator without the kiosk's key reads no other user's messages
            SignIn("Gestor Operador", false, new[] { "AppGestor" });
            // Without the kiosk key the list is refused with 403, and the single-message read
            // below answers Ok false instead.
            Assert.Equal(403, _site.Get("/Home/MensagensQuiosque_Read?userId=" + aluno.ID, cookie: _cookie).Status);
            Assert.False((bool)Json(_site.Get("/Home/Mensagem_Read?mid=" + nova + "&userId=" + aluno.ID, cookie: _cookie))["Ok"]);
        }

        [Fact]
        public void PointOfSaleListsThePendingPortalSales()
        {
            // The operator has no keys, yet may still list the pending portal sales.
            SignIn("POS Operador", false);
            var comprador = new DOUtilizador { Nome = "Comprador Portal" };
            Assert.True(App.DB2.Insert(comprador).Ok);
            var documento = new DODocumento { Data = DateTime.Now, Total = 3, refUtilizador = comprador.ID };
            Assert.True(App.DB2.Insert(documento).Ok);
            var linha = new DODocumentoLinha { refDocumento = documento.ID, Descricao = "Senha de almoço", Quant = 2 };
            Assert.True(App.DB2.Insert(linha).Ok);
            // A state row on the document line makes it a pending portal sale. The endpoint
            // reports the line's ID, the buyer's name and the line's description and quantity.
            Assert.True(App.DB2.Insert(new DOVendaPortalEstado { refDocumentoLinha = linha.ID }).Ok);

            var venda = Json(_site.Get("/Home/Mensagens_Read_POS", cookie: _cookie))["Data"].Single(m => (long)m["ID"] == linha.ID);
            Assert.Equal("Comprador Portal", (string)venda["NomeRemetente"]);
            Assert.Equal("Venda Portal", (string)venda["Assunto"]);
            // The text begins "description : quantity", so 2 lunch tickets give "Senha de almoço :
            // 2".
            Assert.StartsWith("Senha de almoço : 2", (string)venda["Mensagem"]);
        }

        [Fact]
        public void UpdateAAAFPagosMarksAnInvoicePaidOnlyWhenTheBalanceCoversIt()
        {
            SignIn("AAAF Operador", true);
            var data = DateTime.Today.AddDays(-10);
            // Each call creates a user, plan and account, a credit movement of -credito dated the
            // day before the invoice, and an invoice totalling total with its AAAF item.
            Func<decimal, decimal, DOApoioFamiliaFaturacao> fatura = (credito, total) =>
            {
                var utilizador = new DOUtilizador { Nome = "Aluno AAAF" };
                Assert.True(App.DB2.Insert(utilizador).Ok);
                var plano = new DOPlano { Nome = "Conta" };
                Assert.True(App.DB2.Insert(plano).Ok);
                var conta = new DOUtilizadorConta { refUtilizador = utilizador.ID, refPlano = plano.ID, Tipo = SIGE.Business.Enums.UtilizadorContaTipos.Normal };
                Assert.True(App.DB2.Insert(conta).Ok);
                Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = plano.ID, Data = data.AddDays(-1), Valor = -credito }).Ok);
                var documento = new DODocumento { Data = data, Total = total, refUtilizadorConta = conta.ID };
                Assert.True(App.DB2.Insert(documento).Ok);
                var item = new DOApoioFamiliaFaturacao { refUtilizador = utilizador.ID, refDocumento = documento.ID };
                Assert.True(App.DB2.Insert(item).Ok);
                return item;
            };
            // Credit 50 covers 30, so this invoice should be paid on the invoice date.
            var coberta = fatura(50, 30);
            // Credit 20 is short of 30, and with nothing added later this one stays unpaid.
            var descoberta = fatura(20, 30);
            // Also credit 20 against 30, but the 15 added below on the same account brings the
            // balance to 35, so it is paid on the day of that later document.
            var pagaDepois = fatura(20, 30);
            // The later document is dated two days after the invoice and goes to the third
            // invoice's account, found through its document.
            var carregamento = new DODocumento { Data = data.AddDays(2), Total = 15, refUtilizadorConta = App.DB2.FindByKey<DODocumento>(pagaDepois.refDocumento).refUtilizadorConta };
            Assert.True(App.DB2.Insert(carregamento).Ok);

            var result = Json(_site.Get("/Home/UpdateAAAFPagos", cookie: _cookie));
            Assert.True((bool)result["Ok"], result.ToString());
            var paga = App.DB2.FindByKey<DOApoioFamiliaFaturacao>(coberta.ID);
            Assert.True(paga.Pago);
            // The payment date is the invoice date, not the day the job ran.
            Assert.Equal(data, paga.DataPagamento);
            Assert.False(App.DB2.FindByKey<DOApoioFamiliaFaturacao>(descoberta.ID).Pago);
            var depois = App.DB2.FindByKey<DOApoioFamiliaFaturacao>(pagaDepois.ID);
            Assert.True(depois.Pago);
            Assert.Equal(data.AddDays(2), depois.DataPagamento);
        }

        [Fact]
        public void ModuleMenusTasksAndErrorAnswer()
        {
            SignIn("Modulos Operador", true);
            var modulos = _site.Get("/Home/ListaModulos", cookie: _cookie);
            // The module list must link back to the main menu with the home icon.
            Assert.Contains("<a href=\"/Home/MenuPrincipal\"><img src=\"/Content/icons/Modulos/home_gestor_temp.svg\"", modulos.Body);
            Assert.Contains("data-url=\"/Home/ListaModulos\"", _site.Get("/Home/MenuOperacoesModulo", cookie: _cookie).Body);
            // RunTasks is posted with an empty body and must still answer Ok.
            Assert.True((bool)Json(_site.Post("/Home/RunTasks", "", cookie: _cookie))["Ok"]);
            // The error page renders with status 200 even without a login cookie.
            var error = _site.Get("/Home/Error");
            Assert.Equal(200, error.Status);
            Assert.Contains("<h2>Erro</h2>", error.Body);
        }

        [Fact]
        public void AppsRenderTheLeftMenuAndThePorteiroContainers()
        {
            SignIn("Menu Operador", true);
            var menu = _site.Get("/HomePartials/MenuModuleLeft", cookie: _cookie);
            Assert.True(menu.Status == 200, menu.ToString());
            // The left-menu partial must render its container and the child entry built in
            // MenuModuleLeft.
            Assert.Contains("id=\"left-menu-module\"", menu.Body);
            Assert.Contains("Consultar acessos", menu.Body);
            Assert.Contains("id=\"saidas-acompanhadas-target\"", _site.Get("/HomePartials/PorteiroContainers", cookie: _cookie).Body);
        }
    }
}
