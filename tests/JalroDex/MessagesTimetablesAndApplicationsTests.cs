/*
 * Tests the users' portal over HTTP through the shared test site. Each test signs users in with
 * the partial class's helpers and seeds rows straight through App.DB2. It then asserts on the JSON
 * answers, redirect headers and rendered markup. Names built from a user's ID keep rows apart from
 * those of other tests. The messages test turns the WebMenuMensagens setting on only inside
 * try/finally, so the setting is off again whatever the outcome.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal's school pages: messages, timetables, mobility, applications.</summary>
    public partial class JalroDexTests
    {
        /// <summary>
        /// One student sends a message to the recipient allowed by the permission rows. The test
        /// then checks the unread count, reading, the reply and deletion from both sides.
        /// </summary>
        [Fact]
        public void MessagesGoOnlyToPermittedRecipientsAndAreReadAnsweredAndDeleted()
        {
            // aluno sends, escola is a second signed-in user who becomes the permitted school
            // recipient, and estranho has no permission row naming him.
            DOUtilizador aluno, escola, estranho;
            var cookie = Aluno("1212", out aluno);
            var escolaCookie = Aluno("1313", out escola);
            Utilizador("1414", out estranho);
            // Both permission rows name escola as the school recipient, which makes escola the
            // single entry GetDestinatariosCall returns at the next step.
            Assert.True(App.DB2.Insert(new DOMensagemPermissaoAluno { Escola = true, DestinatarioEscola = escola.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOMensagemPermissaoEncarregado { Escola = true, DestinatarioEscola = escola.ID }).Ok);

            // Asserted before the setting is switched on: with WebMenuMensagens off, the messages
            // page redirects to Home/Index.
            Assert.Contains("Location: /Home/Index", _site.Get("/Messages/Index", cookie: cookie).Headers);
            Parametro("WebMenuMensagens", true);
            try
            {
                var destinatarios = JArray.Parse(_site.Get("/Messages/GetDestinatariosCall", cookie: cookie).Body);
                Assert.Equal(escola.ID, (long)destinatarios.Single()["ID"]);
                // estranho is not among the permitted recipients, so the send answers Ok false and
                // no message is created.
                Assert.False((bool)Json(_site.Post("/Messages/SendMensagem", "Para=" + estranho.ID + "&Assunto=Ola&Corpo=Texto", cookie: cookie))["Ok"]);
                Assert.True((bool)Json(_site.Post("/Messages/SendMensagem", "Para=" + escola.ID + "&Assunto=Faltas&Corpo=O aluno faltou", cookie: cookie))["Ok"]);

                // One unread message before it is read; after SetMensagemLidaByMensagemId the
                // count drops to 0.
                Assert.Equal(1, (int)Json(_site.Get("/Messages/MensagensNovas_Count", cookie: escolaCookie))["Value"]);
                var recebida = Rows(_site.Get("/Messages/GetMensagensRecebidas?page=1&pageSize=8", cookie: escolaCookie)).Single();
                Assert.Equal(aluno.Nome, (string)recebida["NomeRemetente"]);
                // The received row's Id identifies the destination record, and both reading and
                // deleting on the recipient's side use this id.
                var destino = (long)recebida["Id"];
                Assert.Equal("O aluno faltou", (string)Json(_site.Post("/Messages/GetMensagemRecebidaCompleta", "id=" + destino, cookie: escolaCookie))["Value"]["Conteudo"]);
                // The same id asked by the sender answers Ok false, since the received message is
                // not addressed to him.
                Assert.False((bool)Json(_site.Post("/Messages/GetMensagemRecebidaCompleta", "id=" + destino, cookie: cookie))["Ok"]);
                Assert.True((bool)Json(_site.Get("/Messages/SetMensagemLidaByMensagemId?mensagemId=" + destino, cookie: escolaCookie))["Value"]);
                Assert.Equal(0, (int)Json(_site.Get("/Messages/MensagensNovas_Count", cookie: escolaCookie))["Value"]);

                // With messageId the recipient list shrinks to the original sender, so the reply
                // to estranho at the next step is refused.
                Assert.Equal(aluno.ID, (long)JArray.Parse(_site.Get("/Messages/GetDestinatariosCall?messageId=" + destino, cookie: escolaCookie).Body).Single()["ID"]);
                Assert.False((bool)Json(_site.Post("/Messages/SendMensagem", "Para=" + estranho.ID + "&EmRespostaA=" + destino + "&Assunto=Re&Corpo=Nao", cookie: escolaCookie))["Ok"]);
                Assert.True((bool)Json(_site.Post("/Messages/SendMensagem", "Para=" + aluno.ID + "&EmRespostaA=" + destino + "&Assunto=Re: Faltas&Corpo=Obrigado", cookie: escolaCookie))["Ok"]);
                // The reply is found by its sender; a non-null refEmRespostaA shows it was stored
                // as an answer.
                var resposta = App.DB2.Query<DOMensagemOrigem>().Where("refRemetente = @ID").Parameters(new { escola.ID }).FirstOrDefault();
                Assert.NotNull(resposta.refEmRespostaA);

                // The sent list identifies the message by MensagemOrigemID rather than by the
                // destination Id, so each side deletes with its own id.
                var enviada = Rows(_site.Get("/Messages/GetMensagensEnviadas", cookie: cookie)).Single();
                Assert.Equal(escola.Nome, (string)enviada["NomeDestinatario"]);
                var origem = (long)enviada["MensagemOrigemID"];
                Assert.Equal("O aluno faltou", (string)Json(_site.Post("/Messages/GetMensagemEnviadaCompleta", "id=" + origem, cookie: cookie))["Value"]["Conteudo"]);
                // Each side deletes its own copy, and each side's list is checked empty
                // afterwards.
                Assert.True((bool)Json(_site.Post("/Messages/ApagaMensagemEnviada", "id=" + origem, cookie: cookie))["Ok"]);
                Assert.Empty(Rows(_site.Get("/Messages/GetMensagensEnviadas", cookie: cookie)));
                Assert.True((bool)Json(_site.Post("/Messages/ApagaMensagemRecebida", "id=" + destino, cookie: escolaCookie))["Ok"]);
                Assert.Empty(Rows(_site.Get("/Messages/GetMensagensRecebidas", cookie: escolaCookie)));

                // An announcement valid until tomorrow is inserted directly with type Comunicado
                // and a destination row for the student; GetComunicado is then called as a static
                // method, not over HTTP.
                var comunicado = new DOMensagemOrigem { Assunto = "Reunião", Text = "Amanhã", DataEnvio = DateTime.Now, Validade = DateTime.Today.AddDays(1), refMensagemTipo = (int)MensagemTipos.Comunicado };
                Assert.True(App.DB2.Insert(comunicado).Ok);
                Assert.True(App.DB2.Insert(new DOMensagemDestino { refMensagemOrigem = comunicado.ID, refDestinatario = aluno.ID }).Ok);
                Assert.Equal("Reunião", global::JalroDex.Controllers.MessagesController.GetComunicado(aluno.ID).Assunto);

                // Markup checks by element id; ajax: true asks for the partial views.
                Assert.Contains("sg-tabstrip-messages", _site.Get("/Messages/Index", cookie: cookie).Body);
                var inbox = _site.Get("/Messages/_Inbox", ajax: true, cookie: cookie).Body;
                Assert.Contains("sg-grid-inbox-messages", inbox);
                Assert.Contains("sg-new-message-window", inbox);
                Assert.Contains("sg-message-detail-sent-window", _site.Get("/Messages/_Sent", ajax: true, cookie: cookie).Body);
                Assert.Contains("sg-container-alarms", _site.Get("/Home/Index", cookie: cookie).Body);
            }
            finally { Parametro("WebMenuMensagens", false); }
        }

        /// <summary>
        /// Builds one class lesson and one personal entry, then checks subject, teacher and event
        /// lists and that edits without the operator key are refused.
        /// </summary>
        [Fact]
        public void TimetablesListTheLessonsSubjectsAndTeachersAndRefuseEditsWithoutTheKey()
        {
            DOUtilizador aluno, professor;
            var cookie = Aluno("2323", out aluno);
            Utilizador("2424", out professor);
            // The second user is turned into a teacher with an e-mail and saved, so GetTeachers
            // reports that e-mail.
            professor.Tipo = UtilizadorGrupoTipos.Professor;
            professor.Email = "prof@escola.pt";
            Assert.True(App.DB2.Save(professor).Ok);
            var matricula = Matricula(aluno);
            // Making the teacher director of the student's class is what sets IsDiretorTurma in
            // the teachers list.
            App.DB2.UpdateProperties<DOTurma>(new { refDirectorTurma = professor.ID }, matricula.refTurma.Value);
            // Links the student to the class.
            Assert.True(App.DB2.Insert(new DOTurmaUtilizador { refTurma = matricula.refTurma.Value, refUtilizador = aluno.ID }).Ok);
            var disciplina = new DODisciplina { Nome = "Português" };
            Assert.True(App.DB2.Insert(disciplina).Ok);
            // Class lesson on Monday from 8.5 to 10 hours after midnight; the room and
            // room-teacher rows attach the professor to this lesson.
            var aula = new DOHorario { refTurma = matricula.refTurma, refAnoLectivo = AnoActivo().ID, refDisciplina = disciplina.ID, DiaDaSemana = DayOfWeek.Monday, Inicio = DateTime.Today.AddHours(8.5), Fim = DateTime.Today.AddHours(10) };
            Assert.True(App.DB2.Insert(aula).Ok);
            var sala = new DOHorarioSala { refHorario = aula.ID };
            Assert.True(App.DB2.Insert(sala).Ok);
            Assert.True(App.DB2.Insert(new DOHorarioSalaProfessor { refHorarioSala = sala.ID, refProfessor = professor.ID }).Ok);
            // Keyed by refUtilizador instead of refTurma, this is the student's own Tuesday
            // 14:00–15:00 entry.
            Assert.True(App.DB2.Insert(new DOHorario { refUtilizador = aluno.ID, refDisciplina = disciplina.ID, DiaDaSemana = DayOfWeek.Tuesday, Inicio = DateTime.Today.AddHours(14), Fim = DateTime.Today.AddHours(15) }).Ok);

            var disciplinas = Rows(_site.Get("/Scheduler/GetSubjects", cookie: cookie)).Single();
            Assert.Equal("Português", (string)disciplinas["Disciplina"]);
            // SegundaHoras joins start and end with CalleNor.Strings.As; 8.5 hours after midnight
            // formats as 08:30.
            Assert.Equal("08:30 " + CalleNor.Strings.As + " 10:00", (string)disciplinas["SegundaHoras"]);
            Assert.Equal(professor.Nome, (string)disciplinas["Professor"]);
            var docente = Rows(_site.Get("/Scheduler/GetTeachers", cookie: cookie)).Single();
            Assert.Equal("prof@escola.pt", (string)docente["Email"]);
            Assert.True((bool)docente["IsDiretorTurma"]);

            // Only the personal Tuesday entry comes back, as a recurring event with BYDAY=TU; the
            // Monday class lesson is not among the user's events.
            var eventos = Rows(_site.Get("/Horario/ReadHorarioUtilizador?userId=" + aluno.ID, cookie: cookie));
            Assert.Equal("Português", (string)eventos.Single()["Title"]);
            Assert.Contains("BYDAY=TU", (string)eventos.Single()["RecurrenceRule"]);
            // a portal user asking for another user's timetable gets its own
            Assert.Contains("BYDAY=TU", (string)Rows(_site.Get("/Horario/ReadHorarioUtilizador?userId=" + professor.ID, cookie: cookie)).Single()["RecurrenceRule"]);
            // a class's timetable is read by an operator holding MenuHorarios, not by a portal user
            Assert.NotEmpty((JArray)Json(_site.Get("/Horario/ReadHorarioTurma?turmaId=" + matricula.refTurma, cookie: cookie))["Errors"]);
            // A separate operator with MenuHorarios signs in through SignInTests and reads the
            // class timetable under the /Apps route.
            DOOperador operador;
            var cartaoOperador = SignInTests.Operador("5151", out operador);
            SignInTests.GiveKeys(operador, "MenuHorarios");
            var operadorCookie = SignInTests.AuthCookie(SignInTests.Login(_site, cartaoOperador, "5151"));
            Assert.Equal("Português", (string)Rows(_site.Get("/Apps/Horario/ReadHorarioTurma?turmaId=" + matricula.refTurma, cookie: operadorCookie)).Single()["Title"]);
            // The timetable's edits need the key MenuHorarios of an operator: a portal user has none.
            var criar = Json(_site.Post("/Horario/CreateHorarioUtilizadorItem", "OwnerID=" + aluno.ID + "&Start=2026-01-05T09:00:00&End=2026-01-05T10:00:00", cookie: cookie));
            Assert.NotEmpty((JArray)criar["Errors"]);
            Assert.Contains("sg-tabstrip-scheduler", _site.Get("/Scheduler/Index", cookie: cookie).Body);
            Assert.Contains("ReadHorarioUtilizador", _site.Get("/Scheduler/_Scheduler", ajax: true, cookie: cookie).Body);
            Assert.Contains("sg-grid-teachers", _site.Get("/Scheduler/_Teachers", ajax: true, cookie: cookie).Body);
            Assert.Contains("sg-grid-subgects", _site.Get("/Scheduler/_Subjects", ajax: true, cookie: cookie).Body);
        }

        /// <summary>
        /// A 14-year-old is offered the bike option, and the posted consents are stored as sent.
        /// </summary>
        [Fact]
        public void MobilityConsentsOfferTheBikeFromFourteenAndAreSaved()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3434", out aluno);
            // The bike field is absent before the birth date is set.
            Assert.DoesNotContain("UsaBike", _site.Get("/MobiBrivoza/Index", cookie: cookie).Body);
            // A birth date exactly 14 years back, the boundary age, makes the option appear.
            aluno.DataNascimento = DateTime.Today.AddYears(-14);
            Assert.True(App.DB2.Save(aluno).Ok);
            Assert.Contains("UsaBike", _site.Get("/MobiBrivoza/Index", cookie: cookie).Body);

            // ID=0 creates a new authorisation; AceitaResponsabilidade=false must be stored as
            // false, and the row's origin is EditarDados.
            Assert.True((bool)Json(_site.Post("/MobiBrivoza/Update", "ID=0&UsaBike=true&UsaTransportes=true&AceitaTermosCondicoes=true&AceitaResponsabilidade=false", cookie: cookie))["Ok"]);
            var autorizacao = App.DB2.Query<DOMobiBrivozaAutorizacao>().Where("refUtilizador = @ID").Parameters(new { aluno.ID }).Single();
            Assert.True(autorizacao.UsaBike && autorizacao.AceitaTermosCondicoes && !autorizacao.AceitaResponsabilidade);
            Assert.Equal(MobiBrivozaOrigem.EditarDados, autorizacao.Tipo);
            // Once saved, the page renders the consents as checked.
            Assert.Contains("checked", _site.Get("/MobiBrivoza/Index", cookie: cookie).Body);
        }

        /// <summary>A multipart form with the fields and one text file in the field files.</summary>
        static string Multipart(string boundary, string files, params string[] fields)
        {
            // fields alternate name and value, so the array must hold an even count, or fields[i +
            // 1] runs past its end.
            var body = new StringBuilder();
            for (int i = 0; i < fields.Length; i += 2)
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i] + "\"\r\n\r\n" + fields[i + 1] + "\r\n");
            // A null files writes no file part; otherwise the single part is named by files and
            // carries a fixed plain-text file.
            if (files != null)
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + files + "\"; filename=\"declaracao.txt\"\r\nContent-Type: text/plain\r\n\r\nDeclaração\r\n");
            // The boundary followed by two dashes closes the multipart body.
            return body.Append("--" + boundary + "--\r\n").ToString();
        }

        /// <summary>
        /// Only applications of the student's cycle are listed. An ASE application is refused
        /// without its declaration file and accepted with it, and its document can be downloaded
        /// only by its owner.
        /// </summary>
        [Fact]
        public void ApplicationsOfTheUsersCycleAreSubmittedWithTheirFilesAndHistory()
        {
            DOUtilizador aluno;
            var cookie = Aluno("4545", out aluno);
            // The student is enrolled in cycle 2; aberta is linked to cycle 2 and outroCiclo to 3,
            // so only aberta is listed.
            Matricula(aluno, ciclo: 2);
            // A window from yesterday to tomorrow keeps both applications open today.
            var aberta = new DOCandidatura { Nome = "ASE " + aluno.ID, Tipo = CandidaturaTipos.ASE, Inicio = DateTime.Today.AddDays(-1), Fim = DateTime.Today.AddDays(1) };
            var outroCiclo = new DOCandidatura { Nome = "MAF " + aluno.ID, Tipo = CandidaturaTipos.MAF, Inicio = DateTime.Today.AddDays(-1), Fim = DateTime.Today.AddDays(1) };
            Assert.True(App.DB2.Insert(aberta).Ok && App.DB2.Insert(outroCiclo).Ok);
            Assert.True(App.DB2.Insert(new DOCandidaturaCiclo { refCandidatura = aberta.ID, refTurmaCiclo = 2 }).Ok);
            Assert.True(App.DB2.Insert(new DOCandidaturaCiclo { refCandidatura = outroCiclo.ID, refTurmaCiclo = 3 }).Ok);

            var disponiveis = Rows(_site.Get("/Candidaturas/GetCandidaturasDisponiveis?page=1&pageSize=100", cookie: cookie));
            Assert.Contains(disponiveis, c => (long)c["ID"] == aberta.ID);
            Assert.DoesNotContain(disponiveis, c => (long)c["ID"] == outroCiclo.ID);
            Assert.Contains("Aluno Portal", _site.Get("/Candidaturas/CandidaturaASE?candidaturaID=" + aberta.ID, cookie: cookie).Body);

            const string boundary = "sgboundary";
            // Without a file and with 0 household members the submission answers Ok false.
            var sem = Json(_site.Post("/Candidaturas/SubmeterCandidaturaASE", Multipart(boundary, null, "Nome", "Aluno Portal", "refCandidatura", aberta.ID.ToString(), "refUtilizador", aluno.ID.ToString(), "CandidaturaASE.NumeroElementosAgregadoFamiliar", "0"), cookie: cookie, contentType: "multipart/form-data; boundary=" + boundary));
            Assert.False((bool)sem["Ok"]);
            var ok = Json(_site.Post("/Candidaturas/SubmeterCandidaturaASE", Multipart(boundary, "ficheirosDeclaracao", "Nome", "Aluno Portal", "refCandidatura", aberta.ID.ToString(), "refUtilizador", aluno.ID.ToString(), "CandidaturaASE.NumeroElementosAgregadoFamiliar", "3", "FichaASECustomID", "ase-" + aluno.ID), cookie: cookie, contentType: "multipart/form-data; boundary=" + boundary));
            // The answer's text is the assertion message, so a failure shows the server's errors.
            Assert.True((bool)ok["Ok"], ok.ToString());
            var ficha = App.DB2.Query<DOCandidaturaFicha>().Where("refUtilizador = @ID").Parameters(new { aluno.ID }).Single();
            Assert.Equal(3, App.DB2.FindByReference<DOCandidaturaFichaASE>("refCandidaturaFicha", ficha.ID).Single().NumeroElementosAgregadoFamiliar);
            // The file's history holds one row in state Extra, while the listing later reports the
            // application as Submetida.
            Assert.Equal(EstadoCandidaturaFichaTipos.Extra, App.DB2.FindByReference<DOCandidaturaFichaHistorico>("refCandidaturaFicha", ficha.ID).Single().Estado);

            var documento = Rows(_site.Get("/Candidaturas/GetDocumentosCandidatura?idCandidatura=" + aberta.ID, cookie: cookie)).Single();
            var download = _site.Get("/Candidaturas/DownloadDocumentoCandidatura?NomeFicheiro=" + (string)documento["Ficheiro"], cookie: cookie);
            Assert.Equal("Declaração", download.Body.Trim());
            DOUtilizador outro;
            // A second student asking for the same file name gets 404.
            Assert.Equal(404, _site.Get("/Candidaturas/DownloadDocumentoCandidatura?NomeFicheiro=" + (string)documento["Ficheiro"], cookie: Aluno("4646", out outro)).Status);
            Assert.Contains("sg-grid-documentos-candidatura", _site.Get("/Candidaturas/DocumentosCandidatura?idCandidatura=" + aberta.ID, cookie: cookie).Body);
            Assert.Equal((int)EstadoCandidaturaFichaTipos.Submetida, (int)Rows(_site.Get("/Candidaturas/GetCandidaturasDisponiveis?page=1&pageSize=100", cookie: cookie)).Single(c => (long)c["ID"] == aberta.ID)["Estado"]);

            // The TE window is today only. TipoTransporte Outro without OutroTransporte is
            // refused, and with it accepted.
            var te = new DOCandidatura { Nome = "TE " + aluno.ID, Tipo = CandidaturaTipos.TE, Inicio = DateTime.Today, Fim = DateTime.Today };
            Assert.True(App.DB2.Insert(te).Ok);
            Assert.False((bool)Json(_site.Post("/Candidaturas/SubmeterCandidaturaTE", "Nome=Aluno&refCandidatura=" + te.ID + "&refUtilizador=" + aluno.ID + "&CandidaturaTE.TipoTransporte=Outro", cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Candidaturas/SubmeterCandidaturaTE", "Nome=Aluno&refCandidatura=" + te.ID + "&refUtilizador=" + aluno.ID + "&CandidaturaTE.TipoTransporte=Outro&CandidaturaTE.OutroTransporte=Bicicleta", cookie: cookie))["Ok"]);
            Assert.Contains("sg-tabstrip-candidaturas", _site.Get("/Candidaturas/Index", cookie: cookie).Body);
            Assert.Contains("sg-grid-candidaturas-disponiveis", _site.Get("/Candidaturas/IndexAAAF", ajax: true, cookie: cookie).Body);
        }

        /// <summary>
        /// Enrolment holds each period's price against the account balance. It refuses a set that
        /// includes a period already running and a set of three periods of another activity.
        /// </summary>
        [Fact]
        public void ActivityEnrolmentsHoldTheirPriceOnTheBalanceAndRefuseLateOrUnpaidPeriods()
        {
            DOUtilizador aluno;
            var cookie = Aluno("5656", out aluno);
            Matricula(aluno);
            // The account is created if missing, and a -30 movement is put on its plan before any
            // enrolment.
            var conta = aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Valor = -30, Data = DateTime.Now }).Ok);
            // PrecoBase 10 is the amount each selected period moves on the balance, as the 10 → 20
            // step below shows.
            var produto = new DOProduto { Descricao = "Natação", PrecoBase = 10 };
            Assert.True(App.DB2.Insert(produto).Ok);
            var atividade = new DOAFAtividade { Nome = "Natação " + aluno.ID, refProduto = produto.ID, Inicio = DateTime.Today.AddDays(-1), Fim = DateTime.Today.AddDays(60) };
            Assert.True(App.DB2.Insert(atividade).Ok);
            // periodo(d) inserts a seven-day period starting d days from today, with Ordem d.
            Func<int, DOAFAtividadePeriodos> periodo = dias =>
            {
                var p = new DOAFAtividadePeriodos { refAFAtividade = atividade.ID, Nome = "Período " + dias, Ordem = dias, DiaInicio = DateTime.Today.AddDays(dias), DiaFim = DateTime.Today.AddDays(dias + 6) };
                Assert.True(App.DB2.Insert(p).Ok);
                return p;
            };
            // p1 starts in 10 days, p2 in 20, and hoje starts today, so it is already under way.
            var p1 = periodo(10); var p2 = periodo(20); var hoje = periodo(0);
            // escolha builds the URL-escaped JSON list of p1, p2 and hoje in that order, with
            // Selected taken from s by position.
            Func<bool[], string> escolha = s => Uri.EscapeDataString(new JArray(new[] { p1, p2, hoje }.Select((p, i) => new JObject { { "ID", p.ID }, { "refAFAtividade", atividade.ID }, { "Nome", p.Nome }, { "Selected", s[i] } })).ToString());

            Assert.Contains(Rows(_site.Get("/Candidaturas/GetAFAtividadesDisponiveis?page=1&pageSize=100", cookie: cookie)), a => (long)a["ID"] == atividade.ID && (bool)a["IsNovaInscricao"]);
            Assert.Contains(System.Web.HttpUtility.HtmlEncode(atividade.Nome), _site.Get("/Candidaturas/CandidaturaAFAtividade?refAFAtividade=" + atividade.ID, cookie: cookie).Body);
            // Including today's period makes the whole submission fail.
            Assert.False((bool)Json(_site.Post("/Candidaturas/SubmeterCandidaturaAtividade", "formData=" + escolha(new[] { true, false, true }), cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/Candidaturas/SubmeterCandidaturaAtividade", "formData=" + escolha(new[] { true, true, false }), cookie: cookie))["Ok"]);
            Assert.Equal(10, aluno.GetSaldoNormal());
            var periodos = Rows(_site.Get("/Candidaturas/GetAFAtividadesPeriodos?refAFAtividade=" + atividade.ID, cookie: cookie));
            // Periods come back in Ordem order (hoje 0, p1 10, p2 20), hence false, true, true and
            // not the order sent.
            Assert.Equal(new[] { false, true, true }, periodos.Select(p => (bool)p["Selected"]));

            // Dropping p2 releases one price: the balance goes from 10 to 20, and one period
            // remains enrolled.
            Assert.True((bool)Json(_site.Post("/Candidaturas/AtualizarCandidaturaAtividade", "periodos=" + escolha(new[] { true, false, false }), cookie: cookie))["Ok"]);
            Assert.Equal(20, aluno.GetSaldoNormal());
            Assert.Equal(1, DOAFAtividadePeriodos.GetByAtividadeAndUtilizador(atividade.ID, aluno.ID).Count());

            var cara = new DOAFAtividade { Nome = "Equitação", refProduto = produto.ID, Inicio = DateTime.Today, Fim = DateTime.Today.AddDays(60) };
            Assert.True(App.DB2.Insert(cara).Ok);
            // Three periods of a second activity starting in 10, 20 and 30 days.
            var periodosCaros = Enumerable.Range(1, 3).Select(i => { var p = new DOAFAtividadePeriodos { refAFAtividade = cara.ID, Nome = "P" + i, DiaInicio = DateTime.Today.AddDays(10 * i) }; Assert.True(App.DB2.Insert(p).Ok); return p; }).ToList();
            var todos = Uri.EscapeDataString(new JArray(periodosCaros.Select(p => new JObject { { "ID", p.ID }, { "refAFAtividade", cara.ID }, { "Selected", true } })).ToString());
            // Selecting all three periods at once is refused.
            Assert.False((bool)Json(_site.Post("/Candidaturas/SubmeterCandidaturaAtividade", "formData=" + todos, cookie: cookie))["Ok"]);
        }
    }
}
