/*
 * Drives the hardware hub end to end against a running site. Each test first inserts rows through
 * App.DB2. It then connects hub clients that act as a device's service, a screen or a page, calls
 * hub methods, and checks both the messages pushed to those clients and the rows written. Portao
 * is the fixture every test starts from. Parametro and Desfaz set a global setting only for the
 * length of a using block, and Ecra joins a screen to the gate's groups. HubInvokerProbeController
 * lets a test trigger server-side pushes through plain HTTP requests, so connected clients can
 * observe them. Only settings are removed afterwards; every other inserted row stays in the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using IntegracoesDeDados.Logica.Inovar.Models;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.Suprema;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.QRCode;
using SIGE.Business.SignalR;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The server's pushes through HardwareHubInvoker, as the app's API and the gatehouse's actions make them.</summary>
    public class HubInvokerProbeController : System.Web.Mvc.Controller
    {
        /// <summary>
        /// Looks the card up by its key and passes it to the invoker with the page's id. The test
        /// then expects the page that joined with that id to receive the card number.
        /// </summary>
        public System.Web.Mvc.ActionResult LoginByApp(long cartao, string id)
        {
            HardwareHubInvoker.Instance.LoginByApp(App.DB2.FindByKey<DOCartao>(cartao), id);
            return Content("ok");
        }

        public System.Web.Mvc.ActionResult OpenDoor(long ponto)
        {
            // Answers with the Ok flag of the invoker's result as text, and always asks for an
            // entry direction at the given point.
            return Content(HardwareHubInvoker.Instance.OpenDoor(ponto, AcessoTipos.Entrada).Ok.ToString());
        }

        public System.Web.Mvc.ActionResult OpenTerminal(long device)
        {
            // Uses the overload that takes a terminal instead of a point, filled in with only the
            // device ID and the Ethernet type.
            HardwareHubInvoker.Instance.OpenDoor(new TerminalInfo { DeviceID = device, Tipo = AcessoTerminalTipos.Ethernet });
            return Content("ok");
        }
    }

    /// <summary>The hub's card reads, QR codes and access decisions, played by a device's service and the screens.</summary>
    public partial class HubTests
    {
        /// <summary>A gate: a place and its access point, with a rule that lets everyone through; a workstation whose screens
        /// show it; a device of the workstation at the point; a pupil of the active school year with a card.</summary>
        internal class Portao
        {
            /// <summary>
            /// These keep the rows the constructor inserts, so tests can build calls and queries
            /// from their IDs. Cartao belongs to Aluno.
            /// </summary>
            public DOAcessoLocal Local;
            public DOAcessoPonto Ponto;
            public DOPosto Posto;
            public DOPostoHardware Hw;
            public DOUtilizador Aluno;
            public DOCartao Cartao;

            /// <summary>
            /// Inserts rows in dependency order: the place, the point referring to it, an optional
            /// allow-all rule on the point, the workstation, the link that puts the point on the
            /// workstation's gatehouse screens, a terminal device of that workstation at the point,
            /// and finally the pupil with a card. inOut becomes the device's direction, and regra
            /// false leaves the point with no rule. Every insert is asserted, so a failed setup
            /// stops the test at once.
            /// </summary>
            public Portao(AcessoTipos inOut = AcessoTipos.Entrada, bool regra = true)
            {
                Local = new DOAcessoLocal { Nome = Nome("Local") };
                Assert.True(App.DB2.Insert(Local).Ok);
                Ponto = new DOAcessoPonto { Nome = Nome("Portão"), refAcessoLocal = Local.ID };
                Assert.True(App.DB2.Insert(Ponto).Ok);
                if (regra) Assert.True(App.DB2.Insert(new DOAcessoRegra { Nome = "Todos", refAcessoPonto = Ponto.ID, Permite = true }).Ok);
                Posto = Posto();
                // The link's refLocal takes the point's ID, not the place's. Screens that join
                // through JoinGroupsPontosAcesso on this workstation then get this point's
                // NewAcess pushes.
                Assert.True(App.DB2.Insert(new DOConfigPorteiroPostoLocal { refPosto = Posto.ID, refLocal = Ponto.ID }).Ok);
                Hw = new DOPostoHardware { refPosto = Posto.ID, refAcessoPonto = Ponto.ID, IsTerminal = true, InOut = inOut };
                Assert.True(App.DB2.Insert(Hw).Ok);
                Cartao = Utilizador(out Aluno);
            }

            /// <summary>A pupil enrolled in the active school year, with a card (number and serial).</summary>
            public static DOCartao Utilizador(out DOUtilizador utilizador, bool inscrito = true)
            {
                // The email built here is what the escort kiosk call later sends, together with
                // the PIN, to identify the escort.
                utilizador = new DOUtilizador { Nome = Nome("Aluno"), Tipo = UtilizadorGrupoTipos.Aluno, Email = Nome("e") + "@escola.example" };
                Assert.True(App.DB2.Insert(utilizador).Ok);
                // When inscrito is false, the school-year link is skipped. The refusal test reads
                // that card to get the "not enrolled" reason.
                if (inscrito) Assert.True(App.DB2.Insert(new DOUtilizadorAnoLectivo { refUtilizador = utilizador.ID, refAnoLectivo = AnoLectivo().ID }).Ok);
                // The card number is drawn from 100000000 up to int.MaxValue minus one, so it has
                // nine or ten digits. The serial is the first eight characters of a new GUID in
                // upper case. Neither value is checked against existing cards.
                var cartao = new DOCartao { refUtilizador = utilizador.ID, CardNumber = new Random().Next(100000000, int.MaxValue), Serial = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), Estado = CartaoEstados.Activo };
                Assert.True(App.DB2.Insert(cartao).Ok);
                return cartao;
            }

            public static DOAnoLectivo AnoLectivo()
            {
                // Reuses the active school year when one exists, so pupils from different tests
                // share it. Otherwise it inserts one for the current calendar year and marks it
                // active.
                var ano = DOAnoLectivo.GetAnoLectivoActivo();
                if (ano != null) return ano;
                ano = new DOAnoLectivo { Nome = "Ano letivo", Ano = DateTime.Today.Year, Activo = true };
                Assert.True(App.DB2.Insert(ano).Ok);
                return ano;
            }

            public List<DOUtilizadorAcesso> Acessos()
            {
                // Returns every access record at this gate's point, oldest key first. Because each
                // test makes its own point, counting these shows exactly what the test's calls
                // recorded.
                return App.DB2.Query<DOUtilizadorAcesso>().Where("refPontoAcesso = @Ponto").Parameters(new { Ponto = Ponto.ID }).OrderBy("UtilizadorAcessoID").ToList();
            }
        }

        /// <summary>A setting (corConfigParam, for every workstation) for the time of a test.</summary>
        internal static IDisposable Parametro(string chave, string valor)
        {
            // Removes any global row (refPosto null) for the key first, so the inserted value is
            // the only global one. Disposing the result deletes the key's global row, so after the
            // block the setting is absent rather than back to an earlier value.
            App.DB2.Delete<DOConfigParam>("Chave = @Chave and refPosto is null", new { Chave = chave });
            Assert.True(App.DB2.Insert(new DOConfigParam { Chave = chave, Valor = valor }).Ok);
            return new Desfaz(() => App.DB2.Delete<DOConfigParam>("Chave = @Chave and refPosto is null", new { Chave = chave }));
        }

        /// <summary>Whether the access the controller's call decided was granted, as expected (its answer in the message).</summary>
        static void Concedido(bool esperado, JObject resposta, [System.Runtime.CompilerServices.CallerLineNumber] int linha = 0)
        {
            // Puts the caller's line number and the whole answer into the failure message, so a
            // failing call can be told apart from the others in the same test.
            Assert.True(esperado == (bool)resposta["Granted"], "line " + linha + ": " + resposta);
        }

        /// <summary>
        /// Runs the given action when disposed, letting a using block undo a change. Calling
        /// Dispose again runs the action again.
        /// </summary>
        internal class Desfaz : IDisposable
        {
            readonly Action _acao;
            public Desfaz(Action acao) { _acao = acao; }
            public void Dispose() { _acao(); }
        }

        /// <summary>The pupil is in a room (a valid read there today) whose screens are the gate's workstation's.</summary>
        internal static DOSala NaSala(Portao portao)
        {
            // Links the new room to the gate's workstation and records a valid read of the pupil
            // there at the current time. Escort calls made afterwards carry this room's ID.
            var sala = new DOSala { Nome = Nome("Sala") };
            Assert.True(App.DB2.Insert(sala).Ok);
            Assert.True(App.DB2.Insert(new DOPostoSala { refPosto = portao.Posto.ID, refSala = sala.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoSala { refSala = sala.ID, refUtilizador = portao.Aluno.ID, Data = DateTime.Now, Valid = true }).Ok);
            return sala;
        }

        /// <summary>A screen of the gate's workstation, joined to its points' groups.</summary>
        HubClient Ecra(Portao portao, string auth = null)
        {
            // Opens a browser client under the workstation's name, optionally signed in with auth.
            // It asserts the join answered Ok before returning the client, so NewAcess pushes can
            // be awaited on it.
            var ecra = Browser(portao.Posto.Nome, auth);
            Assert.True((bool)ecra.Call<JObject>("JoinGroupsPontosAcesso")["Ok"]);
            return ecra;
        }

        [Fact]
        public void CardReadAtAGateIsDecidedRecordedAndSentToTheScreensTheServiceAndTheSignInPage()
        {
            var portao = new Portao();
            using (var ecra = Ecra(portao))
            using (var servico = Service(portao.Posto.Nome))
            using (var leitor = Service(portao.Posto.Nome))
            using (var login = Browser())
            {
                // The service joins the group named by the device ID as text, which lets the
                // NewCardDetected push below reach it.
                servico.Call("JoinGroupHardwareService", portao.Hw.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                // The sign-in page joins both the login group and the serial group of the same
                // device. The serial group receives the raw serial, and the login group receives
                // the card's sign-in details.
                login.Call("JoinGroupLogin", portao.Hw.ID.ToString());
                login.Call("JoinGroupCardSerial", portao.Hw.ID.ToString());
                Thread.Sleep(1000); // (these joins do not wait for the groups' change)

                // Reports the card by serial (the flag is true). This one read is expected to
                // reach four clients: the serial to the page, the decision to the screen, the
                // detection to the service, and a login to the page.
                leitor.Call("NewCard", portao.Hw.ID, portao.Cartao.Serial, true);
                Assert.Equal(portao.Cartao.Serial, (string)login.WaitFor("NewSerialReceived")[0]);
                var acesso = ecra.WaitFor("NewAcess")[0];
                Assert.True((bool)acesso["granted"]);
                Assert.Equal(portao.Aluno.Nome, (string)acesso["name"]);
                Assert.Equal("E", (string)acesso["direction"]);
                // There is exactly one access row at the point, and its ID equals the ID sent to
                // the screen, which ties the push to the record.
                var registo = portao.Acessos().Single();
                Assert.Equal(AccessValidation.OK, registo.TipoAcesso);
                Assert.Equal(portao.Aluno.ID, registo.refUtilizador);
                Assert.Equal((long)acesso["ID"], registo.ID);
                Assert.Equal(portao.Aluno.ID, (long)servico.WaitFor("NewCardDetected")[0]["Value"]["UserId"]);
                // The login push carries the card number as Name and a hash as Type. A
                // DOCartaoLogin row with that hash for this card must exist for the check below to
                // pass.
                var entrada = login.WaitFor("NewCardLogin")[0]["Value"];
                Assert.Equal(portao.Cartao.CardNumber.ToString(), (string)entrada["Name"]);
                Assert.True(App.DB2.Query<DOCartaoLogin>().Where("Hash = @Hash and refCartao = @Cartao").Parameters(new { Hash = (string)entrada["Type"], Cartao = portao.Cartao.ID }).Any());

                // Reads by card number and by user ID each record one more access, so 1 + 2 = 3
                // rows for the pupil.
                leitor.Call("NewCardByCardNumber", portao.Hw.ID, portao.Cartao.CardNumber);
                leitor.Call("NewUser", portao.Hw.ID, portao.Aluno.ID);
                Assert.Equal(3, portao.Acessos().Count(a => a.refUtilizador == portao.Aluno.ID));
                Assert.NotNull(ecra.WaitFor("NewAcess", a => ecra.Received("NewAcess").Count == 3)); // (the screen's messages may still be on their way)
            }
        }

        [Fact]
        public void CardsThatCannotPassAreRefusedWithTheirReasonAndARepeatedReadIsIgnored()
        {
            var portao = new Portao();
            DOUtilizador semInscricao, inativo, expirado;
            // Creates four cards that each break one rule: the owner is not enrolled, the owner is
            // inactive, the card's validity ended yesterday, or the card has no owner.
            var naoInscrito = Portao.Utilizador(out semInscricao, false);
            var deInativo = Portao.Utilizador(out inativo);
            App.DB2.UpdateProperties<DOUtilizador>(new { Estado = (int)UtilizadorEstados.Inativo }, inativo.ID);
            var caducado = Portao.Utilizador(out expirado);
            App.DB2.UpdateProperties<DOCartao>(new { ValidadeActiva = true, DataValidade = DateTime.Today.AddDays(-1) }, caducado.ID);
            var semDono = new DOCartao { CardNumber = new Random().Next(100000000, int.MaxValue), Estado = CartaoEstados.Activo };
            Assert.True(App.DB2.Insert(semDono).Ok);
            using (var ecra = Ecra(portao))
            using (var leitor = Service(portao.Posto.Nome))
            {
                Thread.Sleep(1000);
                // Reads are sent in a fixed order, starting with number 1, which is below the
                // range Utilizador draws from. The expected reasons below follow the same order.
                foreach (var numero in new[] { 1L, semDono.CardNumber.Value, naoInscrito.CardNumber.Value, caducado.CardNumber.Value, deInativo.CardNumber.Value })
                    leitor.Call("NewCard", portao.Hw.ID, numero.ToString(), false);
                // Waits until all five pushes have arrived before reading them in order.
                Assert.NotNull(ecra.WaitFor("NewAcess", a => ecra.Received("NewAcess").Count == 5));
                Assert.Equal(new[] { "Cartão não registado", "Cartão sem utilizador atribuído", "O aluno não está matriculado no ano letivo atual", "Cartão com a validade expirada", "Utilizador inativo" },
                             ecra.Received("NewAcess").Select(a => (string)a[0]["reason"]));
                Assert.All(ecra.Received("NewAcess"), a => Assert.False((bool)a[0]["granted"]));
                // Each refusal is still recorded at the point, with the VisitorOrMember validation
                // type.
                Assert.Equal(5, portao.Acessos().Count(a => a.TipoAcesso == AccessValidation.VisitorOrMember));

                // With a double-passage time of 60, two reads of the same card in a row record
                // only one access. The setting is removed before the count is checked.
                using (Parametro("TempoDuplaPassagem", "60"))
                {
                    leitor.Call("NewCard", portao.Hw.ID, portao.Cartao.CardNumber.ToString(), false);
                    leitor.Call("NewCard", portao.Hw.ID, portao.Cartao.CardNumber.ToString(), false);
                }
                Assert.Single(portao.Acessos(), a => a.refUtilizador == portao.Aluno.ID);
            }
        }

        [Fact]
        public void AGrantedEntryPrintsItsTicketAtTheWorkstationsService()
        {
            var portao = new Portao();
            // Turns printing on and sets the default printer name globally. The ticket is expected
            // to name that printer.
            using (Parametro("ImprimeAcesso", "true"))
            using (Parametro("PrinterDefaultName", "Talões"))
            using (var leitor = Service(portao.Posto.Nome))
            {
                // This service joins the group named by the workstation, not by the device ID as
                // elsewhere, and the ticket still reaches it.
                leitor.Call("JoinGroupHardwareService", portao.Posto.Nome, NotificacaoCartaoTipos.DemorouPoucoTempo);
                Thread.Sleep(1000);
                leitor.Call("NewCard", portao.Hw.ID, portao.Cartao.Serial, true);
                // In PrintTextTicket, argument 0 is the printer name from the setting and argument
                // 2 is text containing the pupil's name.
                var talao = leitor.WaitFor("PrintTextTicket");
                Assert.Equal("Talões", (string)talao[0]);
                Assert.Contains(portao.Aluno.Nome, (string)talao[2]);
            }
        }

        [Fact]
        public void AtAnEscortPointTheEscortCallsThePupilsOrIsShownAndThePupilIsShownWithNoAccessRecorded()
        {
            // The device's direction is the value -2 cast to AcessoTipos. At this device, the
            // reads below produce escort and escorted-pupil pushes and record no access.
            var portao = new Portao((AcessoTipos)(-2));
            DOUtilizador acompanhante;
            var cartaoAcompanhante = Portao.Utilizador(out acompanhante);
            // Links the escort to the pupil. NaSala then puts the pupil in a room of this
            // workstation, which the automatic call needs.
            Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = acompanhante.ID, refUtilizadorAcompanhado = portao.Aluno.ID }).Ok);
            NaSala(portao);
            using (var ecra = Ecra(portao))
            using (var leitor = Service(portao.Posto.Nome))
            {
                Thread.Sleep(1000);
                leitor.Call("NewCard", portao.Hw.ID, cartaoAcompanhante.Serial, true);
                Assert.Equal(acompanhante.ID, (long)ecra.WaitFor("NewAcessAcompanhante")[0]);
                leitor.Call("NewCard", portao.Hw.ID, portao.Cartao.Serial, true);
                Assert.Equal(portao.Aluno.ID, (long)ecra.WaitFor("NewAcessAcompanhado")[0]);
                // With automatic calling on, the escort's next read calls every linked pupil.
                // There is one here, so the toast counts 1 and an active call exists for the
                // pupil.
                using (Parametro("ChamaTodosAcompanhadosAutomaticamente", "true"))
                    leitor.Call("NewCard", portao.Hw.ID, cartaoAcompanhante.Serial, true);
                Assert.Equal("1 aluno(s) chamado(s)", (string)ecra.WaitFor("ShowToast")[0]);
                Assert.True(DOChamadaAcompanhantes.ChamadaAtiva(portao.Aluno.ID));
                Assert.Empty(portao.Acessos());
            }
        }

        [Fact]
        public void AUsersQRCodeIsReadAsTheirCardAndAGuardiansQRCodeIsAskedOfInovarOrLetsTheGuardianOut()
        {
            var portao = new Portao();
            DOUtilizador encarregado;
            Portao.Utilizador(out encarregado);
            using (Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
            using (var ecra = Ecra(portao))
            using (var servico = Service(portao.Posto.Nome))
            using (var leitor = Service(portao.Posto.Nome))
            {
                servico.Call("JoinGroupHardwareService", portao.Hw.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                Thread.Sleep(1000);
                // The pupil's generated QR code is decided like a card read and gives one granted
                // access.
                leitor.Call("NewCardQRCode", portao.Hw.ID, QRCodeAccess.Generate(portao.Aluno));
                Assert.True((bool)ecra.WaitFor("NewAcess")[0]["granted"]);
                Assert.Single(portao.Acessos());

                // Builds a JSON code with Tipo 1 and a random Valor. Read at a gate, this code is
                // answered to the service with Ok false in NewAtendimentoEE.
                var qr = "{\"Tipo\":1,\"Valor\":\"" + Nome("chave") + "\"}";
                leitor.Call("NewCardQRCode", portao.Hw.ID, qr);
                Assert.False((bool)servico.WaitFor("NewAtendimentoEE")[0]["Ok"]);

                // Records an earlier entry for the other user, with this exact code in its info
                // row. Reading the code again then lets that user out: an S push, a SOUT record,
                // and the code copied onto the new record's info.
                var entrada = new DOUtilizadorAcesso { refUtilizador = encarregado.ID, Data = DateTime.Now, InOut = AcessoTipos.Entrada, TipoAcesso = AccessValidation.OK, refPontoAcesso = portao.Ponto.ID, refLocal = portao.Local.ID };
                Assert.True(App.DB2.Insert(entrada).Ok);
                Assert.True(App.DB2.Insert(new DOUtilizadorAcessoInfo { refUtilizadorAcesso = entrada.ID, QRCode = qr }).Ok);
                leitor.Call("NewCardQRCode", portao.Hw.ID, qr);
                // Waits specifically for the S push, since the screen already received an entry
                // push for the pupil's QR read.
                var saida = ecra.WaitFor("NewAcess", a => (string)a[0]["direction"] == "S")[0];
                Assert.Equal(encarregado.ID, (long)saida["userId"]);
                var registo = App.DB2.FindByKey<DOUtilizadorAcesso>((long)saida["ID"]);
                Assert.Equal(AcessoTipos.SOUT, registo.InOut);
                Assert.Equal(qr, DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(registo.ID).QRCode);
            }
        }

        [Fact]
        public void AControllersReadIsDecidedByNumberSerialOrQRCodeInTheDirectionGivenOrLeftOpen()
        {
            var portao = new Portao();
            using (var ecra = Ecra(portao))
            using (var controlador = Service(portao.Posto.Nome))
            {
                Thread.Sleep(1000);
                // Sends four reads through three methods: by number with the direction given, by
                // serial with the direction left Unknown, by QR with SaidaDoPosto, and an unknown
                // number. Records are expected in that order as Entrada, Saida, SaidaDoPosto and
                // Entrada; the refusal is recorded too.
                Concedido(true, controlador.Call<JObject>("NewAccessDetected", portao.Cartao.CardNumber.ToString(), false, portao.Ponto.ID, AcessoTipos.Entrada, AcessoTipos.Entrada));
                // The serial is sent with six leading zeros and still matches the stored
                // eight-character serial.
                Concedido(true, controlador.Call<JObject>("NewCardByAccessController", "000000" + portao.Cartao.Serial, TipoLeituraCartoes.TryCardSerial, portao.Ponto.ID, AcessoTipos.Unknown, AcessoTipos.Unknown));
                Concedido(true, controlador.Call<JObject>("AccessDetected", QRCodeAccess.Generate(portao.Aluno), TipoLeituraCartoes.TryQrCodeValue, portao.Ponto.ID, AcessoTipos.Unknown, AcessoTipos.SaidaDoPosto));
                Concedido(false, controlador.Call<JObject>("NewAccessDetected", "123", false, portao.Ponto.ID, AcessoTipos.Unknown, AcessoTipos.Unknown));
                Assert.Equal(new AcessoTipos?[] { AcessoTipos.Entrada, AcessoTipos.Saida, AcessoTipos.SaidaDoPosto, AcessoTipos.Entrada }, portao.Acessos().Select(a => a.InOut));
                Assert.NotNull(ecra.WaitFor("NewAcess", a => ecra.Received("NewAcess").Count == 4));
                // Only the first three pushes are compared, so the refused read's direction is not
                // checked.
                Assert.Equal(new[] { "E", "S", "S" }, ecra.Received("NewAcess").Take(3).Select(a => (string)a[0]["direction"]));

                DOUtilizador acompanhante;
                var cartaoAcompanhante = Portao.Utilizador(out acompanhante);
                Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = acompanhante.ID, refUtilizadorAcompanhado = portao.Aluno.ID }).Ok);
                // (the call is granted when some workstation shows it: here this one, which shows every room's calls)
                var todasSalas = new DOConfigParam { Chave = "VisualizaTodasSalas", Valor = "True", refPosto = portao.Posto.ID };
                // This setting row belongs to one workstation. Parametro only handles global rows,
                // so it is removed by hand below.
                Assert.True(App.DB2.Insert(todasSalas).Ok);
                // The finally block deletes the workstation's setting even when the assertion
                // fails, so it cannot leak into other tests.
                try { Concedido(true, controlador.Call<JObject>("NewAccessDetected", cartaoAcompanhante.CardNumber.ToString(), false, portao.Ponto.ID, AcessoTipos.Unknown, AcessoTipos.ChamadaAcompanhada)); }
                finally { App.DB2.Delete<DOConfigParam>("ID = @ID", new { ID = todasSalas.ID }); }
                Assert.True(DOChamadaAcompanhantes.ChamadaAtiva(portao.Aluno.ID));
            }
        }

        [Fact]
        public void ASchoolBusIsLetInAndOutByItsLastPassage()
        {
            var portao = new Portao();
            var autocarro = new DOBusAutocarro { Designacao = "Autocarro", Matricula = Nome("AA"), Serial = Nome("BUS") };
            Assert.True(App.DB2.Insert(autocarro).Ok);
            using (var ecra = Ecra(portao))
            using (var controlador = Service(portao.Posto.Nome))
            {
                Thread.Sleep(1000);
                // Reads the bus serial twice with Indefinido. The first passage is recorded as
                // EntradaNoPosto and the second as SaidaDoPosto. Bus passages go to
                // DOAutocarroAcesso and never to the point's access records.
                foreach (var i in new[] { 1, 2 })
                    Assert.True((bool)controlador.Call<JObject>("NewCardByAccessController", autocarro.Serial, TipoLeituraCartoes.TryCardSerial, portao.Ponto.ID, AcessoTipos.Unknown, AcessoTipos.Indefinido)["Granted"]);
                var passagens = App.DB2.Query<DOAutocarroAcesso>().Where("refBusAutocarro = @Bus").Parameters(new { Bus = autocarro.ID }).OrderBy("ID").ToList();
                Assert.Equal(new AcessoTipos?[] { AcessoTipos.EntradaNoPosto, AcessoTipos.SaidaDoPosto }, passagens.Select(p => p.InOut));
                var visto = ecra.WaitFor("NewAcess", a => (string)a[0]["direction"] == "S")[0];
                // The S push is marked as a bus and carries the plate as its name.
                Assert.True((bool)visto["IsAutocarro"]);
                Assert.Equal(autocarro.Matricula, (string)visto["name"]);
                Assert.Empty(portao.Acessos());
            }
        }

        [Fact]
        public void WithPlatesRecordedACameraThatReadsNoPlateAddsNoInformation()
        {
            var portao = new Portao();
            // Adds a plate camera at the loopback address and links it to the point through an
            // access terminal. With plate recording on, the granted read still gets no info row.
            var camara = new DOCameraLPR { Endereco = "127.0.0.1", Utilizador = "admin", Senha = "x", TipoAccesso = (int)AcessoTipos.Entrada };
            Assert.True(App.DB2.Insert(camara).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoTerminal { refAcessoPonto = portao.Ponto.ID, refCameraLPR = camara.ID }).Ok);
            using (Parametro("UsaRegistoMatriculas", "true"))
            using (var controlador = Service(portao.Posto.Nome))
                Assert.True((bool)controlador.Call<JObject>("NewAccessDetected", portao.Cartao.CardNumber.ToString(), false, portao.Ponto.ID, AcessoTipos.Entrada, AcessoTipos.Entrada)["Granted"]);
            // Checked after both using blocks end, on the single access the read recorded.
            Assert.Null(DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(portao.Acessos().Single().ID));
        }

        [Fact]
        public void AnUndueAccessIsRecordedRefusedAndARoomReadIsRecordedValidOrNot()
        {
            var portao = new Portao();
            var sala = new DOSala { Nome = Nome("Sala") };
            Assert.True(App.DB2.Insert(sala).Ok);
            using (var controlador = Service(portao.Posto.Nome))
            {
                // A security event without a card is refused and recorded at the point with the
                // reason "Acesso indevido".
                Assert.False((bool)controlador.Call<JObject>("NewSecurityDetected", portao.Ponto.ID, AcessoTipos.Entrada)["Granted"]);
                Assert.Equal("Acesso indevido", portao.Acessos().Single().Motivo);
                // Sends two room reads, by the pupil's number and by number 1. Both are stored for
                // the room: the first for the pupil, the second invalid with the unregistered-card
                // reason.
                controlador.Call<JObject>("AcccessClassRoom", portao.Cartao.CardNumber.ToString(), TipoLeituraCartoes.TryCardNumber, sala.ID, false);
                controlador.Call<JObject>("AcccessClassRoom", "1", TipoLeituraCartoes.TryCardNumber, sala.ID, false);
            }
            var leituras = App.DB2.Query<DOAcessoSala>().Where("refSala = @Sala").Parameters(new { Sala = sala.ID }).OrderBy("ID").ToList();
            Assert.Equal(2, leituras.Count);
            Assert.Equal(portao.Aluno.ID, leituras[0].refUtilizador);
            Assert.False(leituras[1].Valid);
            Assert.Equal("Cartão não registado", leituras[1].Motivo);
        }

        [Fact]
        public void DoorEventsAnswerErrorsReachAllAndAPanicAlertIsRecordedForItsUserOrNone()
        {
            var portao = new Portao();
            // Gives the pupil an ExternalID and reads it back, so alerts can be sent under the
            // value as stored.
            App.DB2.UpdateProperties<DOUtilizador>(new { ExternalID = Nome("placa") }, portao.Aluno.ID);
            var placa = DOUtilizador.GetById(portao.Aluno.ID).ExternalID;
            using (var placaAlarme = Service(portao.Posto.Nome))
            using (var ecra = Browser())
            {
                // A door change answers true, while REX and master events answer false at this
                // point.
                Assert.True(placaAlarme.Call<bool>("NewDoorChangeDetected", 1, portao.Ponto.ID));
                Assert.False(placaAlarme.Call<bool>("NewRexChangeDetected", portao.Ponto.ID));
                Assert.False(placaAlarme.Call<bool>("NewMasterDetected", portao.Ponto.ID));
                // The error text is pushed to a browser that joined no group.
                Assert.True(placaAlarme.Call<bool>("ErrorDetected", "porta forçada"));
                Assert.Equal("porta forçada", (string)ecra.WaitFor("OnErrorDetected")[0]);
                // An alert under the pupil's ExternalID is pushed with the pupil's ID. One under a
                // fresh id is stored with no user.
                placaAlarme.Call("NewAlert", portao.Hw.ID, placa);
                Assert.Equal(portao.Aluno.ID, (long)ecra.WaitFor("NewAlert")[0]["userId"]);
                var desconhecida = Nome("placa");
                placaAlarme.Call("NewAlert", portao.Hw.ID, desconhecida);
            }
            Assert.Equal(portao.Aluno.ID, App.DB2.Query<DOAlertas>().Where("BoardID = @Placa").Parameters(new { Placa = placa }).FirstOrDefault().refUtilizador);
            // Finds the unknown alert as the newest row with no user among BoardIDs beginning
            // "placa-".
            Assert.Null(App.DB2.Query<DOAlertas>().Where("BoardID like 'placa-%' and refUtilizador is null").OrderByDescending("ID").FirstOrDefault().refUtilizador);
        }

        [Fact]
        public void TheAppsPushesReachTheWorkstationsAppTheSignInQRCodesPageAndTheDoors()
        {
            var portao = new Portao();
            using (var app = Service(portao.Posto.Nome))
            using (var paginaLogin = Browser())
            using (var porta = Service(portao.Posto.Nome))
            using (var servidor = Browser())
            {
                // The app joins the group named app- plus the workstation name in lower case.
                // IniciarSessaoByApp for this workstation reaches it as NewCardDetected with
                // SemPin true.
                app.Call("JoinGroupHardwareService", "app-" + portao.Posto.Nome.ToLower(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                var idLogin = Guid.NewGuid().ToString("N");
                paginaLogin.Call("JoinGroupLoginApp", idLogin);
                porta.Call("JoinGroupHardwareService", portao.Hw.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                Thread.Sleep(1000);

                servidor.Call("IniciarSessaoByApp", portao.Aluno.ID, portao.Posto.ID, 1);
                var sessao = app.WaitFor("NewCardDetected")[0]["Value"];
                Assert.True((bool)sessao["SemPin"]);
                Assert.Equal(portao.Aluno.ID, (long)sessao["UserId"]);

                // The probe controller pushes from plain HTTP requests: LoginByApp sends the card
                // number to the page's id, and OpenDoor by point sends the device's hardware ID to
                // its group. OpenTerminal by device ID then gives a second Open.
                _site.Get("/HubInvokerProbe/LoginByApp?cartao=" + portao.Cartao.ID + "&id=" + idLogin);
                Assert.Equal(portao.Cartao.CardNumber, (long)paginaLogin.WaitFor("LoginByApp")[0]);
                _site.Get("/HubInvokerProbe/OpenDoor?ponto=" + portao.Ponto.ID);
                Assert.Equal(portao.Hw.ID, (long)porta.WaitFor("Open")[0]);
                _site.Get("/HubInvokerProbe/OpenTerminal?device=" + portao.Hw.ID);
                Assert.NotNull(porta.WaitFor("Open", a => porta.Received("Open").Count == 2));
            }
        }

        [Fact]
        public void EscortsCallTheirPupilsInTheirRoomsScreensAndTheOperatorLetsThemOutOnce()
        {
            var portao = new Portao();
            DOUtilizador acompanhante;
            Portao.Utilizador(out acompanhante);
            // This PIN is what the kiosk sends, with the escort's email, to call the pupils.
            App.DB2.UpdateProperties<DOUtilizador>(new { Pin = "4321" }, acompanhante.ID);
            Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = acompanhante.ID, refUtilizadorAcompanhado = portao.Aluno.ID }).Ok);
            var sala = NaSala(portao);
            using (Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
            using (var ecraSala = Browser())
            using (var ecraPortao = Ecra(portao))
            using (var quiosque = Browser())
            using (var porteiro = Browser(portao.Posto.Nome, SignedIn()))
            {
                // The room screen joins the call group by the workstation's ID.
                ecraSala.Call("JoinGroupChamadaAcompanhada", portao.Posto.ID);
                Thread.Sleep(1000);
                // Calls by email and PIN, then again by IDs with a relation text. Each call adds a
                // row and a push to the room screen, and both rows carry the room from NaSala.
                quiosque.Call("ChamadaAcompanhados", DOUtilizador.GetById(acompanhante.ID).Email, "4321");
                Assert.Equal(portao.Aluno.ID, (long)ecraSala.WaitFor("ChamadaAcompanhada")[0]["ID"]);
                quiosque.Call("ChamadaAcompanhadosByID", portao.Aluno.ID, "Pai", acompanhante.ID);
                Assert.NotNull(ecraSala.WaitFor("ChamadaAcompanhada", a => ecraSala.Received("ChamadaAcompanhada").Count == 2));
                var chamadas = App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhado = @Aluno").Parameters(new { Aluno = portao.Aluno.ID }).OrderBy("ID").ToList();
                Assert.Equal(2, chamadas.Count);
                Assert.All(chamadas, c => Assert.Equal(sala.ID, c.refSala));

                // The first call gets two exit notices, one from the list and one by its ID.
                // SaidaAcompanhante without a call ID sends the notice for the second call.
                quiosque.Call("ChamadaAcompanhadaSaida", portao.Posto.ID, new List<long> { chamadas[0].ID });
                quiosque.Call("SaidaAcompanhante", portao.Aluno.ID, chamadas[0].ID);
                quiosque.Call("SaidaAcompanhante", portao.Aluno.ID);
                Assert.NotNull(ecraSala.WaitFor("ChamadaAcompanhadaSaida", a => (long)a[0][0] == chamadas[1].ID));
                Assert.Equal(2, ecraSala.Received("ChamadaAcompanhadaSaida", a => (long)a[0][0] == chamadas[0].ID).Count);

                // Letting the same call out twice records one exit and marks the call finished
                // (1).
                porteiro.Call("DarSaidaAcompanhados", chamadas[0].ID);
                porteiro.Call("DarSaidaAcompanhados", chamadas[0].ID);
                Assert.Equal("S", (string)ecraPortao.WaitFor("NewAcess")[0]["direction"]);
                Assert.Equal(1, App.DB2.FindByKey<DOChamadaAcompanhantes>(chamadas[0].ID).Finalizado);
                Assert.Single(portao.Acessos(), a => a.refUtilizador == portao.Aluno.ID && a.InOut == AcessoTipos.Saida);
                // With ChamadaAcompanhaRegistaSaida true, the second call's exit adds no access
                // for the pupil.
                using (Parametro("ChamadaAcompanhaRegistaSaida", "true"))
                    porteiro.Call("DarSaidaAcompanhados", chamadas[1].ID);
                Assert.Single(portao.Acessos(), a => a.refUtilizador == portao.Aluno.ID);
                // Letting the escort out by escort ID records one access for the escort. Letting
                // the pupil out by pupil ID with DarSaidaAcompanhados2 brings the pupil to two
                // accesses.
                porteiro.Call("DarSaidaAcompanhantes", acompanhante.ID);
                porteiro.Call("DarSaidaAcompanhados2", portao.Aluno.ID);
                Assert.Single(portao.Acessos(), a => a.refUtilizador == acompanhante.ID);
                Assert.Equal(2, portao.Acessos().Count(a => a.refUtilizador == portao.Aluno.ID));

                // The proxy calls forward to the group name given. The value 77 is passed through
                // unchanged as the call ID in the exit notice.
                quiosque.Call("NewAcessAcompanhanteProxy", "SigeWebGroupNameChamadaAcompanhada-" + portao.Posto.ID, acompanhante.ID);
                quiosque.Call("SaidaAcompanhanteProxy", "SigeWebGroupNameChamadaAcompanhada-" + portao.Posto.ID, 77L);
                Assert.Equal(acompanhante.ID, (long)ecraSala.WaitFor("NewAcessAcompanhante")[0]);
                Assert.NotNull(ecraSala.WaitFor("ChamadaAcompanhadaSaida", a => (long)a[0][0] == 77));
            }
        }

        [Fact]
        public void AnAccessIOControllerIsKnownByItsIdentifierAndItsReadsAreDecidedAtItsPoint()
        {
            var portao = new Portao();
            var accessIO = new DOAccessIO { Identificador = Nome("aio"), Ativa = true, Sentido = AcessoTipos.Entrada };
            Assert.True(App.DB2.Insert(accessIO).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoTerminal { refAcessoPonto = portao.Ponto.ID, refAccessIO = accessIO.ID }).Ok);
            // A client whose identifier matches no row gets "AccessIO inválida" for both register
            // and ping.
            using (var desconhecido = new HubClient(_site.Url, "AccessIO", identificador: Nome("aio")))
            {
                Assert.Equal("AccessIO inválida", (string)desconhecido.Call<JObject>("AccessIORegistar")["Message"]);
                Assert.Equal("AccessIO inválida", (string)desconhecido.Call<JObject>("AccessIOPing")["Message"]);
            }
            using (var controlador = new HubClient(_site.Url, "AccessIO", identificador: accessIO.Identificador))
            {
                // Registering under the row's identifier succeeds and marks the row Ativo.
                Assert.True((bool)controlador.Call<JObject>("AccessIORegistar")["Ok"]);
                Assert.Equal("Pong", (string)controlador.Call<JObject>("AccessIOPing")["Value"]);
                Assert.True(App.DB2.FindByKey<DOAccessIO>(accessIO.ID).Ativo);
                // The read is sent with an Unknown direction and is recorded as the controller's
                // Sentido, Entrada.
                Assert.True((bool)controlador.Call<JObject>("AccessIORequest", TipoLeituraCartoes.TryCardNumber, portao.Cartao.CardNumber.ToString(), AcessoTipos.Unknown)["Granted"]);
                Assert.Equal(AcessoTipos.Entrada, portao.Acessos().Single().InOut);
                Assert.False(controlador.Call<bool>("AccessIORex"));
                controlador.Call("AccessIOAlert", "porta aberta");
                Assert.Equal(0, controlador.Call<int>("AccessIOPanelCount"));
                Assert.True((bool)controlador.Call<JObject>("AccessIOGrantedList")["Ok"]);
                Assert.True((bool)controlador.Call<JObject>("AccessIOLog")["Ok"]);
            }
        }

        [Fact]
        public void ABiometricTerminalGetsItsConfigurationAndUsersAndItsEventsBecomeAccesses()
        {
            var portao = new Portao();
            // The terminal is tied to the workstation, the point and an entry direction. Its info
            // row is where SupremaAtualizaEstado stores the online state.
            var terminal = new DOBioTerminal { refPosto = portao.Posto.ID, Tipo = SupremaModel.PrimeiroTipoV2, refAcessoPonto = portao.Ponto.ID, Sentido = AcessoTipos.Entrada };
            Assert.True(App.DB2.Insert(terminal).Ok);
            Assert.True(App.DB2.Insert(new DOBioTerminalInfo2 { refTerminal = terminal.ID }).Ok);
            // Adds two pending transfers: one for the pupil and one for a user ID that no row is
            // expected to have. Fetching the users returns only the pupil and marks the other
            // transfer Anulado.
            var pendente = new DOBioTerminalTransfer { refTerminal = terminal.ID, refutilizador = portao.Aluno.ID };
            var semUtilizador = new DOBioTerminalTransfer { refTerminal = terminal.ID, refutilizador = 999999999 };
            Assert.True(App.DB2.Insert(pendente).Ok && App.DB2.Insert(semUtilizador).Ok);
            using (var servico = Service(portao.Posto.Nome))
            {
                Assert.Equal(terminal.ID, (long)servico.Call<JArray>("RetrieveSupremaConfig", portao.Posto.Nome).Single()["ID"]);
                Assert.True(servico.Call<bool>("SupremaAtualizaEstado", terminal.ID, true, DateTime.Now, 5L, true));
                Assert.True(App.DB2.FindByReference<DOBioTerminalInfo2>("refTerminal", terminal.ID).FirstOrDefault().IsOnline);
                Assert.Equal(portao.Aluno.ID.ToString(), (string)servico.Call<JArray>("SupremaUtilizadores", terminal.ID).Single()["userID"]);
                Assert.True(App.DB2.FindByKey<DOBioTerminalTransfer>(semUtilizador.ID).Anulado);

                // An event with ID 31 and TnaKey 0 becomes a bio log row keyed by 31 and one
                // access with validation Nenhuma.
                var evento = new { ID = 31L, UserID = portao.Aluno.ID.ToString(), TnaKey = (int?)0, Time = DateTime.Now, Code = 55, Image = false, InOut = AcessoTipos.Entrada, AccessAllowed = (bool?)true };
                Assert.True(servico.Call<bool>("SupremaAcessos", terminal.ID, portao.Ponto.ID, new[] { evento }));
                Assert.Single(App.DB2.FindByReference<DOBioLogAcesso>("refTerminal", terminal.ID).ToList(), l => l.refUtilizadorID == portao.Aluno.ID && l.SupremaLogID == 31);
                Assert.Equal(AccessValidation.Nenhuma, portao.Acessos().Single().TipoAcesso);
                // an event without a TNA key is an access too
                var semTecla = new { ID = 32L, UserID = portao.Aluno.ID.ToString(), TnaKey = (int?)null, Time = DateTime.Now, Code = 55, Image = false, InOut = AcessoTipos.Entrada, AccessAllowed = (bool?)true };
                Assert.True(servico.Call<bool>("SupremaAcessos", terminal.ID, portao.Ponto.ID, new[] { semTecla }));
                Assert.Equal(2, portao.Acessos().Count);
                // With both biometric settings on, replaying event 31 answers false.
                using (Parametro("BiometriaUsaVariosCartoes", "true"))
                using (Parametro("BiometriaUsaProcesso", "true"))
                    Assert.False(servico.Call<bool>("SupremaAcessos", terminal.ID, portao.Ponto.ID, new[] { evento }));
            }
        }

        [Fact]
        public void FingerprintReadsAndTemplatesAndPinRequestsReachTheirClients()
        {
            var portao = new Portao();
            using (var leitor = Service(portao.Posto.Nome))
            using (var pagina = Browser())
            using (var teclado = Browser())
            {
                pagina.Call("JoinGroupHardwareService", portao.Hw.ID.ToString(), NotificacaoCartaoTipos.DemorouPoucoTempo);
                Thread.Sleep(1000);
                // The second argument, 80, is forwarded as the second argument of
                // NewFingerDetected.
                leitor.Call("FingerReaded", portao.Hw.ID, 80, 2, 1);
                Assert.Equal(80, (int)pagina.WaitFor("NewFingerDetected")[1]);
                // A template of 768 zero bytes is refused for an unknown user. Stored for the
                // pupil, it sets FingerPrintNumber to 1.
                Assert.False(leitor.Call<bool>("GuardaTemplate", portao.Hw.ID, 999999999L, new byte[768], 1));
                Assert.True(leitor.Call<bool>("GuardaTemplate", portao.Hw.ID, portao.Aluno.ID, new byte[768], 1));
                Assert.Equal(1, DOUtilizador.GetById(portao.Aluno.ID).FingerPrintNumber);

                // PinRequest runs on another task so the test can answer from the keypad while the
                // call waits. The keypad gets a request id, answers with it, and the reader then
                // receives the PIN.
                var pedido = System.Threading.Tasks.Task.Run(() => leitor.Call("PinRequest", portao.Hw.ID));
                var id = (string)teclado.WaitFor("WebPinRequest")[0];
                teclado.Call("WebPinResponse", id, "2468");
                pedido.Wait();
                Assert.Equal("2468", (string)leitor.WaitFor("PinResponse")[0]);
                // A second request that the keypad never answers adds no PinResponse within half a
                // second.
                leitor.Call("PinRequest", portao.Hw.ID);
                Thread.Sleep(500);
                Assert.Single(leitor.Received("PinResponse"));
                leitor.Call("NewCartaoCidadao", portao.Hw.ID, new { });
            }
        }
    }
}
