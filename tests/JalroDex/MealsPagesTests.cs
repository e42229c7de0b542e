/*
 * Integration tests for the portal's meal booking, weekly menus, schedule booking and store
 * checkout pages. They insert rows through App.DB2, call the site over HTTP with a logged-in
 * cookie, and check response bodies, headers, JSON and the stored rows. Agendas builds a user's
 * period, canteen, cancel rule and one schedule per product. Menu then hangs a menu with typed
 * components on one of those schedules. Tests that depend on a configuration parameter save its
 * value inside a MagicTests.Parametros scope for that parameter name.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal's meals pages: the menu booking, the week's menus, the schedules to book; the shop's checkout.</summary>
    public partial class JalroDexTests
    {
        /// <summary>A period, canteen (the user's main one) and, for each product, a schedule of the days with its cancelling rule.</summary>
        DORefeicaoAgenda[] Agendas(DOUtilizador aluno, DateTime inicio, DateTime fim, params DOProduto[] produtos)
        {
            // Names carry the user's ID so each test's rows can be told apart in the shared
            // database. The period runs from 12:00 to 14:00.
            var periodo = new DOProdPeriodo { Nome = "Almoco " + aluno.ID, HoraInicio = new TimeSpan(12, 0, 0), HoraFim = new TimeSpan(14, 0, 0) };
            var refeitorio = new DORefeitorio { Nome = "Cantina " + aluno.ID };
            // The cancel rule is 10:00 one day ahead. For a meal tomorrow, the allergens test
            // therefore expects the note "até as 10:00" dated today.
            var regra = new DORefeicaoRegra { Nome = "Regra " + aluno.ID, CancelarHora = DateTime.Today.AddHours(10), CancelarDias = 1 };
            Assert.True(App.DB2.Insert(periodo).Ok && App.DB2.Insert(refeitorio).Ok && App.DB2.Insert(regra).Ok);
            // Makes the new canteen the user's own, which is the canteen the Ementas and
            // ScheduledMeals pages are expected to list.
            Assert.True(App.DB2.UpdateProperties<DOUtilizador>(new { refRefeitorio = refeitorio.ID }, aluno.ID).Ok);
            // Every product gets its own schedule over the same period, canteen and rule at price
            // 2. ToArray runs the inserts right away and keeps the schedules in the order the
            // products were passed.
            return produtos.Select(produto =>
            {
                Assert.True(App.DB2.Insert(produto).Ok);
                var agenda = new DORefeicaoAgenda { refPeriodo = periodo.ID, refProduto = produto.ID, refRefeitorio = refeitorio.ID, Inicio = inicio, Fim = fim, Preco = 2m, refRefeicaoRegra = regra.ID };
                Assert.True(App.DB2.Insert(agenda).Ok);
                return agenda;
            }).ToArray();
        }

        /// <summary>A menu of the schedule with a component of each product.</summary>
        DOMenuAgendaComponente[] Menu(DORefeicaoAgenda agenda, params Tuple<MenuComponenteTipos, DOProduto>[] componentes)
        {
            // The menu is tied to the schedule through a DOMenuAgenda row, and the components
            // point at that link row rather than at the menu.
            var menu = new DOMenu { Nome = "Ementa " + agenda.ID };
            Assert.True(App.DB2.Insert(menu).Ok);
            var menuAgenda = new DOMenuAgenda { refMenu = menu.ID, refRefeicaoAgenda = agenda.ID };
            Assert.True(App.DB2.Insert(menuAgenda).Ok);
            return componentes.Select(c =>
            {
                // Each component's product is inserted here, so callers pass unsaved products.
                Assert.True(App.DB2.Insert(c.Item2).Ok);
                // The component stores the product's description and the type's enum name as text
                // alongside the product ID.
                var componente = new DOMenuAgendaComponente { refMenuAgenda = menuAgenda.ID, Tipo = c.Item1, NomeProduto = c.Item2.Descricao, refProduto = c.Item2.ID, NomeComponente = c.Item1.ToString() };
                Assert.True(App.DB2.Insert(componente).Ok);
                return componente;
            }).ToArray();
        }

        [Fact]
        public void TheMenuBookingPageLoadsTheWeeksMenusAndBooksTheDayOfTheComponentsChosenBeforeItsDeadline()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3131", out aluno);
            // Moves to this week's Tuesday and then two weeks on. From a Friday (5) this is 14 + 2
            // - 5 = 11 days ahead; from a Sunday (0) it is 16 days; from a Tuesday it is 14.
            var dia = DateTime.Today.AddDays(14 + (int)DayOfWeek.Tuesday - (int)DateTime.Today.DayOfWeek); // a Tuesday two weeks on
            var agenda = Agendas(aluno, dia, dia, new DOProduto { Descricao = "Menu do dia", Tipo = 2 }).Single();
            var componentes = Menu(agenda, Tuple.Create(MenuComponenteTipos.Sopa, new DOProduto { Descricao = "Sopa de legumes" }),
                                   Tuple.Create(MenuComponenteTipos.Prato, new DOProduto { Descricao = "Peixe grelhado" }));
            // Builds a form that selects only the first component, the soup, for date d, in the
            // list binding shape SaveMeals reads.
            Func<DateTime, string> escolha = d => "lista[0].ID=" + componentes[0].ID + "&lista[0].ProdutoID=" + componentes[0].refProduto + "&lista[0].Tipo=2&lista[0].Selected=true&lista[0].Data=" + d.ToString("yyyy-MM-dd");
            // Keeps only the items whose ID is one of this test's components, so menus left by
            // other tests don't change the comparisons.
            Func<JToken[]> semana = () => JArray.Parse(_site.Get("/MenuMeals/LoadMenuMeals?targetDate=" + dia.ToString("yyyy-MM-dd"), cookie: cookie).Body)
                                             .Where(i => componentes.Any(c => c.ID == (long)i["ID"])).ToArray();
            using (new MagicTests.Parametros("WebMenuRefeicoes"))
            {
                // With the parameter at "0", the index page is expected to redirect home. With
                // "1", the page renders the days strip.
                DOConfigParam.SaveParam("WebMenuRefeicoes", "0");
                Assert.Contains("/Home/Index", _site.Get("/MenuMeals/Index", cookie: cookie).Headers);
                DOConfigParam.SaveParam("WebMenuRefeicoes", "1");
                Assert.Contains("menu-meals-days", _site.Get("/MenuMeals/Index", cookie: cookie).Body);
                // The week comes back with the dish ahead of the soup, so the later Selected list
                // reads in that same order.
                Assert.Equal(new[] { "Peixe grelhado", "Sopa de legumes" }, semana().Select(i => (string)i["Descricao"]));

                // Choosing today is expected to be refused, while the same choice for the Tuesday
                // goes through.
                Assert.False((bool)Json(_site.Post("/MenuMeals/SaveMeals", escolha(DateTime.Today), cookie: cookie))["Ok"]);
                Assert.True((bool)Json(_site.Post("/MenuMeals/SaveMeals", escolha(dia), cookie: cookie))["Ok"]);
                // After the save only the soup is selected: [Peixe grelhado = false, Sopa de
                // legumes = true].
                Assert.Equal(new[] { false, true }, semana().Select(i => (bool)i["Selected"]));
            }
            // The booking is read back outside the parameter scope, straight from the meals of
            // that one day for this user.
            var refeicao = DORefeicao.GetRefeicoes(dia, dia).Where("refUtilizador = @ID").Parameters(new { aluno.ID }).Single();
            // One meal is booked for the schedule's product, with the soup set and the dish left
            // null because only the soup was chosen.
            Assert.Equal(new long?[] { 1, agenda.refProduto, componentes[0].refProduto, null }, new long?[] { refeicao.RefeicoesMarcadas, refeicao.refProduto, refeicao.refSopa, refeicao.refPrato });
        }

        [Fact]
        public void TheWeeksMenusOfTheUsersCanteenAndTheHomeStripOfThisWeeksMealsShowItsSchedules()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3232", out aluno);
            // The GUID makes the description unique, so finding it in a page body can only mean
            // this schedule is shown.
            var agenda = Agendas(aluno, DateTime.Today, DateTime.Today.AddDays(7), new DOProduto { Descricao = "Arroz de pato " + Guid.NewGuid().ToString("N"), Tipo = 2 }).Single();
            var produto = App.DB2.FindByKey<DOProduto>(agenda.refProduto);

            Assert.Contains(produto.Descricao, _site.Get("/Ementas/Index", cookie: cookie).Body);
            // The weekly partial needs the canteen and an entity. The entity is the first
            // configured connection's ID.
            var vista = _site.Get("/Ementas/_EmentasVistaSemanal?targetDate=" + DateTime.Today.ToString("yyyy-MM-dd") + "&refeitorioID=" + agenda.refRefeitorio + "&entidadeID=" + App.ConnectionList.First().ID, ajax: true, cookie: cookie).Body;
            Assert.Contains(produto.Descricao, vista);
            // The weekly view is expected to link each dish to its allergen details.
            Assert.Contains("/ScheduledMeals/GetAlergenicos", vista);

            var semana = (JArray)Json(_site.Get("/Meals/GetRefeicoesSemanaAtual", cookie: cookie))["result"];
            // The home strip's JSON names each event by its period ID, and an open schedule
            // carries the sg-meals-available class.
            Assert.Contains(semana, e => (string)e["id"] == "event-" + agenda.refPeriodo && ((string)e["class"]).Contains("sg-meals-available"));
            Assert.Contains("Almoco " + aluno.ID, _site.Get("/Meals/_MealsWeek", ajax: true, cookie: cookie).Body);
        }

        [Fact]
        public void TheWeeksSchedulesOfTheUsersCanteenAreListedAndABookingMovesToAnotherDishOfItsPeriod()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3333", out aluno);
            var amanha = DateTime.Today.AddDays(1);
            var agendas = Agendas(aluno, amanha, amanha, new DOProduto { Descricao = "Bacalhau", Tipo = 2 }, new DOProduto { Descricao = "Frango", Tipo = 2 });
            var dia = amanha.ToString("yyyy-MM-dd");
            // The canteen must be offered for tomorrow, which requires a schedule there on that
            // date.
            Assert.Contains(agendas[0].refRefeitorio.Value, JArray.Parse(_site.Get("/ScheduledMeals/GetRefeitorios?targetDate=" + dia, cookie: cookie).Body).Select(r => (long)r["ID"]));
            // Both schedules share one canteen, so the second dish appears in the first schedule's
            // canteen view.
            Assert.Contains("data-agenda=\"" + agendas[1].ID + "\"", _site.Get("/ScheduledMeals/_RefeicoesVistaSemanal?targetDate=" + dia + "&refeitorioID=" + agendas[0].refRefeitorio, ajax: true, cookie: cookie).Body);

            // The booking is inserted directly on the first dish, so only the change request is
            // exercised over HTTP.
            var refeicao = new DORefeicao { refUtilizador = aluno.ID, refProduto = agendas[0].refProduto, refPeriodo = agendas[0].refPeriodo, refRefeitorio = agendas[0].refRefeitorio, DataRefeicao = amanha, RefeicoesMarcadas = 1 };
            Assert.True(App.DB2.Insert(refeicao).Ok);
            var mudar = _site.Get("/ScheduledMeals/ViewMarcarRefeicoes?periodoID=" + agendas[0].refPeriodo + "&refeitorioID=" + agendas[0].refRefeitorio + "&targetDate=" + dia + "&elementId=sg-meal&agendaId=" + agendas[0].ID, ajax: true, cookie: cookie).Body;
            // The change dialog offers the other dish of the same period and canteen as an option.
            Assert.Contains("<option value=\"" + agendas[1].refProduto + "\">Frango</option>", mudar);
            Func<DOProduto, string> modificar = de => "/ScheduledMeals/Modificar?data=" + dia + "&periodoID=" + agendas[0].refPeriodo + "&periodoNome=Almoco&refeitorioID=" + agendas[0].refRefeitorio
                                                      + "&produtoID=" + de.ID + "&quantidade=1&produtoNovoID=" + agendas[1].refProduto + "&produtoNovoNome=Frango";
            // Moves one meal from the first dish to the second. The product is read back from the
            // database to get its ID.
            Assert.True((bool)Json(_site.Get(modificar(App.DB2.FindByKey<DOProduto>(agendas[0].refProduto)), cookie: cookie))["Ok"]);
            Assert.Equal(agendas[1].refProduto, App.DB2.FindByKey<DORefeicao>(refeicao.ID).refProduto);
            // Repeating the same move fails, because the booking no longer sits on the first dish.
            Assert.False((bool)Json(_site.Get(modificar(App.DB2.FindByKey<DOProduto>(agendas[0].refProduto)), cookie: cookie))["Ok"]);
        }

        [Fact]
        public void ASchedulesAllergensAndTheConfirmationsOfTheMealsChosenSayUntilWhenTheyMayBeCancelled()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3434", out aluno);
            var amanha = DateTime.Today.AddDays(1);
            // The dish flags eggs and is linked below as the schedule's first dish, so its title
            // shows in the allergen details.
            var prato = new DORefeicaoEmenta { Titulo = "Bacalhau a Bras", Ovos = true };
            Assert.True(App.DB2.Insert(prato).Ok);
            var agenda = Agendas(aluno, amanha, amanha, new DOProduto { Descricao = "Prato do dia", Tipo = 2 }).Single();
            Assert.True(App.DB2.UpdateProperties<DORefeicaoAgenda>(new { refEmentaPrato1 = prato.ID }, agenda.ID).Ok);
            var sopa = Menu(agenda, Tuple.Create(MenuComponenteTipos.Sopa, new DOProduto { Descricao = "Creme de aipo" })).Single();
            // Marks the soup's product with celery for the menu allergen page.
            Assert.True(App.DB2.Insert(new DOProdutoAlergenicos { refProduto = sopa.refProduto.Value, Aipo = true }).Ok);
            var entidade = App.ConnectionList.First().ID;
            // The page text is HTML-encoded, so the expected note is encoded the same way before
            // searching the body.
            var nota = System.Web.HttpUtility.HtmlEncode("Pode cancelar esta refeição até as 10:00 do dia " + DateTime.Today.ToString("dd/MM/yyyy"));

            var detalhes = _site.Get("/ScheduledMeals/GetAlergenicos?refRefeicaoAgenda=" + agenda.ID + "&entidadeID=" + entidade, ajax: true, cookie: cookie).Body;
            Assert.Contains("<dt>Bacalhau a Bras</dt>", detalhes);
            Assert.Contains(nota, detalhes);
            // The soup's line must be followed by at least one word of allergen text in its dd.
            Assert.Matches("<dt>Sopa: Creme de aipo</dt>\\s*<dd>\\w+", _site.Get("/ScheduledMeals/GetAlergenicosMenu?refRefeicaoAgenda=" + agenda.ID + "&entidadeID=" + entidade, ajax: true, cookie: cookie).Body);
            // Exactly one payment mode is expected, and it is MBWay.
            Assert.Equal("MBWay", (string)JArray.Parse(_site.Get("/ScheduledMeals/GetModosDePagamento", cookie: cookie).Body).Single()["Name"]);

            // One meal tomorrow on the schedule, marked for booking. The same form drives both the
            // confirmation and the purchase page.
            var escolha = "meals[0].data=" + amanha.ToString("yyyy-MM-dd") + "&meals[0].refAgenda=" + agenda.ID + "&meals[0].RefeitorioID=" + agenda.refRefeitorio + "&meals[0].EntidadeID=" + entidade
                          + "&meals[0].periodoName=Almoco&meals[0].produtoName=Prato&meals[0].preco=2&meals[0].isMarcar=true";
            var marcacoes = _site.Post("/ScheduledMeals/ConfirmarMarcacoes", escolha, cookie: cookie).Body;
            Assert.Contains("Cantina " + aluno.ID, marcacoes);
            Assert.Contains(nota, marcacoes);
            var compra = _site.Post("/ScheduledMeals/ConfirmarCompra", escolha, cookie: cookie).Body;
            Assert.Contains("Efetuar pagamento - compra de refei", compra);
            // The purchase page loads its payment modes from GetModosDePagamento through a url in
            // its script.
            Assert.Contains("\"url\":\"/ScheduledMeals/GetModosDePagamento\"", compra);
            // nothing chosen: both ask for a meal
            foreach (var confirmar in new[] { "ConfirmarMarcacoes", "ConfirmarCompra" })
                Assert.Contains("Tem que seleccionar uma refei", _site.Post("/ScheduledMeals/" + confirmar, "", cookie: cookie).Body);
        }

        [Fact]
        public void ACustomersMealPurchaseOffersItsOwnAccountsBalanceWhenTheCanteenSellsForMoney()
        {
            // The customer's PIN is stored as a salted SHA-512 of "4321", so logging in with
            // "4321" and the NIF must match it.
            var salt = global::QuabeLor.Core.Utils.SecurityUtils.GenerateSalt(16);
            // A random nine-digit NIF keeps repeated runs from colliding with an existing
            // customer.
            var nif = Numbers.Next(100000000, 999999999).ToString();
            var plano = new DOPlano { Nome = "Cliente " + nif };
            Assert.True(App.DB2.Insert(plano).Ok);
            Assert.True(App.DB2.Insert(new DOTerceiro { Nome = "Cliente Refeições", NIF = nif, Cliente = true, Salt = salt, refPlano = plano.ID,
                                                        Pin = global::QuabeLor.Core.Utils.SecurityUtils.CalculateSha(global::QuabeLor.Core.Enums.SHA.Sha512, "4321", salt) }).Ok);
            // Type 4 logs in as a third-party customer rather than as a student.
            var cookie = PortalCookie(Login(nif, "4321", type: 4));
            using (new MagicTests.Parametros("RefeicaoVendaDinheiro"))
            {
                // With money sales enabled, the purchase page is expected to offer the customer's
                // own account balance as a payment option.
                DOConfigParam.SaveParam("RefeicaoVendaDinheiro", "ToPatio");
                var compra = _site.Post("/ScheduledMeals/ConfirmarCompra", "meals[0].data=" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "&meals[0].produtoName=Sopa&meals[0].preco=1&meals[0].isMarcar=true", cookie: cookie).Body;
                // Decoding first lets the plain "(Saldo: 0,00" match. The newly created account is
                // expected to show a zero balance.
                Assert.Contains("(Saldo: 0,00", System.Web.HttpUtility.HtmlDecode(compra));
                Assert.Contains("value=\"compraPagamentoRadio\"", compra);
            }
        }

        [Fact]
        public void TheCheckoutStepsGoFromTheBasketToAPickupPointsTermsAndTheOrderToItsFinish()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3535", out aluno);
            // The pickup point is flagged as available on the portal, so the first checkout step
            // is expected to link to it.
            var ponto = new DOPontoEntrega { Descricao = "Bar " + aluno.ID, DisponivelPortal = true };
            Assert.True(App.DB2.Insert(ponto).Ok);
            // Terms are stored for the current school. Step 2 is expected to ask for their
            // acceptance through sg-checkout-accept.
            Assert.True(App.DB2.Insert(new DOTermosCondicoes { refEscola = DOEscola.Get().EscolaID, Titulo = "Termos da loja", Texto = "Levantar no próprio dia." }).Ok);

            Assert.Contains("/Store/_CheckOutStep2?pontoID=", _site.Get("/Store/_CheckOutStep1", cookie: cookie).Body);
            // Step 2 for the chosen point shows its name as a heading and posts the sale to
            // FinalizarVendaMultiplasContas.
            var passo2 = _site.Get("/Store/_CheckOutStep2?pontoID=" + ponto.ID, ajax: true, cookie: cookie).Body;
            Assert.Contains("<h2>" + ponto.Descricao + "</h2>", passo2);
            Assert.Contains("sg-checkout-accept", passo2);
            Assert.Contains("/Store/FinalizarVendaMultiplasContas", passo2);
            // The order step finishes through FinalizarEncomenda, not through the sale action used
            // by step 2.
            Assert.Contains("/Store/FinalizarEncomenda", _site.Get("/Store/_CheckOutOrder", ajax: true, cookie: cookie).Body);
        }
    }
}
