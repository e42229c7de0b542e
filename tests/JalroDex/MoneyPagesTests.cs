/*
 * Exercises the portal's money pages over HTTP: statements and balances, a gateway top-up
 * confirmed by callback, the shop, the meals calendar and the top-up page with its fees. Tests
 * fund accounts through CriarContaSeNaoExistir and DocOperations.Carregamento, then compare the
 * routes' JSON with figures worked from those top-ups. Tests that change configuration do it
 * inside a MagicTests.Parametros using block that names the parameters they touch. A second user's
 * document serves to check that one user never sees another's lines or file.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal's money pages: statements, top-ups, the shop, meals.</summary>
    public partial class JalroDexTests
    {
        [Fact]
        public void StatementsListTheAccountsDocumentsWithTheirRunningBalanceAndHideAnothersDocument()
        {
            DOUtilizador aluno, outro;
            var cookie = Aluno("8181", out aluno);
            Aluno("8282", out outro);
            var conta = aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            // doOutro is a top-up on another user's account, there only to check that it stays
            // hidden.
            var doOutro = DocOperations.Carregamento(3m, outro.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value).Value;
            var primeiro = DocOperations.Carregamento(10m, conta).Value;
            Assert.True(DocOperations.Carregamento(5m, conta).Ok);
            // Only primeiro and doOutro get detail lines; the 5 top-up has none.
            foreach (var documento in new[] { primeiro, doOutro })
                Assert.True(App.DB2.Insert(new DODocumentoLinha { refDocumento = documento.ID, Descricao = "Carregamento", Quant = 1, Preco = documento.Total.Value }).Ok);

            // TipoConta=1 selects the normal account, the same tipo that GetSaldo gives 15 for.
            // Rows are sorted by ID because the reply's order is not asserted.
            var linhas = Rows(_site.Get("/Transactions/GetDocumentosByConta?TipoConta=1&page=1&pageSize=50", cookie: cookie)).OrderBy(l => (long)l["ID"]).ToList();
            Assert.Equal(new[] { 10m, 5m }, linhas.Select(l => (decimal)l["Total"]));
            Assert.Equal((decimal)linhas[0]["Saldo"] + 5m, (decimal)linhas[1]["Saldo"]);
            // 15 is 10 + 5; the 3 on the other user's account is not counted by either balance
            // route.
            Assert.Equal(15m, (decimal)Json(_site.Post("/Transactions/GetSaldo", "tipo=1", cookie: cookie))["Value"]);
            Assert.Equal(15m, (decimal)Json(_site.Post("/Transactions/GetSaldoContaNormal", "", cookie: cookie))["Value"]);

            Assert.Equal("Carregamento", (string)Rows(_site.Get("/Transactions/_NormalDetails_Read?documentoId=" + primeiro.ID, cookie: cookie)).Single()["Descricao"]);
            // Another user's document gives no detail rows rather than an error.
            Assert.Empty(Rows(_site.Get("/Transactions/_NormalDetails_Read?documentoId=" + doOutro.ID, cookie: cookie)));
            // For another user's document the PDF route answers with JSON, not a file.
            var pdf = _site.Get("/Transactions/DocumentEntidadeToPDF?id=" + doOutro.ID + "&entidideid=0", cookie: cookie);
            Assert.True((bool)Json(pdf)["Ok"]);
            Assert.Equal("", (string)Json(pdf)["Value"]);
            // For the user's own document it returns a PDF named Documento_<id>.pdf.
            var meu = _site.Get("/Transactions/DocumentEntidadeToPDF?id=" + primeiro.ID + "&entidideid=0", cookie: cookie);
            Assert.True(meu.Headers.Contains("Content-Type: application/pdf"), meu.ToString());
            Assert.Contains("filename=Documento_" + primeiro.ID + ".pdf", meu.Headers);
            Assert.StartsWith("%PDF", meu.Body); // the report engine's stand-in: a page that says it renders no report
            // The #=...# placeholders stay as literal text in the served markup.
            var extracto = _site.Get("/Transactions/_Transaction?contaId=" + conta.ID + "&contaName=Eu&tipo=1", ajax: true, cookie: cookie).Body;
            Assert.Contains("transactions-client-row-template", extracto);
            Assert.Contains("document.getElementById(\"sg-grid-transaction-#=ID#\")", extracto);
            Assert.Contains("/Transactions/_NormalDetails_Read?documentoId=#=refDocumento#&entidadeId=#=refEntidade#", extracto);
            // The index links each account by its refPlano as contaId.
            Assert.Contains("/Transactions/_Transaction?contaId=" + conta.refPlano + "&contaName=", _site.Get("/Transactions/Index", cookie: cookie).Body);
        }

        [Fact]
        public void AStatementsRunningBalanceIsTheAccountsBalanceAfterEachDocument()
        {
            DOUtilizador aluno;
            var cookie = Aluno("8383", out aluno);
            var conta = aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            Assert.True(DocOperations.Carregamento(10m, conta).Ok && DocOperations.Carregamento(5m, conta).Ok);

            // The running balance after each document is 10, then 10 + 5 = 15.
            var linhas = Rows(_site.Get("/Transactions/GetDocumentosByConta?TipoConta=1&page=1&pageSize=50", cookie: cookie)).OrderBy(l => (long)l["ID"]);
            Assert.Equal(new[] { 10m, 15m }, linhas.Select(l => (decimal)l["Saldo"]));
        }

        /// <summary>
        /// Checks that a gateway top-up credits nothing until the payment is marked paid. Once
        /// paid, repeated callbacks credit it only once, and an unknown id is refused.
        /// </summary>
        [Fact]
        public void AGatewayTopUpStaysPendingUntilItsPaidCallbackTopsUpTheAccountOnce()
        {
            DOUtilizador aluno;
            var cookie = Aluno("9191", out aluno);
            aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal);
            using (new MagicTests.Parametros(Gateways))
            {
                Gateway();
                // The request returns a reference, which also serves as the transaction id for
                // looking up its DODocumentoAPI row.
                var pedido = Json(_site.Post("/Charging/Carregar", "Tipo=Gateway_Multibanco&Valor=20", cookie: cookie));
                Assert.True((bool)pedido["Ok"], pedido.ToString());
                var referencia = (string)pedido["Value"]["Referencia"];
                Assert.Equal("21098", (string)pedido["Value"]["Entidade"]);
                Assert.NotEqual("Success", DODocumentoAPI.GetByTransactionID(referencia).Estado);
                // Sends a callback with the given id and status success, without a cookie.
                Func<string, Response> notificacao = id => _site.Post("/Charging/CallbackEasypay", "{\"id\":\"" + id + "\",\"status\":\"success\"}", contentType: "application/json");
                // While the payment isn't marked paid, the callback answers 500 and the balance
                // stays 0.
                Assert.Equal(500, notificacao(referencia).Status);
                Assert.Equal(0m, aluno.GetSaldoNormal());

                // _site.Call runs MarcarPago on the type Pagamentos.Servico by name, with the
                // reference and 0m.
                Assert.True((bool)_site.Call("Pagamentos.Servico, Pagamentos", "MarcarPago", referencia, 0m));
                Assert.Equal(200, notificacao(referencia).Status);
                // The second callback also answers 200, but the balance still rises by 20 only
                // once.
                Assert.Equal(200, notificacao(referencia).Status);
                Assert.Equal(20m, aluno.GetSaldoNormal());
                Assert.Equal("Success", DODocumentoAPI.GetByTransactionID(referencia).Estado);
                Assert.Equal(500, notificacao("desconhecida").Status);
            }
        }

        /// <summary>
        /// Sells two items from a pickup point's page. Checks that an account type the user lacks
        /// is refused, and that an order does not charge the balance.
        /// </summary>
        [Fact]
        public void TheShopSellsAPickupPointsPageToTheUsersAccountsAndRefusesAnAccountItLacks()
        {
            DOUtilizador aluno;
            var cookie = Aluno("7373", out aluno);
            Assert.True(DocOperations.Carregamento(10m, aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value).Ok);
            // The point and the page must be visible in the portal, and the product sellable, for
            // the offer to appear.
            var ponto = new DOPontoEntrega { Descricao = "Papelaria " + aluno.ID, DisponivelPortal = true };
            var pagina = new DOPOSPagina { Nome = "Material", VisivelSigePortal = true };
            var produto = new DOProduto { Descricao = "Caderno", PrecoBase = 2.5m, PodeVender = true };
            Assert.True(App.DB2.Insert(ponto).Ok && App.DB2.Insert(pagina).Ok && App.DB2.Insert(produto).Ok);
            Assert.True(App.DB2.Insert(new DOPOSPaginaPontoEntrega { refPOSPagina = pagina.ID, refPontoEntrega = ponto.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOPOSPaginaProduto { refPOSPagina = pagina.ID, refProduto = produto.ID }).Ok);

            Assert.Contains(ponto.Descricao, _site.Get("/Store/Postos", cookie: cookie).Body);
            Assert.Contains("Material", _site.Get("/Store/Posto?posto=" + ponto.ID, cookie: cookie).Body);
            var oferta = Rows(_site.Get("/Store/GetProdutosDisponiveis?listID=" + pagina.ID + "&pontoID=" + ponto.ID, cookie: cookie)).Single();
            Assert.Equal(2.5m, (decimal)oferta["PrecoBase"]);
            Assert.Contains("GetProdutosDisponiveis", _site.Get("/Store/_Loja?listID=" + pagina.ID + "&pontoID=" + ponto.ID, ajax: true, cookie: cookie).Body);

            // Two items at 2.5 cost 5. The account type is appended to the basket per call.
            var cesto = "pontoID=" + ponto.ID + "&items[0].id=" + produto.ID + "&items[0].quantity=2&items[0].tipoConta=";
            // The user has no SubsidioAlimentacao account, so the sale is refused.
            Assert.False((bool)Json(_site.Post("/Store/FinalizarVendaMultiplasContas", cesto + "SubsidioAlimentacao", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Store/FinalizarVendaMultiplasContas", cesto + "Normal", cookie: cookie))["Ok"]);
            // 10 - 5 = 5 on the normal account.
            Assert.Equal(5m, (decimal)Json(_site.Get("/Store/Saldos", cookie: cookie))["Normal"]);
            var compra = Rows(_site.Get("/Store/GetHistorico", cookie: cookie)).Single();
            Assert.Equal(ponto.Descricao, (string)compra["PontoEntrega"]);
            Assert.True((long)compra["NumeroPedido"] > 0);
            // An order creates a document of the order type but leaves the balance at 5.
            var encomenda = Json(_site.Post("/Store/FinalizarEncomenda", cesto + "Normal", cookie: cookie));
            Assert.Equal(DocOperations.TipoDocumentoEncomenda, App.DB2.FindByKey<DODocumento>((long)encomenda["Value"]).TipoDocumentoTipo);
            Assert.Equal(5m, aluno.GetSaldoNormal());
            Assert.Contains("/Store/Postos", _site.Get("/Store/Index", cookie: cookie).Body);
            Assert.Contains("sg-grid-store-history", _site.Get("/Store/Historico", cookie: cookie).Body);
        }

        /// <summary>
        /// Lays out a meal schedule, a booking, a holiday and a break around one Monday, then
        /// checks the calendar's event classes and the files the page links.
        /// </summary>
        [Fact]
        public void TheMealsCalendarShowsTheDaysBookingsHolidaysAndBreaksAndASchedulesMenu()
        {
            DOUtilizador aluno;
            var cookie = Aluno("6464", out aluno);
            var perfil = Numbers.Next(100000, int.MaxValue);
            App.DB2.Execute("update tblUtilizador set refFeriasPerfil = @Perfil where UtilizadorID = @ID", new { Perfil = perfil, aluno.ID });
            // For example, on a Wednesday (3) this adds 21 + 1 - 3 = 19 days; on a Sunday (0) it
            // adds 22.
            var dia = DateTime.Today.AddDays(21 + (int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek); // a Monday three weeks on
            var periodo = new DOProdPeriodo { Nome = "Jantar " + aluno.ID, HoraInicio = new TimeSpan(19, 0, 0), HoraFim = new TimeSpan(21, 0, 0) };
            var produto = new DOProduto { Descricao = "Jantar completo", Tipo = 2 };
            var refeitorio = new DORefeitorio { Nome = "Cantina" };
            Assert.True(App.DB2.Insert(periodo).Ok && App.DB2.Insert(produto).Ok && App.DB2.Insert(refeitorio).Ok);
            var agenda = new DORefeicaoAgenda { refPeriodo = periodo.ID, refProduto = produto.ID, refRefeitorio = refeitorio.ID, Inicio = dia, Fim = dia.AddDays(1), Preco = 2m };
            Assert.True(App.DB2.Insert(agenda).Ok);
            Assert.True(App.DB2.Insert(new DORefeicao { refUtilizador = aluno.ID, refProduto = produto.ID, refPeriodo = periodo.ID, refRefeitorio = refeitorio.ID, DataRefeicao = dia.AddDays(1), RefeicoesMarcadas = 1 }).Ok);
            var feriado = new DOFeriado { Nome = "Feriado " + aluno.ID, Data = dia.AddDays(3) };
            var ferias = new DOFerias { Nome = "Férias " + aluno.ID, Inicio = dia.AddDays(5), Fim = dia.AddDays(6), refFeriasPerfil = perfil };
            Assert.True(App.DB2.Insert(feriado).Ok && App.DB2.Insert(ferias).Ok);

            // Milliseconds since the Unix epoch for a local time, converted to UTC, as the from
            // and to parameters take them.
            Func<DateTime, double> ms = d => (d.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            // Expected event start: milliseconds from the epoch counting the local clock time as
            // UTC, plus the local offset, plus 5 × 3,600,000. At zero offset, dia at midnight maps
            // to its epoch milliseconds plus 18,000,000.
            Func<DateTime, long> inicio = d => (long)(d - new DateTime(1970, 1, 1)).TotalMilliseconds + (long)TimeZoneInfo.Local.GetUtcOffset(d).TotalMilliseconds + 5 * 3600000L;
            // The window runs from noon on dia to noon on dia + 1.
            var eventos = (JArray)Json(_site.Get("/Meals/GetRefeicoes?from=" + ms(dia.AddHours(12)) + "&to=" + ms(dia.AddHours(36)), cookie: cookie))["result"];
            var meus = eventos.Where(e => (string)e["id"] == "event-" + periodo.ID).ToDictionary(e => (long)e["start"], e => (string)e["class"]);
            // Seven entries for the period are expected; the test reads three of them.
            Assert.Equal(7, meus.Count);
            Assert.Equal("sg-meals sg-meals-available", meus[inicio(dia)]);
            Assert.Equal("sg-meals sg-meals-booked", meus[inicio(dia.AddDays(1))]);
            // dia + 2 lies outside the schedule, so it is marked not available.
            Assert.Equal("sg-meals sg-meals-not-available", meus[inicio(dia.AddDays(2))]);
            Assert.Equal("sg-holidays", (string)eventos.Single(e => (string)e["title"] == feriado.Nome)["class"]);
            // The break's end falls on its last day, dia + 6.
            Assert.Equal(inicio(dia.AddDays(6)), (long)eventos.Single(e => (string)e["title"] == ferias.Nome)["end"]);
            Assert.Equal("Jantar completo", (string)Json(_site.Get("/Meals/GetMenuByRefeicaoAgenda?refeicaoAgenda=" + agenda.ID, cookie: cookie))["Produto"]);
            var pagina = _site.Get("/Meals/Index", cookie: cookie);
            Assert.Equal(200, pagina.Status);
            // the month's files (npm's bootstrap-calendar, its underscore, bootstrap's tooltips, the pt-PT strings) and the page's strings are linked and served
            var ficheiros = Regex.Matches(pagina.Body, "(?:src|href)=\"(/(?:Scripts|Content)/bootstrap[^\"]*|/ResourcesCasa/[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // Six linked files are expected. Each must be served with status 200, and the single
            // ResourcesCasa one must contain InterrupcaoEscolar.
            Assert.Equal(6, ficheiros.Count);
            Assert.All(ficheiros, f => Assert.Equal(200, _site.Get(f).Status));
            Assert.Contains("InterrupcaoEscolar", _site.Get(ficheiros.Single(f => f.StartsWith("/ResourcesCasa/"))).Body);
            Assert.Contains("JITRouter.navigate", _site.Get("/Scripts/quabelor.js").Body);
        }

        /// <summary>
        /// Checks that each configured platform picks its own top-up page or methods link. Also
        /// checks that tipo 100 carries no fee, and that the limits decide whether an amount is
        /// accepted.
        /// </summary>
        [Fact]
        public void TheTopUpPageIsTheConfiguredPlatformsAndTheFeeOfACreditAuthorisationIsNone()
        {
            DOUtilizador aluno;
            var cookie = Aluno("1717", out aluno);
            // Fetches the top-up page for one platform name as an ajax request.
            Func<string, string> pagina = tipo => _site.Get("/Charging/Index?tipo=" + tipo, ajax: true, cookie: cookie).Body;
            Assert.Contains("sg-subscribe-form", pagina("MeoWallet"));
            Assert.Contains("/SPG/MetodosCarregamento", pagina("SIBSPaymentGateway"));
            Assert.Contains("/Charging/MetodosCarregamento", pagina("PTPaymentGateway"));
            Assert.Contains("/SIBS/MetodosCarregamento", pagina("DPGMBWayGateway"));
            Assert.Contains("sg-charging-mbway", _site.Get("/Charging/MetodosCarregamento", ajax: true, cookie: cookie).Body);

            // The fee for tipo=100 is 0 whatever the amount.
            var gratis = Json(_site.Post("/Charging/CalculateTax", "montante=20&tipo=100", cookie: cookie))["Value"];
            Assert.Equal(0m, (decimal)gratis["Taxa"]);
            using (new MagicTests.Parametros("MontanteMinimo", "MontanteMaximo"))
            {
                // With a minimum of 5 and a maximum of 200, an amount of 20 on tipo 1 carries a
                // fee of 0.3.
                DOConfigParam.SaveParam("MontanteMinimo", "5");
                DOConfigParam.SaveParam("MontanteMaximo", "200");
                Assert.Equal(0.3m, (decimal)Json(_site.Post("/Charging/CalculateTax", "montante=20&tipo=1", cookie: cookie))["Value"]["Taxa"]);
                // An amount of 1 is below the minimum; the refusal comes as Ok false nested inside
                // Value.
                Assert.False((bool)Json(_site.Post("/Charging/CalculateTax", "montante=1&tipo=1", cookie: cookie))["Value"]["Ok"]);
            }
        }
    }
}
