/*
 * Holds the portal school-page tests together with shared helpers that the partial class's other
 * files also use. The helpers sign a pupil in, find or make the active year, enrol a pupil in a
 * new class, switch settings, read grid rows, and make access points and passes. Each test signs
 * in its own pupil with a distinct PIN and seeds rows straight into the database. It then calls
 * the portal's actions with the pupil's cookie and checks the JSON or page markers. Menu settings
 * switched on are switched off in a finally, so other tests see them off.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal's school pages: accesses and attendance, exit authorisations, doors, documents, grades.</summary>
    public partial class JalroDexTests
    {
        /// <summary>A pupil signed in: its cookie.</summary>
        string Aluno(string pin, out DOUtilizador aluno)
        {
            // Creates the user with the PIN, signs in with the returned card number, and keeps
            // only the portal cookie; a failed sign-in stops the test at the NotNull.
            var card = Utilizador(pin, out aluno);
            var cookie = PortalCookie(Login(card, pin));
            Assert.NotNull(cookie);
            return cookie;
        }

        static DOAnoLectivo AnoActivo()
        {
            // A year that is found but not active is passed over, and a fresh active year spanning
            // six months either side of today is inserted.
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            if (ano != null && ano.Activo) return ano;
            ano = new DOAnoLectivo { Nome = "Ano", Ano = DateTime.Today.Year, Inicio = DateTime.Today.AddMonths(-6), Fim = DateTime.Today.AddMonths(6), Activo = true };
            Assert.True(App.DB2.Insert(ano).Ok);
            return ano;
        }

        /// <summary>The pupil's enrolment of the active year (in a new class of the cycle, when given).</summary>
        static DOUtilizadorAnoLectivo Matricula(DOUtilizador aluno, long? ciclo = null, Action<DOUtilizadorAnoLectivo> dados = null)
        {
            // Each enrolment gets its own new class in the active year, and the optional cycle
            // goes on that class.
            var turma = new DOTurma { Nome = "Turma", AnoTurma = "5.º A", refCiclo = ciclo, refAnoLectivo = AnoActivo().ID };
            Assert.True(App.DB2.Insert(turma).Ok);
            var matricula = new DOUtilizadorAnoLectivo { refUtilizador = aluno.ID, refAnoLectivo = AnoActivo().ID, refTurma = turma.ID, UsaHorarioTurma = true };
            // Lets the caller set enrolment fields, such as the access flags, before the row is
            // written.
            if (dados != null) dados(matricula);
            Assert.True(App.DB2.Insert(matricula).Ok);
            return matricula;
        }

        static void Parametro(string chave, bool valor)
        {
            // Settings are stored as text: 1 for on and 0 for off.
            DOConfigParam.SaveParam(chave, valor ? "1" : "0");
        }

        static JArray Rows(Response r)
        {
            // The Data array of a grid's JSON answer; the cast fails if Data is not an array.
            return (JArray)Json(r)["Data"];
        }

        static DOAcessoPonto Ponto(string nome, bool relogio = false)
        {
            // Every point gets its own location named after it, and the access history reports
            // that location as Local.
            var local = new DOAcessoLocal { Nome = "Local " + nome };
            Assert.True(App.DB2.Insert(local).Ok);
            var ponto = new DOAcessoPonto { Nome = nome, refAcessoLocal = local.ID, RelogioPonto = relogio };
            Assert.True(App.DB2.Insert(ponto).Ok);
            return ponto;
        }

        static void Passagem(DOUtilizador utilizador, DOAcessoPonto ponto, DateTime data, AccessValidation validacao = AccessValidation.OK)
        {
            // Only a refused pass carries a reason, the text Recusado that the history shows.
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = utilizador.ID, refPontoAcesso = ponto.ID, Data = data, InOut = AcessoTipos.Entrada, TipoAcesso = validacao, Motivo = validacao == AccessValidation.OK ? null : "Recusado" }).Ok);
        }

        [Fact]
        public void AccessHistoryListsThePassesButTheAttendanceOnesAndTheHomeTheLastEight()
        {
            DOUtilizador aluno;
            var cookie = Aluno("2121", out aluno);
            var porta = Ponto("Porta principal");
            // Nine allowed passes at one to nine minutes ago, then a refused pass and a time-clock
            // pass, both now.
            for (int i = 0; i < 9; i++) Passagem(aluno, porta, DateTime.Now.AddMinutes(-i - 1));
            Passagem(aluno, porta, DateTime.Now, AccessValidation.NOK);
            Passagem(aluno, Ponto("Relógio", relogio: true), DateTime.Now);

            var historico = Json(_site.Get("/Access/GetHistoryByUtilizador?page=1&pageSize=20", cookie: cookie));
            // Ten rows, the nine allowed passes and the refused one. The time-clock pass is left
            // out, so every row is the door.
            Assert.Equal(10, (int)historico["Total"]);
            Assert.All(historico["Data"], a => Assert.Equal("Porta principal", (string)a["PontoAcesso"]));
            // The first row is the newest one, the refused pass, with its location and reason.
            Assert.Equal("Local Porta principal", (string)historico["Data"][0]["Local"]);
            Assert.Equal("Recusado", (string)historico["Data"][0]["Motivo"]);
            var home = Rows(_site.Get("/Access/GetHistoryByUtilizador?home=true", cookie: cookie));
            // The home list gives eight rows, and its first row is an allowed pass even though the
            // refused one is newer.
            Assert.Equal(8, home.Count);
            Assert.Equal(1, (int)home[0]["Permitido"]);

            Assert.Contains("sg-tabstrip-access", _site.Get("/Access/Index", cookie: cookie).Body);
            Assert.Contains("sg-grid-access", _site.Get("/Access/_History", ajax: true, cookie: cookie).Body);
            Parametro("WebMenuAcessos", true);
            // The body is the failure message, so a missing grid shows the page that came back.
            try { var h = _site.Get("/Home/Index", cookie: cookie); Assert.True(h.Body.Contains("sg-grid-home-access"), h.Body); }
            finally { Parametro("WebMenuAcessos", false); }

            // Free access, lunch access and Wednesday lunch make the general authorisations page
            // show checked boxes.
            Matricula(aluno, dados: m => { m.AcessoLivre = true; m.AcessoAlmoco = true; m.AlmocoQua = true; });
            var gerais = _site.Get("/Access/_GeneralAuths", ajax: true, cookie: cookie);
            Assert.True(gerais.Status == 200 && gerais.Body.Contains("checked"), gerais.ToString());
        }

        [Fact]
        public void AttendanceListsTheTimeClockPassesAndTheMonthlyBoard()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3131", out aluno);
            Passagem(aluno, Ponto("Porta"), DateTime.Now);
            Passagem(aluno, Ponto("Relógio de ponto", relogio: true), DateTime.Now);

            var eventos = Rows(_site.Get("/Assiduidade/GetEventosByUtilizador?page=1&pageSize=20", cookie: cookie));
            // Only the time-clock pass is an attendance event; the plain door pass is left out.
            Assert.Equal("Relógio de ponto", (string)eventos.Single()["PontoAcesso"]);
            Assert.Equal(new[] { "teste", "teste", "teste" }, Rows(_site.Get("/Assiduidade/ReadQuadroMensal", cookie: cookie)).Select(r => (string)r["Estado"]));
            Assert.Contains("sg-tabstrip-assiduidade", _site.Get("/Assiduidade/Index", cookie: cookie).Body);
            Assert.Contains("sg-grid-access", _site.Get("/Assiduidade/_Eventos", ajax: true, cookie: cookie).Body);
            Assert.Contains("sg-grid-quadros-mensais", _site.Get("/Assiduidade/_QuadroMensal", ajax: true, cookie: cookie).Body);
        }

        [Fact]
        public void ExitAuthorisationsAreAddedReadAndRemovedByTheirOwnerOnly()
        {
            DOUtilizador aluno, outro;
            var cookie = Aluno("4141", out aluno);
            var outroCookie = Aluno("4242", out outro);
            var amanha = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture); // as the form's date picker writes the day
            Func<string, string, string, JObject> add = (inicio, fim, obs) =>
                Json(_site.Post("/Access/AddSpecificAuth", "Dia=" + amanha + "&HoraInicio=" + inicio + "&HoraFim=" + fim + "&Obs=" + obs, cookie: cookie));

            // Refused without a note.
            Assert.False((bool)add("10:00", "11:00", "")["Ok"]);
            // Refused when the end is before the start.
            Assert.False((bool)add("11:00", "10:00", "Consulta")["Ok"]);
            // Refused for a past day.
            Assert.False((bool)Json(_site.Post("/Access/AddSpecificAuth", "Dia=" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "&HoraInicio=10:00&HoraFim=11:00&Obs=Ontem", cookie: cookie))["Ok"]);
            Assert.True((bool)add("10:00", "11:30", "Consulta médica")["Ok"]);

            var lista = Json(_site.Get("/Access/GetSpecificAuthsByUtilizador?page=1&pageSize=8", cookie: cookie));
            Assert.Equal(1, (int)lista["Total"]);
            var id = (long)lista["Data"][0]["UtilizadorSaidaAutorizadaID"];
            var registo = App.DB2.FindByKey<DOUtilizadorSaidaAutorizada>(id);
            Assert.Equal(SaidaAutorizadaTipos.SaidaAntecedencia, registo.Tipo);
            // The day from the form plus the end time: tomorrow at 11:30, which is 11.5 hours
            // after midnight.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(11.5), registo.DataFim);
            Assert.Equal("Consulta médica", (string)Json(_site.Post("/Access/GetSpecificAuth", "id=" + id, cookie: cookie))["Value"]["Obs"]);
            // Another pupil can neither read nor delete this authorisation.
            Assert.False((bool)Json(_site.Post("/Access/GetSpecificAuth", "id=" + id, cookie: outroCookie))["Ok"]);
            Assert.False((bool)Json(_site.Post("/Access/ApagaSpecificAuth", "id=" + id, cookie: outroCookie))["Ok"]);
            Assert.Contains("sg-grid-specific-auth", _site.Get("/Access/_SpecificAuth", ajax: true, cookie: cookie).Body);

            Assert.True((bool)Json(_site.Post("/Access/ApagaSpecificAuth", "id=" + id, cookie: cookie))["Ok"]);
            // Deleting removes the row itself, and the list's total then drops to 0.
            Assert.Null(App.DB2.FindByKey<DOUtilizadorSaidaAutorizada>(id));
            Assert.Equal(0, (int)Json(_site.Get("/Access/GetSpecificAuthsByUtilizador", cookie: cookie))["Total"]);
        }

        [Fact]
        public void DoorsListTheirPassesAndOpenOnlyWithAController()
        {
            DOUtilizador aluno;
            var cookie = Aluno("5151", out aluno);
            var porta = Ponto("Porta das traseiras");
            Passagem(aluno, porta, DateTime.Now);

            var historico = Rows(_site.Get("/Doors/GetHistoryByAcessoPonto?id=" + porta.ID, cookie: cookie));
            // The door's history holds exactly the one pass seeded above, listed under the name
            // Aluno Portal.
            Assert.Equal("Aluno Portal", (string)historico.Single()["Nome"]);
            // Opening is refused while no workstation's hardware is linked to this point.
            Assert.False((bool)Json(_site.Post("/Doors/RemoteControlOpenDoor", "id=" + porta.ID, cookie: cookie))["Ok"]);
            var posto = new DOPosto { Nome = "Posto porta " + porta.ID };
            Assert.True(App.DB2.Insert(posto).Ok);
            // Linking the point to a workstation's hardware is what lets the remote opening
            // succeed.
            Assert.True(App.DB2.Insert(new DOPostoHardware { refPosto = posto.ID, refAcessoPonto = porta.ID }).Ok);
            Assert.True((bool)Json(_site.Post("/Doors/RemoteControlOpenDoor", "id=" + porta.ID, cookie: cookie))["Ok"]);
            Assert.Contains("sg-tabstrip-doors", _site.Get("/Doors/Index", cookie: cookie).Body);
            Assert.Contains("sg-grid-door-history", _site.Get("/Doors/_History", cookie: cookie).Body);
            Assert.Contains("RemoteControlOpenDoor", _site.Get("/Doors/_RemoteControl", cookie: cookie).Body);
        }

        [Fact]
        public void DocumentsAreAskedOnceAndListedByStateWhenTheMenuIsOpen()
        {
            DOUtilizador aluno;
            var cookie = Aluno("6161", out aluno);
            var produto = new DOProduto { Descricao = "Certidão", PrecoBase = 2.5m };
            Assert.True(App.DB2.Insert(produto).Ok);
            var certidao = new DORequisicao { Nome = "Certidão " + aluno.ID, refProduto = produto.ID, DiasDePreparacao = 5 };
            Assert.True(App.DB2.Insert(certidao).Ok);

            // With the documents menu off, the page redirects home.
            Assert.Contains("Location: /Home/Index", _site.Get("/Documentation/Index", cookie: cookie).Headers);
            Parametro("WebMenuDocumentos", true);
            try
            {
                var disponivel = Rows(_site.Get("/Documentation/GetDocumentos?estado=0&page=1&pageSize=100", cookie: cookie)).Single(d => (long)d["ID"] == certidao.ID);
                // The price comes from the product's base price, 2.5.
                Assert.Equal(2.5m, (decimal)disponivel["Preco"]);
                Assert.True((bool)Json(_site.Post("/Documentation/PedirDocumento", "reqid=" + certidao.ID, cookie: cookie))["Ok"]);
                // Asking a second time still answers Ok, yet only one request row exists.
                Assert.True((bool)Json(_site.Post("/Documentation/PedirDocumento", "reqid=" + certidao.ID, cookie: cookie))["Ok"]);
                Assert.Equal(1, App.DB2.Query<DORequisicaoUtilizador>().Where("refUtilizador = @ID").Parameters(new { aluno.ID }).Count());
                // Once asked, the document leaves the state-0 list. It becomes the state-1 list's
                // only row, due five preparation days after today.
                Assert.DoesNotContain(Rows(_site.Get("/Documentation/GetDocumentos?estado=0&page=1&pageSize=100", cookie: cookie)), d => (long)d["ID"] == certidao.ID);
                var pedido = Rows(_site.Get("/Documentation/GetDocumentos?estado=1", cookie: cookie)).Single();
                Assert.Equal(DateTime.Today.AddDays(5), ((DateTime)pedido["DataPrevista"]).Date);

                Assert.Equal(0, (int)Json(_site.Get("/Documentation/DocumentosProntos_Count", cookie: cookie))["Value"]);
                // Marks the request as state 2 directly in the table, and the ready count then
                // reports it.
                App.DB2.Execute("update tblRequisicaoUtilizador set Estado = 2 where refUtilizador = @ID", new { aluno.ID });
                Assert.Equal(1, (int)Json(_site.Get("/Documentation/DocumentosProntos_Count", cookie: cookie))["Value"]);
                Assert.Contains("sg-tabstrip-documentation", _site.Get("/Documentation/Index", cookie: cookie).Body);
                // Each of the three tab partials renders a grid.
                foreach (var pagina in new[] { "_Requested", "_Ready", "_ForAsking" })
                    Assert.Contains("data-role=\"grid\"", _site.Get("/Documentation/" + pagina, ajax: true, cookie: cookie).Body);
            }
            finally { Parametro("WebMenuDocumentos", false); }
        }

        [Fact]
        public void GradesShowOnlyThePublishedPeriodsOfTheActiveYear()
        {
            DOUtilizador aluno;
            var cookie = Aluno("7171", out aluno);
            var matricula = Matricula(aluno);
            var disciplina = new DODisciplina { Nome = "Matemática" };
            Assert.True(App.DB2.Insert(disciplina).Ok);
            // One period with an active publication and one whose publication is inactive, each
            // with a grade for the pupil.
            foreach (var publicado in new[] { true, false })
            {
                var periodo = new DONotasPeriodo { Nome = publicado ? "1.º período" : "2.º período" };
                Assert.True(App.DB2.Insert(periodo).Ok);
                Assert.True(App.DB2.Insert(new DONotasPublicacao { reflNotasPeriodo = periodo.ID, Activo = publicado, Data = DateTime.Today.AddDays(-1) }).Ok);
                Assert.True(App.DB2.Insert(new DONotasUtilizador { refUtilizadorAnoLectivo = matricula.ID, refDisciplina = disciplina.ID, refNotasPeriodo = periodo.ID, Nota = publicado ? "4" : "5", FaltasInjustificadas = 2 }).Ok);
            }

            // Only the published period's grade is read, together with its two unjustified
            // absences.
            var nota = Rows(_site.Get("/Grades/GetNotasByUser", cookie: cookie)).Single();
            Assert.Equal("Matemática", (string)nota["Nome"]);
            Assert.Equal("1.º período", (string)nota["Periodo"]);
            Assert.Equal(2, (int)nota["FaltasInjustificadas"]);
            Assert.Contains("sg-grid-grades", _site.Get("/Grades/Index", cookie: cookie).Body);
        }
    }
}
