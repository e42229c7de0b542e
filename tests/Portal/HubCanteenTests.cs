/*
 * Tests the hub's canteen work end to end. Helpers insert a school year, users with cards,
 * periods, canteens, booked meals and a posto linked to canteens. Each test then connects a
 * browser screen and a service to the hub, calls hub methods and waits for the "NewAcess" pushes
 * the screen receives. A screen must join its canteen groups with JoinGroupsRefeitorios, and the
 * tests sleep a second before any read so the join is in place. Meal counts are checked by reading
 * the DORefeicao row back from the database, and InvokerProbeController exposes
 * HardwareHubInvoker's pushes as site routes so a test can trigger them over HTTP.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.QRCode;
using SIGE.Business.SignalR;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The server's own pushes to the hub's groups (the mobile app's API and the third-generation terminals call them).</summary>
    public class InvokerProbeController : Controller
    {
        /// <summary>
        /// Passes null as the third argument and returns "ok", which the QR code test checks as the
        /// response body; the push itself is observed on the screen.
        /// </summary>
        public ActionResult ConsumirRefeicaoQRCode(long utilizadorID, long postoID)
        {
            HardwareHubInvoker.Instance.ConsumirRefeicaoQRCode(utilizadorID, postoID, null);
            return Content("ok");
        }

        /// <summary>
        /// Same pattern for a terminal's check result; the test ignores this response body and only
        /// watches the screen.
        /// </summary>
        public ActionResult NewAccessoRefeitorioSIGE3(long utilizadorID, long refeitorioID, bool resultado)
        {
            HardwareHubInvoker.Instance.NewAccessoRefeitorioSIGE3(utilizadorID, refeitorioID, resultado);
            return Content("ok");
        }
    }

    /// <summary>The hub's canteen jobs: the canteen readers, the readers of a posto with a canteen screen, the screens' choice
    /// of period and shift, and the server's canteen pushes.</summary>
    public partial class HubTests
    {
        /// <summary>
        /// Shared source of card numbers; drawing from 100000000 up to int.MaxValue makes a clash
        /// with cards from earlier runs unlikely.
        /// </summary>
        static readonly Random Numeros = new Random();

        /// <summary>An active user enrolled in the active school year, with an active card (its number and serial).</summary>
        static DOUtilizador Comensal(out DOCartao cartao)
        {
            // Reuses the active school year when there is one; otherwise it inserts one running
            // six months either side of today, so it holds now.
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            if (ano == null)
                Assert.True(App.DB2.Insert(ano = new DOAnoLectivo { Nome = "Ano", Inicio = DateTime.Today.AddMonths(-6), Fim = DateTime.Today.AddMonths(6) }).Ok);
            var utilizador = new DOUtilizador { Nome = Nome("Aluno") };
            Assert.True(App.DB2.Insert(utilizador).Ok);
            Assert.True(App.DB2.Insert(new DOUtilizadorAnoLectivo { refUtilizador = utilizador.ID, refAnoLectivo = ano.ID }).Ok);
            // The serial is the first eight hex digits of a new GUID in upper case; no validity is
            // set here, and the expired-card case sets one afterwards.
            cartao = new DOCartao { refUtilizador = utilizador.ID, CardNumber = Numeros.Next(100000000, int.MaxValue), Serial = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper(), Estado = CartaoEstados.Activo };
            Assert.True(App.DB2.Insert(cartao).Ok);
            return utilizador;
        }

        /// <summary>The first period whose hours hold now (one of the whole day when there is none).</summary>
        static DOProdPeriodo PeriodoAgora()
        {
            var periodo = DOProdPeriodo.GetPeriodoByHoraActual().FirstOrDefault();
            // Only inserted when no period's hours hold the current time; the fallback spans 00:00
            // to 23:59:59, so the reads fall inside it.
            if (periodo == null)
                Assert.True(App.DB2.Insert(periodo = new DOProdPeriodo { Nome = "Dia", HoraInicio = TimeSpan.Zero, HoraFim = new TimeSpan(23, 59, 59) }).Ok);
            return periodo;
        }

        /// <summary>A period (or shift) without hours.</summary>
        static DOProdPeriodo Periodo()
        {
            // The same table serves as period and as shift, as Marca's refPeriodo and refTurno
            // show, so this helper makes both.
            var periodo = new DOProdPeriodo { Nome = Nome("Turno") };
            Assert.True(App.DB2.Insert(periodo).Ok);
            return periodo;
        }

        static DORefeitorio Refeitorio()
        {
            var refeitorio = new DORefeitorio { Nome = Nome("Refeitorio") };
            Assert.True(App.DB2.Insert(refeitorio).Ok);
            return refeitorio;
        }

        /// <summary>A meal booked today for the user.</summary>
        static DORefeicao Marca(DOUtilizador utilizador, long refeitorioID, long periodoID, long? turnoID = null)
        {
            // Dated today with one meal booked; a null turnoID books it without a shift, and
            // RefeicoesConsumidas is left for the hub to raise.
            var refeicao = new DORefeicao { refUtilizador = utilizador.ID, DataRefeicao = DateTime.Today, refRefeitorio = refeitorioID, refPeriodo = periodoID, refTurno = turnoID, RefeicoesMarcadas = 1 };
            Assert.True(App.DB2.Insert(refeicao).Ok);
            return refeicao;
        }

        /// <summary>A posto whose screens show the canteens.</summary>
        static DOPosto PostoDosRefeitorios(params DORefeitorio[] refeitorios)
        {
            var posto = Posto();
            // One DOConfigPorteiroPostoLocal row per canteen links it to the posto; with several
            // canteens, the posto's screens cover each of them.
            foreach (var refeitorio in refeitorios)
                Assert.True(App.DB2.Insert(new DOConfigPorteiroPostoLocal { refPosto = posto.ID, refRefeitorio = refeitorio.ID }).Ok);
            return posto;
        }

        /// <summary>
        /// Waits up to the client's default of ten seconds for a push about the user and fails when
        /// none came. Because the first match is returned, a later push for the same user needs a
        /// filter to be told apart.
        /// </summary>
        static JObject Mostrado(HubClient screen, DOUtilizador utilizador, Func<JObject, bool> match = null)
        {
            var shown = screen.WaitFor("NewAcess", a => (long?)a[0]["userId"] == utilizador.ID && (match == null || match((JObject)a[0])));
            Assert.NotNull(shown);
            return (JObject)shown[0];
        }

        /// <summary>
        /// Reads the row again so the count reflects serving done by the hub rather than the
        /// in-memory object.
        /// </summary>
        static int Consumidas(DORefeicao refeicao) { return App.DB2.FindByKey<DORefeicao>(refeicao.ID).RefeicoesConsumidas; }

        [Fact]
        public void CanteenReadersCheckTheMealByCardSerialOrQRCodeAndTheCanteensScreensShowItOrTheRefusal()
        {
            var refeitorio = Refeitorio();
            var posto = PostoDosRefeitorios(refeitorio);
            DOCartao cartao;
            var aluno = Comensal(out cartao);
            var refeicao = Marca(aluno, refeitorio.ID, PeriodoAgora().ID);
            using (var screen = Browser(posto.Nome))
            using (var leitor = Service(Nome("leitor")))
            {
                Assert.True((bool)screen.Call<JObject>("JoinGroupsRefeitorios", 0, 0)["Ok"]); // no period chosen: the current one, any shift
                // Gives the group join time to settle before the reader starts sending.
                Thread.Sleep(1000);

                // The card number is sent as text with the flag off; a booked meal in the current
                // period is granted.
                Assert.True((bool)leitor.Call<JObject>("NewRefeitorioAccessDetected", cartao.CardNumber.ToString(), false, refeitorio.ID, TipoVerificacoes.REC)["Granted"]);
                var mostrado = Mostrado(screen, aluno);
                Assert.True((bool)mostrado["granted"]);
                Assert.Equal(aluno.Nome, (string)mostrado["name"]);
                Assert.Equal("Refeição marcada", (string)mostrado["reason"]);
                // The same user is read again by serial with the flag on, then by QR code below;
                // each grant is pushed to the screen.
                Assert.True((bool)leitor.Call<JObject>("NewRefeitorioAccessDetected", cartao.Serial, true, refeitorio.ID, (TipoVerificacoes)1)["Granted"]);
                // The QR code payload is the generated text for the user, UTF-8 encoded and then
                // Base64 encoded.
                var qrcode = Convert.ToBase64String(Encoding.UTF8.GetBytes(QRCodeAccess.Generate(aluno)));
                Assert.True((bool)leitor.Call<JObject>("RefeitorioAccessDetected", qrcode, TipoLeituraCartoes.TryQrCodeValue, refeitorio.ID, TipoVerificacoes.REC)["Granted"]);
                Func<JArray, bool> servido = a => (long?)a[0]["userId"] == aluno.ID && (bool)a[0]["granted"];
                // The match ignores the new push and counts every granted push for the user, so
                // this waits until all three reads have shown up.
                Assert.NotNull(screen.WaitFor("NewAcess", a => screen.Received("NewAcess", servido).Count == 3));
                Assert.Equal(0, Consumidas(refeicao)); // the readers at the door check, they do not serve
                // The reader's own connection gets no NewAcess push; only the canteen's screen
                // does.
                Assert.Empty(leitor.Received("NewAcess"));

                // refused: an unknown card, a card of no one, an inactive user, a user not enrolled, a card past its validity
                DOCartao semUtilizador = new DOCartao { CardNumber = Numeros.Next(100000000, int.MaxValue), Estado = CartaoEstados.Activo };
                // A card with no refUtilizador, so it belongs to no user.
                Assert.True(App.DB2.Insert(semUtilizador).Ok);
                DOCartao inativo, naoInscrito, expirado;
                // Each Comensal call makes a fresh enrolled user, and one change then spoils it:
                // an inactive state, a removed enrollment, or a validity switched on with
                // yesterday's date.
                App.DB2.UpdateProperties<DOUtilizador>(new { Estado = UtilizadorEstados.Inativo }, Comensal(out inativo).ID);
                App.DB2.Delete<DOUtilizadorAnoLectivo>("refUtilizador = @U", new { U = Comensal(out naoInscrito).ID });
                var comExpirado = Comensal(out expirado);
                App.DB2.UpdateProperties<DOCartao>(new { ValidadeActiva = true, DataValidade = DateTime.Today.AddDays(-1) }, expirado.ID);
                // Pairs the text read with the reason the screen must show; the first is a fresh
                // random number with no card row at all.
                var recusas = new[] { Tuple.Create(Numeros.Next(100000000, int.MaxValue).ToString(), MioResources.Strings.CartaoNaoRegistado), Tuple.Create(semUtilizador.CardNumber.ToString(), MioResources.Strings.CartaoSemUtilizadorAtribuido),
                                      Tuple.Create(inativo.CardNumber.ToString(), MioResources.Strings._UtilizadorInativo),
                                      Tuple.Create(naoInscrito.CardNumber.ToString(), MioResources.Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual),
                                      Tuple.Create(expirado.CardNumber.ToString(), MioResources.Strings.CartaoComValidadeExpirada) };
                foreach (var recusa in recusas)
                {
                    Assert.False((bool)leitor.Call<JObject>("NewRefeitorioAccessDetected", recusa.Item1, false, refeitorio.ID, TipoVerificacoes.REC)["Granted"]);
                    // Pushes accumulate, so this waits for any refused push whose reason matches,
                    // including one that arrived earlier.
                    Assert.NotNull(screen.WaitFor("NewAcess", a => !(bool)a[0]["granted"] && (string)a[0]["reason"] == recusa.Item2));
                }
                // Even when refused, the expired card's push still carries its user's name.
                Assert.Equal(comExpirado.Nome, (string)screen.WaitFor("NewAcess", a => (string)a[0]["reason"] == MioResources.Strings.CartaoComValidadeExpirada)[0]["name"]);
            }
        }

        [Fact]
        public void ScreensChoiceOfPeriodAndShiftIsListedAndChecksTheCanteensReads()
        {
            var refeitorio = Refeitorio();
            var posto = PostoDosRefeitorios(refeitorio);
            var periodo = Periodo();
            var turno = Periodo();
            var outroTurno = Periodo();
            DOCartao cartao;
            var aluno = Comensal(out cartao);
            Marca(aluno, refeitorio.ID, periodo.ID, turno.ID);
            using (var screen = Browser(posto.Nome))
            using (var leitor = Service(Nome("leitor")))
            {
                // Joins with the booked period chosen and a shift argument of -1.
                screen.Call<JObject>("JoinGroupsRefeitorios", periodo.ID, -1);
                Thread.Sleep(1000);
                // A zero canteen, period or shift is refused when saving.
                Assert.False(screen.Call<bool>("SaveRefeitorioPeriodo", 0, periodo.ID));
                Assert.False(screen.Call<bool>("SaveRefeitorioPeriodo", refeitorio.ID, 0));
                Assert.False(screen.Call<bool>("SaveRefeitorioTurno", refeitorio.ID, 0));
                // The service's connection cannot save a shift; only the posto's screen can.
                Assert.False(leitor.Call<bool>("SaveRefeitorioTurno", refeitorio.ID, turno.ID));
                Assert.True(screen.Call<bool>("SaveRefeitorioTurno", refeitorio.ID, outroTurno.ID)); // (before any period: the posto's screens)
                Assert.True(screen.Call<bool>("SaveRefeitorioPeriodo", refeitorio.ID, periodo.ID));
                // Lists what the screen has stored for the canteen notification type; the values
                // must be the canteen, the period and the last shift saved.
                var listado = Screen(screen, (int)NotificacaoCartaoTipos.Refeitorio);
                Assert.Equal(new[] { refeitorio.ID, periodo.ID, outroTurno.ID },
                             new[] { "RefeitorioIDSelected", "RefeicaoPeriodoIDSelected", "RefeicaoTurnoIDSelected" }.Select(k => (long)listado[k]));

                // The meal is booked for turno while outroTurno is chosen, so the read is refused
                // with "Sem refeição marcada".
                Assert.False((bool)leitor.Call<JObject>("NewRefeitorioAccessDetected", cartao.Serial, true, refeitorio.ID, TipoVerificacoes.REC)["Granted"]);
                Assert.Equal("Sem refeição marcada", (string)Mostrado(screen, aluno)["reason"]);
                // After the screen switches to the booked shift, the same read is granted.
                Assert.True(screen.Call<bool>("SaveRefeitorioTurno", refeitorio.ID, turno.ID));
                Assert.True((bool)leitor.Call<JObject>("NewRefeitorioAccessDetected", cartao.Serial, true, refeitorio.ID, TipoVerificacoes.REC)["Granted"]);
            }
        }

        [Fact]
        public void ACardReadAtAPostoWithACanteenScreenServesTheMealOfItsCanteenOrOfOneOfItsCanteens()
        {
            var refeitorio = Refeitorio();
            var outro = Refeitorio();
            var periodo = PeriodoAgora();
            // Runs twice: once with the posto linked only to the meal's canteen, and once with
            // another canteen linked before it.
            foreach (var varios in new[] { false, true })
            {
                var posto = varios ? PostoDosRefeitorios(outro, refeitorio) : PostoDosRefeitorios(refeitorio);
                // A card reader on the posto; NewCard is called with this hardware's ID.
                var leitor = new DOPostoHardware { refPosto = posto.ID, Tipo = (int)HardwareTipos.LeitorCartao };
                Assert.True(App.DB2.Insert(leitor).Ok);
                DOCartao cartao;
                var aluno = Comensal(out cartao);
                var refeicao = Marca(aluno, refeitorio.ID, periodo.ID);
                using (var screen = Browser(posto.Nome))
                using (var service = Service(posto.Nome))
                {
                    // a biometric terminal lists the users with a meal left to serve at its canteen, not at another
                    Assert.Contains(aluno.ID.ToString(), service.Call<JArray>("SupremaRefeicoesParaConsumir", refeitorio.ID).Select(u => (string)u));
                    Assert.DoesNotContain(aluno.ID.ToString(), service.Call<JArray>("SupremaRefeicoesParaConsumir", outro.ID).Select(u => (string)u));
                    screen.Call<JObject>("JoinGroupsRefeitorios", periodo.ID, -1);
                    Thread.Sleep(1000);
                    // Unlike the canteen readers in the first test, a card read at the posto
                    // serves the meal, so the consumed count reaches 1.
                    service.Call("NewCard", leitor.ID, cartao.Serial, true);
                    var mostrado = Mostrado(screen, aluno);
                    Assert.True((bool)mostrado["granted"], (string)mostrado["reason"]);
                    Assert.Equal("Refeição consumida", (string)mostrado["reason"]);
                    Assert.Equal(1, Consumidas(refeicao));
                    // A second read of the same card is refused; the filter below skips the
                    // earlier granted push.
                    service.Call("NewCard", leitor.ID, cartao.Serial, true);
                    Assert.Equal("Refeição já consumida", (string)Mostrado(screen, aluno, r => !(bool)r["granted"])["reason"]);
                }
            }
        }

        [Fact]
        public void TheAppsMealQRCodeServesTheMealAtThePostosCanteenAndATerminalsCheckGoesToItsCanteensScreens()
        {
            var refeitorio = Refeitorio();
            var posto = PostoDosRefeitorios(refeitorio);
            posto.Nome = posto.Nome.ToUpper(); // the screens join in lower case
            Assert.True(App.DB2.Update(posto).Ok);
            DOCartao cartao;
            var aluno = Comensal(out cartao);
            var refeicao = Marca(aluno, refeitorio.ID, PeriodoAgora().ID);
            // The screen connects with the lower-case name while the stored name is upper case, so
            // the push must reach it regardless of case.
            using (var screen = Browser(posto.Nome.ToLower()))
            {
                screen.Call<JObject>("JoinGroupsRefeitorios", 0, 0);
                Thread.Sleep(1000);
                // Triggers serving through the probe route; the screen shows a grant and the
                // meal's consumed count becomes 1.
                Assert.Equal("ok", _site.Get("/InvokerProbe/ConsumirRefeicaoQRCode?utilizadorID=" + aluno.ID + "&postoID=" + posto.ID).Body);
                Assert.True((bool)Mostrado(screen, aluno)["granted"]);
                Assert.Equal(1, Consumidas(refeicao));

                // With resultado=false, the screen shows a refusal that still carries the user's
                // name.
                _site.Get("/InvokerProbe/NewAccessoRefeitorioSIGE3?utilizadorID=" + aluno.ID + "&refeitorioID=" + refeitorio.ID + "&resultado=false");
                Assert.Equal(aluno.Nome, (string)Mostrado(screen, aluno, r => !(bool)r["granted"])["name"]);
            }
        }
    }
}
