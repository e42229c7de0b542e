/*
 * Runs the hub's money-reader calls end to end. Each test builds a posto with one acceptor of
 * every type and connects two clients under the posto's name: a hardware-service client and a
 * signed-in page. The page then opens sessions, and the service reports money put in and readers
 * closed. PostoComLeitores stores the readers and joins the service to their groups, ComConta
 * makes a user with a normal account, and Recebeu polls a client's received calls. Parameters set
 * through GestorTests.Parametro are reset in finally blocks, so later tests start with no register
 * plan and no print settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.MoneyReaders;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The hub's money readers: a page (the kiosk's) opens and closes its posto's note and coin acceptors, whose service
    /// reports the money put in and, at the end, the top-up of the user's account.</summary>
    public partial class HubTests
    {
        /// <summary>
        /// Two note-acceptor types and two coin types, so a posto built from this list has two
        /// readers answering the note calls and one reader for each coin call; the expected counts
        /// 2, 1, 1 in the tests come from this list.
        /// </summary>
        static readonly HardwareTipos[] Leitores = { HardwareTipos.NoteiroJCM, HardwareTipos.NoteiroJCM2, HardwareTipos.MoedeiroNRI, HardwareTipos.MoedeiroEMP800 };

        /// <summary>A posto with a note or coin acceptor of each type; their service joined to their groups and its own.</summary>
        DOPostoHardware[] PostoComLeitores(out DOPosto posto, out HubClient service)
        {
            var p = posto = Posto();
            // Each reader's port is COM followed by its enum value, so the four rows get distinct
            // ports, and refPosto ties them all to the posto made just above.
            var leitores = Leitores.Select(t => new DOPostoHardware { refPosto = p.ID, Tipo = (int)t, Porta = "COM" + (int)t }).ToArray();
            // The joins below use the IDs that Insert fills in, so the readers must be inserted
            // before the service joins their groups.
            foreach (var leitor in leitores) Assert.True(App.DB2.Insert(leitor).Ok);
            service = Service(posto.Nome);
            // Joining each reader's ID group lets the service receive calls aimed at a single
            // reader, and joining the posto's name as well covers calls aimed at the whole
            // workstation.
            foreach (var leitor in leitores) service.Call("JoinGroupHardwareService", leitor.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
            service.Call("JoinGroupHardwareService", posto.Nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
            return leitores;
        }

        /// <summary>Waits until the client got <paramref name="count"/> calls of each method (with the arguments) and no more.</summary>
        static void Recebeu(HubClient client, Func<JArray, bool> match, params Tuple<string, int>[] counts)
        {
            // Polls up to 200 times at 50 ms, about 10 s, until every method has at least its
            // count; the 300 ms sleep after it lets extra late calls arrive and make the equality
            // fail, which is how "no more" is checked.
            for (int i = 0; i < 200 && counts.Any(c => client.Received(c.Item1, match).Count < c.Item2); i++) Thread.Sleep(50);
            Thread.Sleep(300);
            Assert.Equal(counts.Select(c => c.Item2), counts.Select(c => client.Received(c.Item1, match).Count));
        }

        /// <summary>
        /// Creates a user, a plan and a Normal account linking them; the top-up test needs this
        /// account, and its failing case uses a user made without one.
        /// </summary>
        static DOUtilizador ComConta()
        {
            var utilizador = new DOUtilizador { Nome = Nome("Cliente") };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            var plano = new DOPlano { Nome = "Conta " + utilizador.Nome };
            Assert.True(App.DB2.Insert(plano).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorConta { refUtilizador = utilizador.ID, refPlano = plano.ID, Tipo = UtilizadorContaTipos.Normal }).Ok);
            return utilizador;
        }

        [Fact]
        public void APageOpensAndClosesItsPostosMoneyReadersForAUsersSessionATestOrADirectSale()
        {
            DOPosto posto;
            HubClient service;
            PostoComLeitores(out posto, out service);
            using (service)
            using (var page = Browser(posto.Nome, SignedIn()))
            {
                // User ID 0 is refused with -1, so no session exists for it.
                Assert.Equal(-1, page.Call<long>("OpenMoneyReader", 0, "sem utilizador"));
                var utilizador = ComConta();
                // The returned value is the new money session's key, and that session stores the
                // user.
                var sessao = page.Call<long>("OpenMoneyReader", utilizador.ID, "carregamento");
                Assert.Equal(utilizador.ID, App.DB2.FindByKey<DOMoneySession>(sessao).refUtilizador);
                // Each open carries the session ID and the text passed in; two OpenNoteiroJCM
                // calls arrive because both note types answer that method.
                Recebeu(service, a => (long)a[0] == sessao && (string)a[1] == "carregamento",
                        Tuple.Create("OpenNoteiroJCM", 2), Tuple.Create("OpenMoedeiroNRI", 1), Tuple.Create("OpenMoedeiroEMP800", 1));

                // The test open carries session 0 and an empty string, so its filter differs from
                // the session's and the earlier opens are not counted again.
                page.Call("OpenMoneyReaderTest");
                Recebeu(service, a => (long)a[0] == 0 && (string)a[1] == "",
                        Tuple.Create("OpenNoteiroJCM", 2), Tuple.Create("OpenMoedeiroNRI", 1), Tuple.Create("OpenMoedeiroEMP800", 1));

                // A direct sale opens a session for the amount 2.5 with no user, so refUtilizador
                // is 0, and the readers get the session ID and the amount.
                var venda = page.Call<long>("OpenMoneyReaderVendaDireta", 2.5m);
                Assert.Equal(0, App.DB2.FindByKey<DOMoneySession>(venda).refUtilizador);
                Recebeu(service, a => (long)a[0] == venda && (decimal)a[1] == 2.5m,
                        Tuple.Create("OpenVendaDiretaNoteiroJCM", 2), Tuple.Create("OpenVendaDiretaMoedeiroNRI", 1), Tuple.Create("OpenVendaDiretaMoedeiroEMP800", 1));

                page.Call("CloseMoneyReader", utilizador.ID);
                // The close calls are counted without an argument filter, since they carry nothing
                // tied to the session.
                Recebeu(service, null, Tuple.Create("CloseNoteiroJCM", 2), Tuple.Create("CloseMoedeiroNRI", 1), Tuple.Create("CloseMoedeiroEMP800", 1));
            }
        }

        [Fact]
        public void MoneyPutInReachesThePageAndIsRecordedAsCoinOrNoteAndTheReadersMessagesAreLogged()
        {
            DOPosto posto;
            HubClient service;
            // Only the first reader is used, the NoteiroJCM one, as Leitores lists it first.
            var leitor = PostoComLeitores(out posto, out service).First();
            using (service)
            using (var page = Browser(posto.Nome, SignedIn()))
            {
                // The page joins the reader's group so that the money reports for this reader
                // reach it.
                page.Call("JoinGroupHardwareService", leitor.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                var sessao = page.Call<long>("OpenMoneyReader", ComConta().ID, "");
                // Arguments are reader, amount, type, running total and session; the third report
                // has session 0, so it reaches the page but adds no event to this session.
                service.Call("MoneyRecieved", leitor.ID, 2m, MoneyTypes.Coin, 2m, sessao);
                service.Call("MoneyRecieved", leitor.ID, 10m, (MoneyTypes)1, 12m, sessao);
                service.Call("MoneyRecieved", leitor.ID, 1m, MoneyTypes.Coin, 1m, 0);
                Recebeu(page, null, Tuple.Create("MoneyRecieved", 3));
                // The page gets the running total as its second argument, 2 and then 12, not the
                // single amounts.
                Assert.Equal(new[] { 2m, 12m }, page.Received("MoneyRecieved").Take(2).Select(a => (decimal)a[1]));
                // Events in ID order are in insertion order: first the coin of 2, then the note of
                // 10 (type value 1). Coins fill Moedas and notes fill Notas, and the other field
                // stays null.
                var eventos = App.DB2.Query<DOMoneySessionEvent>().Where("refMoneySession = @S").Parameters(new { S = sessao }).OrderBy("ID").ToList();
                Assert.Equal(new[] { CalleNor.Strings.Insercao_moeda, CalleNor.Strings.Insercao_nota }, eventos.Select(e => e.Descricao));
                Assert.Equal(new decimal?[] { 2m, null }, eventos.Select(e => e.Moedas));
                Assert.Equal(new decimal?[] { null, 10m }, eventos.Select(e => e.Notas));
                // Returns 12 here, the coin of 2 plus the note of 10.
                Assert.Equal(12m, DOMoneySession.GetValorVendaDireta(sessao));

                // A unique tag keeps these lines apart from those of other runs in the shared log
                // file.
                var tag = Nome("");
                service.Call("MoneyReaderInfo", leitor.ID, "info" + tag);
                service.Call("MoneyReaderError", leitor.ID, "erro" + tag);
                service.Call("MoneyReaderAlert", leitor.ID, "alerta" + tag);
                // The alert also reaches the page, and the test waits for it before reading the
                // log.
                Assert.Equal("alerta" + tag, (string)page.WaitFor("MoneyReaderAlert")[0]);
                var log = File.ReadAllLines(Path.Combine(_site.Root, "App_Data", "logs", "portal.log"));
                // Info is logged at INFO with the reader's ID, and both the error and the alert
                // are logged at ERROR.
                Assert.Contains(log, l => l.Contains(" INFO ") && l.Contains("HardwareID:" + leitor.ID + ", message:info" + tag));
                Assert.Contains(log, l => l.Contains(" ERROR ") && l.Contains("message:erro" + tag));
                Assert.Contains(log, l => l.Contains(" ERROR ") && l.Contains("message:alerta" + tag));
            }
        }

        [Fact]
        public void ClosedReadersTopUpTheUsersAccountInTheOpenedRegisterAndPrintOrAskToPrintTheDocument()
        {
            DOPosto posto;
            HubClient service;
            var leitor = PostoComLeitores(out posto, out service).First();
            // A document type of the top-up kind with one active series C; the ticket check below
            // expects the top-up document in this series.
            var tipo = new DOTipoDocumento { Descricao = "Carregamento", Tipo = SIGE.Business.Logica.Documentos.Bases.DocOperations.TipoDocumentoCarregamento };
            Assert.True(App.DB2.Insert(tipo).Ok);
            Assert.True(App.DB2.Insert(new DOTipoDocumentoSerie { refTipoDocumento = tipo.ID, Serie = "C", Activa = true }).Ok);
            // This plan becomes the register plan once PlanoCaixa is set to its ID.
            var caixa = new DOPlano { Nome = Nome("Caixa") };
            Assert.True(App.DB2.Insert(caixa).Ok);
            using (service)
            using (var page = Browser(posto.Nome, SignedIn()))
            {
                page.Call("JoinGroupHardwareService", leitor.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                // Opens a session for the user and reports one note of 10 into it, the state that
                // a close with 10 then loads.
                Func<DOUtilizador, long> sessaoCom10 = utilizador =>
                {
                    var sessao = page.Call<long>("OpenMoneyReader", utilizador.ID, "");
                    service.Call("MoneyRecieved", leitor.ID, 10m, (MoneyTypes)1, 10m, sessao);
                    return sessao;
                };
                try
                {
                    // With no register plan set, the close answers not Ok with a message ending in
                    // the not-configured text.
                    GestorTests.Parametro("PlanoCaixa", null);
                    service.Call("MoneyReaderClosed", leitor.ID, sessaoCom10(ComConta()), 10m);
                    var semPlano = page.WaitFor("moneyReaderPaymentFinished")[0];
                    Assert.False((bool)semPlano["Ok"]);
                    Assert.EndsWith(CalleNor.Strings.Plano_de_caixa_nao_configurado_para_este_posto, (string)semPlano["Message"]);

                    GestorTests.Parametro("PlanoCaixa", caixa.ID.ToString());
                    GestorTests.Parametro("PrinterDefaultName", "Talões");
                    // A session closed with 0 still finishes Ok with Value 0; afterwards the plan
                    // has an open register whose opening value is 0.
                    var vazia = page.Call<long>("OpenMoneyReader", ComConta().ID, "");
                    service.Call("MoneyReaderClosed", leitor.ID, vazia, 0m);
                    Assert.NotNull(page.WaitFor("moneyReaderPaymentFinished", a => (bool)a[0]["Ok"] && (decimal)a[0]["Value"] == 0));
                    var aberta = DOFechoCaixa.GetCaixaAberta(caixa);
                    Assert.Equal(0, aberta.ValorAbertura);

                    var utilizador = ComConta();
                    var carregada = sessaoCom10(utilizador);
                    service.Call("MoneyReaderClosed", leitor.ID, carregada, 10m);
                    Assert.NotNull(page.WaitFor("moneyReaderPaymentFinished", a => (bool)a[0]["Ok"] && (decimal)a[0]["Value"] == 10));
                    // The session keeps the ID of the top-up document it produced.
                    var documento = App.DB2.FindByKey<DODocumento>(App.DB2.FindByKey<DOMoneySession>(carregada).CarregamentoDocumentoID.Value);
                    // The document has the asserted type value, a total of 10, belongs to the open
                    // register and is marked printed.
                    Assert.Equal(new object[] { 9, 10m, aberta.ID, true }, new object[] { documento.TipoDocumentoTipo, documento.Total, documento.refFechoCaixa, documento.Impresso });
                    // The top-up writes a -10 event in the session, and the account plan's balance
                    // a minute ahead is -10.
                    Assert.Equal(-10m, App.DB2.Query<DOMoneySessionEvent>().Where("refMoneySession = @S and Valor < 0").Parameters(new { S = carregada }).FirstOrDefault().Valor);
                    Assert.Equal(-10m, DOPlanoCC.GetSaldoAData(utilizador.GetUtilizadorContaNormal().refPlano.Value, DateTime.Now.AddMinutes(1)));
                    service.Call("MoneyReaderClosed", leitor.ID, carregada, 10m); // closed again: nothing left to load
                    // Two Ok finishes with Value 0 are expected: the empty session's and this
                    // repeat. The balance stays -10, so the second close loads nothing.
                    Recebeu(page, a => (bool)a[0]["Ok"] && (decimal)a[0]["Value"] == 0, Tuple.Create("moneyReaderPaymentFinished", 2));
                    Assert.Equal(-10m, DOPlanoCC.GetSaldoAData(utilizador.GetUtilizadorContaNormal().refPlano.Value, DateTime.Now.AddMinutes(1)));
                    // Without a print question, the ticket text goes to the service with
                    // PrinterDefaultName as its first argument, and the page gets no print
                    // request.
                    var talao = service.WaitFor("PrintTextTicket", a => ((string)a[2]).Contains(documento.TipoDocumentoSerie.Serie + "/" + documento.Numero + "\n")); // (the first active top-up series)
                    Assert.Equal("Talões", (string)talao[0]);
                    Assert.Empty(page.Received("pedirImprimirDoc"));

                    // With PerguntaImpressao on, the page is asked to print instead and gets the
                    // document's ID.
                    GestorTests.Parametro("PerguntaImpressao", "true");
                    var perguntada = sessaoCom10(ComConta());
                    service.Call("MoneyReaderClosed", leitor.ID, perguntada, 10m);
                    Assert.Equal(App.DB2.FindByKey<DOMoneySession>(perguntada).CarregamentoDocumentoID, (long)page.WaitFor("pedirImprimirDoc")[0]);

                    // A user with no account: the close fails with that message, no document is
                    // linked, and the session holds only the note event (count 1), so no -10 event
                    // is written.
                    var semConta = new DOUtilizador { Nome = Nome("Sem conta") };
                    Assert.True(App.DB2.Insert(semConta).Ok);
                    var falhada = sessaoCom10(semConta);
                    service.Call("MoneyReaderClosed", leitor.ID, falhada, 10m);
                    Assert.NotNull(page.WaitFor("moneyReaderPaymentFinished", a => !(bool)a[0]["Ok"] && ((string)a[0]["Message"]).EndsWith("O utilizador não tem conta")));
                    Assert.Null(App.DB2.FindByKey<DOMoneySession>(falhada).CarregamentoDocumentoID);
                    Assert.Equal(1, App.DB2.Query<DOMoneySessionEvent>().Where("refMoneySession = @S").Parameters(new { S = falhada }).Count());
                }
                finally
                {
                    // Clears the three parameters even when an assertion fails, so later tests
                    // start with them unset.
                    foreach (var chave in new[] { "PlanoCaixa", "PrinterDefaultName", "PerguntaImpressao" }) GestorTests.Parametro(chave, null);
                }
            }
        }

        [Fact]
        public void ClosedReadersOfADirectSaleAnswerWithTheMoneyPutInOnceARegisterIsOpen()
        {
            DOPosto posto;
            HubClient service;
            var leitor = PostoComLeitores(out posto, out service).First();
            var caixa = new DOPlano { Nome = Nome("Caixa") };
            Assert.True(App.DB2.Insert(caixa).Ok);
            using (service)
            using (var page = Browser(posto.Nome, SignedIn()))
            {
                page.Call("JoinGroupHardwareService", leitor.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                // A direct sale of 3, into which the reader reports 5 put in.
                var venda = page.Call<long>("OpenMoneyReaderVendaDireta", 3m);
                service.Call("MoneyRecieved", leitor.ID, 5m, (MoneyTypes)1, 5m, venda);
                try
                {
                    GestorTests.Parametro("PlanoCaixa", null);
                    // Arguments are reader, session, money put in and sale amount. The answer
                    // holds the Ok object first, then the session, the sale amount and the money
                    // put in.
                    service.Call("MoneyReaderClosedVendaDireta", leitor.ID, venda, 5m, 3m);
                    // Without a register plan the answer is not Ok but still carries the session
                    // and both figures.
                    var semPlano = page.WaitFor("moneyReaderPaymentVendaDiretaFinished");
                    Assert.False((bool)semPlano[0]["Ok"]);
                    Assert.Equal(new[] { venda, 3m, 5m }, semPlano.Skip(1).Select(v => (decimal)v));

                    GestorTests.Parametro("PlanoCaixa", caixa.ID.ToString());
                    service.Call("MoneyReaderClosedVendaDireta", leitor.ID, venda, 5m, 3m);
                    // Once the plan is set the answer is Ok with 5 as the money put in, and the
                    // plan then has an open register.
                    Assert.NotNull(page.WaitFor("moneyReaderPaymentVendaDiretaFinished", a => (bool)a[0]["Ok"] && (decimal)a[3] == 5m));
                    Assert.True(DOFechoCaixa.CheckCaixaAberta(caixa));
                }
                finally { GestorTests.Parametro("PlanoCaixa", null); }
            }
        }
    }
}
