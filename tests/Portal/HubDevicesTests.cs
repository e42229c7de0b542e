/*
 * Tests the hub's device traffic. A service client joins hardware groups named by a display
 * number, a posto name or a drawer number, and pages or the server send orders to those groups.
 * Each test waits for what the service receives and, in most cases, checks that the sending page
 * did not get it too. Settings are changed through GestorTests.Parametro inside try/finally so
 * each is reset to null even when an assertion fails. VendingProbeController lets tests create an
 * app request for a vending session in the shared AppStaticData store and poll it over HTTP.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Impressao.Grafic;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>A user's request, from the app, to start a session at a vending machine (what the mobile app's API keeps and
    /// waits on until the machine confirms it).</summary>
    public class VendingProbeController : Controller
    {
        /// <summary>
        /// Stores a new request under a fresh Guid and returns the Guid as text. The test passes
        /// that text to the service's VendingSessionStrarted and polls Iniciada before and after.
        /// </summary>
        public ActionResult Pedir(long utilizadorID, long vendingID)
        {
            var id = Guid.NewGuid();
            AppStaticData.IniciarSessaoPelaApp.Add(id, new IniciarSessaoPelaApp { UtilizadorID = utilizadorID, VendingID = vendingID });
            return Content(id.ToString());
        }

        /// <summary>
        /// CheckStarted's Ok comes back as "True" or "False". The test expects False before the
        /// machine confirms and True after.
        /// </summary>
        public ActionResult Iniciada(Guid id) { return Content(AppStaticData.IniciarSessaoPelaApp.CheckStarted(id).Ok.ToString()); }
    }

    /// <summary>The hub's other devices: the customer display, the CAN boards, the ticket printer and cash drawer, the
    /// vending machines.</summary>
    public partial class HubTests
    {
        [Fact]
        public void ThePagesLinesAndTheStandbyScreenReachTheCustomerDisplay()
        {
            // A random display number is used as the group name, so the pushes reach only this
            // test's service.
            var display = new Random().Next(100000, int.MaxValue);
            using (var service = Service(Nome("posto")))
            using (var page = Browser())
            {
                // The service joins with the number as text, and the page then sends with the
                // number as an int.
                service.Call("JoinGroupHardwareService", display.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                page.Call("NewLinha1ToDisplay", display, "Sopa", "1,20", 2, "EUR");
                page.Call("NewLinha2ToDisplay", display, "Total", "3,40", 1, "EUR");
                // Arguments come back as JValues, and the int 2 arrives as a long, so the expected
                // array holds 2L.
                Assert.Equal(new object[] { "Sopa", "1,20", 2L, "EUR" }, service.WaitFor("NewLinha1ToDisplay").Select(a => ((JValue)a).Value));
                Assert.Equal("Total", (string)service.WaitFor("NewLinha2ToDisplay")[0]);
                try
                {
                    // With the default message cleared, standby sends the literal example text and
                    // DOLicenca.getNome(), then a time. That time must lie within the minute
                    // before the database clock's now.
                    GestorTests.Parametro("MensagemDisplaysDefault", null);
                    page.Call("DisplayGoToStandbyMode", display);
                    var standby = service.WaitFor("DisplayGoToStandbyMode");
                    Assert.Equal(new[] { "Exemplo Display - Exemplo+", DOLicenca.getNome() }, standby.Take(2).Select(a => (string)a));
                    Assert.InRange((DateTime)standby[2], App.DB2.Now.AddMinutes(-1), App.DB2.Now);
                    GestorTests.Parametro("MensagemDisplaysDefault", "Bom apetite");
                    page.Call("DisplayGoToStandbyMode", display);
                    Assert.NotNull(service.WaitFor("DisplayGoToStandbyMode", a => (string)a[0] == "Bom apetite"));
                }
                finally { GestorTests.Parametro("MensagemDisplaysDefault", null); }
                // The sending page is not in the display's group and gets no line.
                Assert.Empty(page.Received("NewLinha1ToDisplay"));
            }
        }

        [Fact]
        public void TheServiceGetsItsCanNetworkAndTheBoardsVersionsAndResetsGoToAll()
        {
            var posto = Posto();
            // This network's configuration is expected back as baudrate 19200. The other posto's
            // network has no SerialConfig and comes back as 9600, and a fresh posto with no
            // network gets a null PortName.
            var rede = new DORedeCan { refPosto = posto.ID, SerialPorta = "COM7", SerialConfig = SerialConfigs.CPS44 };
            Assert.True(App.DB2.Insert(rede).Ok);
            var placa = new DORedeCanCard { refRedeCan = rede.ID, CardID = 5, Modelo = 3 };
            Assert.True(App.DB2.Insert(placa).Ok);
            // Values read back under the config's keys by position: Sentido as ForcedSentido,
            // Modelo as CanCardTipo, LerNCartao as Tlc, refAcessoPonto as PontoAcessoID,
            // refRefeitorio as RefeitorioID.
            Assert.True(App.DB2.Insert(new DOAcessoTerminal { refRedeCanCard = placa.ID, Sentido = AcessoTipos.Entrada, Modo = CanCardModes.Refeitorio, LerNCartao = true, refAcessoPonto = 8, refRefeitorio = 9 }).Ok);
            var outro = Posto();
            Assert.True(App.DB2.Insert(new DORedeCan { refPosto = outro.ID, SerialPorta = "COM8" }).Ok);
            using (var service = Service(posto.Nome))
            using (var page = Browser())
            {
                var config = service.Call<JObject>("RetrieveCanConfig", posto.Nome);
                Assert.Equal("COM7", (string)config["PortName"]);
                Assert.Equal(19200, (int)config["SerialPortBaudrate"]);
                var card = (JObject)((JArray)config["CanCards"]).Single();
                // JSON integers come back as long, so ids, card numbers and enum values are
                // compared as long.
                Assert.Equal(new object[] { placa.ID, 5L, (long)AcessoTipos.Entrada, 3L, (long)CanCardModes.Refeitorio, true, 8L, 9L },
                             new[] { "ID", "CardID", "ForcedSentido", "CanCardTipo", "Mode", "Tlc", "PontoAcessoID", "RefeitorioID" }.Select(k => ((JValue)card[k]).Value));
                Assert.Equal(9600, (int)service.Call<JObject>("RetrieveCanConfig", outro.Nome)["SerialPortBaudrate"]);
                Assert.Null((string)service.Call<JObject>("RetrieveCanConfig", Posto().Nome)["PortName"]);

                // The service's version and reset reports both return false and are pushed to
                // pages as OnVersaoCanCardDetected and OnResetCanCardDetected.
                Assert.False(service.Call<bool>("NewVersaoDetected_CAN", 5, "v1.2"));
                Assert.False(service.Call<bool>("NewResetDetected_CAN", 5, "v1.2"));
                Assert.Equal("v1.2", (string)page.WaitFor("OnVersaoCanCardDetected")[1]);
                Assert.Equal(5, (int)page.WaitFor("OnResetCanCardDetected")[0]);
                // Reset requests return true and version requests return false. All four orders
                // still reach the service, the single-card ones with the id in CardID.
                Assert.True(page.Call<bool>("SendResetRequest_CAN", 5));
                Assert.True(page.Call<bool>("SendAllResetRequest_CAN"));
                Assert.False(page.Call<bool>("SendVersaoRequest_CAN", 6));
                Assert.False(page.Call<bool>("SendAllVersaoRequest_CAN"));
                Assert.Equal(5, (int)service.WaitFor("ResetCanCardByID")[0]["CardID"]);
                Assert.Equal(6, (int)service.WaitFor("GetVersaoCanCardByID")[0]["CardID"]);
                Assert.NotNull(service.WaitFor("ResetAllCanCard"));
                Assert.NotNull(service.WaitFor("GetVersaoAllCanCard"));
                // The page that sent the reset-to-all order also receives ResetAllCanCard exactly
                // once.
                Assert.Single(page.Received("ResetAllCanCard"));
            }
        }

        [Fact]
        public void PrintOrdersAndTheCashDrawerReachThePostosService()
        {
            var posto = Posto();
            var gaveta = new Random().Next(100000, int.MaxValue);
            using (var service = Service(posto.Nome))
            using (var page = Browser(posto.Nome))
            {
                // The service joins both the posto's group and the drawer number's group, and the
                // page joins the posto's group too.
                service.Call("JoinGroupHardwareService", posto.Nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                service.Call("JoinGroupHardwareService", gaveta.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                page.Call("JoinGroupHardwareService", posto.Nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                page.Call("PrintTextTicketServer", "Talões", 2, "Olá");
                // Ticket arguments are the printer name, the copies (arriving as long) and the
                // text.
                Assert.Equal(new object[] { "Talões", 2L, "Olá" }, service.WaitFor("PrintTextTicket").Select(a => ((JValue)a).Value));
                page.Call("PrintGraficTicketServer", "Talões", 1, new[] { new ItemDraw { Texto = "Negrito", Negrito = true } });
                // The ItemDraw list is the third argument, and its Negrito flag must survive the
                // trip.
                Assert.True((bool)service.WaitFor("PrintGraficTicket")[2][0]["Negrito"]);
                page.Call("PrintCards", "Cartao", new[] { 3, 4 });
                Assert.Equal(new[] { 3, 4 }, service.WaitFor("PrintCards")[2].Select(i => (int)i));
                // The page, though in the posto's group, does not get its own print order, while
                // an order sent by the service reaches the service and the page.
                Assert.Empty(page.Received("PrintTextTicket"));
                service.Call("PrintTextTicketServer", "Talões", 1, "do serviço"); // a service's order reaches itself too
                Assert.NotNull(service.WaitFor("PrintTextTicket", a => (string)a[2] == "do serviço"));
                Assert.NotNull(page.WaitFor("PrintTextTicket", a => (string)a[2] == "do serviço"));
                try
                {
                    GestorTests.Parametro("PrinterDefaultName", "Talões");
                    // AbrirGaveta sends the default printer's name to the drawer's group.
                    page.Call("AbrirGaveta", gaveta);
                    Assert.Equal("Talões", (string)service.WaitFor("AbrirGavetaClient")[0]);
                }
                finally { GestorTests.Parametro("PrinterDefaultName", null); }
            }
        }

        [Fact]
        public void DocumentsVouchersAndTillTicketsArePrintedOnTheDefaultPrinterOfThePostosService()
        {
            var posto = Posto();
            // The type asks for 3 copies and the series for 2. The series' value is used first,
            // and once Copias is set to -1 the type's 3 are used.
            var tipo = new DOTipoDocumento { Descricao = "Fatura", Tipo = 1, NumeroCopiasDefeito = 3 };
            Assert.True(App.DB2.Insert(tipo).Ok);
            var serie = new DOTipoDocumentoSerie { refTipoDocumento = tipo.ID, Serie = "F", Activa = true, Copias = 2 };
            Assert.True(App.DB2.Insert(serie).Ok);
            var documento = new DODocumento { Data = DateTime.Now, Numero = new Random().Next(1000, int.MaxValue), Total = 4.5m, refTipoDocumentoSerie = serie.ID };
            Assert.True(App.DB2.Insert(documento).Ok);
            var linha = new DODocumentoLinha { refDocumento = documento.ID, Descricao = "Senha de almoço", Quant = 1, Preco = 4.5m };
            Assert.True(App.DB2.Insert(linha).Ok);
            // The history row senha ties this booking to the document's line. PrintSenhaRefeicao
            // with true sets the booking's refRefeicaoHistorico to it.
            var refeicao = new DORefeicao { DataRefeicao = DateTime.Today, RefeicoesMarcadas = 1 };
            Assert.True(App.DB2.Insert(refeicao).Ok);
            var senha = new DORefeicaoHistorico { refRefeicao = refeicao.ID, refDocumentoLinha = linha.ID, Data = DateTime.Now, Quantidade = 1 };
            Assert.True(App.DB2.Insert(senha).Ok);
            var caixa = new DOPlano { Nome = Nome("Caixa") };
            Assert.True(App.DB2.Insert(caixa).Ok);
            var fecho = new DOFechoCaixa { refPlano = caixa.ID, DataAbertura = DateTime.Now.AddHours(-1), ValorAbertura = 20 };
            Assert.True(App.DB2.Insert(fecho).Ok);
            var z = new DOListagemZ { DataInicio = DateTime.Now.AddHours(-1), DataFim = DateTime.Now };
            Assert.True(App.DB2.Insert(z).Ok);
            // Tickets are searched for this text: the series "F", a slash, then the document's
            // number.
            var numero = "F/" + documento.Numero;
            using (var service = Service(posto.Nome))
            using (var page = Browser(posto.Nome, SignedIn()))
            {
                service.Call("JoinGroupHardwareService", posto.Nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                // Counters over everything the service has received so far. They match the text
                // argument, or the Texto of any line of a graphic ticket.
                Func<string, int> impressos = texto => service.Received("PrintTextTicket", a => ((string)a[2]).Contains(texto)).Count;
                Func<string, int> impressosGraficos = texto => service.Received("PrintGraficTicket", a => a[2].Any(l => ((string)l["Texto"]).Contains(texto))).Count;

                page.Call("Print", documento.ID); // (the series' copies; the document's bill holds its number too) no printer: nothing printed, still marked printed
                page.Call("PrintSenha", documento.ID);
                page.Call("PrintFechoCaixa", fecho.ID);
                Assert.True(App.DB2.FindByKey<DODocumento>(documento.ID).Impresso);
                // An id with no document makes the hub call throw.
                Assert.ThrowsAny<Exception>(() => page.Call("Print", -1L));
                try
                {
                    // From here the default printer is set, so orders print. PlanoCaixa names the
                    // plan of the open fecho, whose opening value of 20 is the balance text
                    // expected below.
                    GestorTests.Parametro("PrinterDefaultName", "Talões");
                    GestorTests.Parametro("PlanoCaixa", caixa.ID.ToString());
                    page.Call("Print", documento.ID);
                    page.Call("PrintSenha", documento.ID);
                    page.Call("PrintSenhaRefeicao", documento.ID, false);
                    page.Call("PrintConsultaDeMesa", documento.ID);
                    page.Call("PrintFechoCaixa", fecho.ID);
                    page.Call("PrintSaldoCaixa");
                    page.Call("PrintListagemZ", z.ID);
                    // Waits for the last order's ticket before counting the ones sent earlier.
                    Assert.NotNull(service.WaitFor("PrintTextTicket", a => ((string)a[2]).Contains("Listagem Z")));
                    // Worked count: the series' 2 copies print the number twice, the second marked
                    // "(2.ª via)", and the table bill prints it once more, giving 3 and 1.
                    // PrintSenhaRefeicao with false printed no meal ticket, so its count is 0.
                    Assert.Equal(new[] { 3, 1, 0, 1, 1, 1 }, new[] { numero, "Senha\n", "Senha de refeição", "Consulta de mesa", "Fecho de caixa", "Saldo: 20,00 EUR" }.Select(impressos));
                    Assert.Equal(1, impressos(numero + " (2.ª via)"));
                    // Printing the meal ticket with false left the booking unlinked.
                    Assert.Null(App.DB2.FindByKey<DORefeicao>(refeicao.ID).refRefeicaoHistorico);

                    page.Call("PrintSenhaRefeicao", documento.ID, true);
                    Assert.NotNull(service.WaitFor("PrintTextTicket", a => ((string)a[2]).Contains("Senha de refeição")));
                    Assert.Equal(senha.ID, App.DB2.FindByKey<DORefeicao>(refeicao.ID).refRefeicaoHistorico);
                    // With SenhaImprime on, false also prints a meal ticket. That makes the second
                    // one counted at the end.
                    GestorTests.Parametro("SenhaImprime", "true");
                    page.Call("PrintSenhaRefeicao", documento.ID, false);

                    App.DB2.UpdateProperties<DOTipoDocumentoSerie>(new { Copias = -1 }, serie.ID); // the type's copies
                    // UtilizaDriverPOS sends the document and the fecho as PrintGraficTicket. With
                    // the type's 3 copies the number appears 3 times, 2 of them as second copies.
                    GestorTests.Parametro("UtilizaDriverPOS", "true");
                    page.Call("Print", documento.ID);
                    page.Call("PrintFechoCaixa", fecho.ID);
                    Assert.NotNull(service.WaitFor("PrintGraficTicket", a => a[2].Any(l => ((string)l["Texto"]).Contains("Fecho de caixa"))));
                    Assert.Equal(new[] { 3, 2 }, new[] { numero, numero + " (2.ª via)" }.Select(impressosGraficos));
                    // Both meal tickets stay text tickets under the POS driver.
                    Assert.Equal(2, impressos("Senha de refeição"));
                }
                finally
                {
                    foreach (var chave in new[] { "PrinterDefaultName", "PlanoCaixa", "SenhaImprime", "UtilizaDriverPOS" }) GestorTests.Parametro(chave, null);
                }
            }
        }

        [Fact]
        public void VendingMachinesStartSessionsByCardOrTheAppSellFromTheAccountAndLogTheirEvents()
        {
            var posto = Posto();
            var maquina = new DOVending { Nome = Nome("Vending"), Identificador = Nome("VND"), refPosto = posto.ID, Porta = "COM9", Ativa = true };
            Assert.True(App.DB2.Insert(maquina).Ok);
            var utilizador = new DOUtilizador { Nome = Nome("Cliente"), Pin = "2580" };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            var cartao = new DOCartao { refUtilizador = utilizador.ID, CardNumber = Numeros.Next(100000000, int.MaxValue), Estado = SIGE.Business.Enums.CartaoEstados.Activo };
            Assert.True(App.DB2.Insert(cartao).Ok);
            var plano = new DOPlano { Nome = "Conta " + utilizador.Nome };
            Assert.True(App.DB2.Insert(plano).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorConta { refUtilizador = utilizador.ID, refPlano = plano.ID, Tipo = SIGE.Business.Enums.UtilizadorContaTipos.Normal }).Ok);
            // One movement of -2 on the user's account, which the card session reports as Saldo 2.
            // A buy of 0.80 moves it to -2 + 0.80 = -1.2, leaving 1.20, so Sumo at 1.50 is
            // refused.
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = plano.ID, Data = DateTime.Now.AddDays(-1), Valor = -2 }).Ok);
            using (var service = Service(posto.Nome))
            {
                var config = service.Call<JArray>("RetrieveVendingConfig", posto.Nome).Single();
                Assert.Equal(new object[] { maquina.ID, maquina.Nome, "COM9" }, new[] { "ID", "Nome", "Porta" }.Select(k => ((JValue)config[k]).Value));

                // An unknown machine id is echoed back with UserID and Saldo 0. A wrong PIN gives
                // UtilizadorID 0, and only the right PIN opens the session.
                var desconhecida = service.Call<JObject>("VendingCardDetected", -5, cartao.CardNumber.ToString(), "2580");
                Assert.Equal(new[] { -5m, 0, 0 }, new[] { "ID", "UtilizadorID", "Saldo" }.Select(k => (decimal)desconhecida[k]));
                Assert.Equal(0, (long)service.Call<JObject>("VendingCardDetected", maquina.ID, cartao.CardNumber.ToString(), "0000")["UtilizadorID"]);
                var sessao = service.Call<JObject>("VendingCardDetected", maquina.ID, cartao.CardNumber.ToString(), "2580");
                Assert.Equal(new[] { maquina.ID, utilizador.ID, 2m }, new[] { "ID", "UtilizadorID", "Saldo" }.Select(k => (decimal)sessao[k]));

                var pedido = _site.Get("/VendingProbe/Pedir?utilizadorID=" + utilizador.ID + "&vendingID=" + maquina.ID).Body;
                Assert.Equal("False", _site.Get("/VendingProbe/Iniciada?id=" + pedido).Body);
                // The service confirms the app's request by its Guid, which flips Iniciada from
                // False to True.
                service.Call("VendingSessionStrarted", maquina.ID, pedido);
                Assert.Equal("True", _site.Get("/VendingProbe/Iniciada?id=" + pedido).Body);

                Assert.True((bool)service.Call<JObject>("NewVendingProductSelect", maquina.ID, "Água", "0.80")["Ok"]);
                Assert.True((bool)service.Call<JObject>("VendingBuy", maquina.ID, utilizador.ID, "Água", "0.80")["Ok"]);
                Assert.Equal("Saldo insuficiente", (string)service.Call<JObject>("VendingBuy", maquina.ID, utilizador.ID, "Sumo", "1.50")["Message"]);
                // A buy at a machine id that does not exist fails. Like the refused Sumo, it
                // leaves the balance at -1.2.
                Assert.False((bool)service.Call<JObject>("VendingBuy", -5, utilizador.ID, "Água", "0.80")["Ok"]);
                Assert.Equal(-1.2m, DOPlanoCC.GetSaldoAData(plano.ID, null));

                // Every debug message is accepted. The event log below must hold exactly one alert
                // and two session events between the sale and the error, so other messages must
                // log nothing.
                foreach (var mensagem in new[] { "vndRabbit 1.0", "Recived: ##v2**", "Recived: ##v3**", "Recived: ##v1**" })
                    Assert.True((bool)service.Call<JObject>("VendingDebug", maquina.ID, mensagem)["Ok"]);
                Assert.True((bool)service.Call<JObject>("VendingError", maquina.ID, "sem troco")["Ok"]);
                // An error for an unknown machine fails and adds no event.
                Assert.False((bool)service.Call<JObject>("VendingError", -5, "sem troco")["Ok"]);
                // Events are read in ID order, so the expected list is also the order in which
                // they were logged.
                var eventos = App.DB2.Query<DOVendingEvento>().Where("refVending = @V").Parameters(new { V = maquina.ID }).OrderBy("ID").ToList().Select(e => e.Descricao);
                Assert.Equal(new[] { "Venda: Água 0.80 (" + utilizador.Nome + ")", "Alerta: Maquina de vending iniciada", "Venda cancelada", "Sessão terminada", "Erro: sem troco" }, eventos);
            }
        }
    }
}
