/*
 * Exercises the gatehouse panels of the portal end to end. Each fact builds its own rows through
 * App.DB2, signs in as the gatehouse operator with Porteiro, calls the panel's actions over HTTP,
 * and then reads the database back to check what they stored or changed. Acesso records an access
 * at a gate and LocalDoPosto ties the workstation to that gate's place, so workstation-filtered
 * lists can find the rows. Abre only asserts that a page renders, and Valor reduces a JSON result
 * to 'Ok' or its message. HubTests.Portao supplies a gate with its point, place, workstation,
 * pupil and card; HubTests.Parametro, held in a using block, points the forms at the gate's manual
 * access point while the block runs.
 */
using System;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Xunit;

namespace SIGE.Tests.Portal
{
    /// <summary>The gatehouse's other panels: histories, who is inside, escorted exits, card replacement, visitors,
    /// meetings and early release.</summary>
    public partial class PorteiroTests
    {
        /// <summary>
        /// Inserts a valid (AccessValidation.OK) access for the gate, by default for the gate's
        /// pupil at the current moment, with Data and Hora set to the same instant. It is tied to
        /// the gate's point and place, so panels filtering by workstation or place see it. Returns
        /// the inserted row carrying its new ID.
        /// </summary>
        static DOUtilizadorAcesso Acesso(HubTests.Portao portao, AcessoTipos sentido, long? utilizador = null, DateTime? quando = null)
        {
            var acesso = new DOUtilizadorAcesso { refUtilizador = utilizador ?? portao.Aluno.ID, Data = quando ?? DateTime.Now, Hora = quando ?? DateTime.Now, InOut = sentido, TipoAcesso = AccessValidation.OK, refPontoAcesso = portao.Ponto.ID, refLocal = portao.Local.ID };
            Assert.True(App.DB2.Insert(acesso).Ok);
            return acesso;
        }

        /// <summary>The workstation's place (corPostoDadosExtra) is the gate's.</summary>
        static void LocalDoPosto(HubTests.Portao portao)
        {
            // Without this row the workstation has no place, so entries at the gate's place would
            // not count as being at this workstation.
            Assert.True(App.DB2.Insert(new DOPostoDadosExtra { refPosto = portao.Posto.ID, refLocal = portao.Local.ID }).Ok);
        }

        /// <summary>The panel's page renders (else its error's text).</summary>
        void Abre(string url, string cookie)
        {
            // Returns at once on 200; otherwise the answer goes through Parse before the status
            // assertion fails the test.
            var resposta = Get(url, cookie);
            if (resposta.Status == 200) return;
            Parse(url, resposta);
            Assert.Equal(200, resposta.Status);
        }

        /// <summary>
        /// Reduces an action's result to one string for comparison: 'Ok' when Ok is true, else the
        /// Message text.
        /// </summary>
        static string Valor(JToken resultado) { return (bool)resultado["Ok"] ? "Ok" : (string)resultado["Message"]; }

        [Fact]
        public void TheHistoryShowsAnAccessAtThisWorkstationsPointsItsUsersCardAndYearFlagsAndSetsItsPlate()
        {
            var portao = new HubTests.Portao();
            // The second gate belongs to another workstation, so its access falls outside this
            // operator's view.
            var outro = new HubTests.Portao();
            // Sets the pupil's lunch and escorted-exit year flags, so GetInfoUtilizador has true
            // values to report.
            App.DB2.UpdateProperties<DOUtilizadorAnoLectivo>(new { AcessoAlmoco = true, SaidaAcompanhado = true }, "refUtilizador = " + portao.Aluno.ID);
            var acesso = Acesso(portao, AcessoTipos.Entrada);
            var alheio = Acesso(outro, AcessoTipos.Entrada, outro.Aluno.ID);
            var cookie = Porteiro(portao);
            Abre("WizardHistoricoDeAcessos/Index", cookie);

            var info = Json("WizardHistoricoDeAcessos/GetInfoAcesso?ID=" + acesso.ID, cookie);
            Assert.Equal(portao.Aluno.Nome, (string)info["Value"]["Name"]);
            Assert.Equal(portao.Ponto.Nome, (string)info["Value"]["PontoAcesso"]);
            // An access at the other gate's point is not found from this workstation and answers
            // 'user not found'.
            Assert.Equal("Utilizador não encontrado", (string)Json("WizardHistoricoDeAcessos/GetInfoAcesso?ID=" + alheio.ID, cookie)["Message"]);

            // The ID returned here is the access ID passed as AcessoID, not the user's ID.
            var utilizador = Json("WizardHistoricoDeAcessos/GetInfoUtilizador?ID=" + portao.Aluno.ID + "&AcessoID=" + acesso.ID, cookie)["Value"];
            Assert.Equal(portao.Cartao.CardNumber, (long)utilizador["CardNumber"]);
            Assert.Equal(acesso.ID, (long)utilizador["ID"]);
            Assert.Equal(portao.Local.Nome, (string)utilizador["Local"]);
            Assert.True((bool)utilizador["AcessoAlmoco"] && (bool)utilizador["SaidaAcompanhado"] && (bool)utilizador["IsAluno"]);
            DOUtilizador semAno;
            var antigo = HubTests.Portao.Utilizador(out semAno, false);
            // This user gets two voided cards, one expired 30 days ago and one yesterday; the info
            // must show the later one, antigo.CardNumber + 1.
            App.DB2.UpdateProperties<DOCartao>(new { Estado = (int)CartaoEstados.Anulado, DataValidade = DateTime.Today.AddDays(-30) }, antigo.ID);
            var recente = new DOCartao { refUtilizador = semAno.ID, CardNumber = antigo.CardNumber + 1, Estado = CartaoEstados.Anulado, DataValidade = DateTime.Today.AddDays(-1) };
            Assert.True(App.DB2.Insert(recente).Ok);
            // As a teacher, the user is no pupil, has no lunch access and has no class list
            // (Turmas is null).
            App.DB2.UpdateProperties<DOUtilizador>(new { Tipo = (int)UtilizadorGrupoTipos.Docente }, semAno.ID);
            var docente = Json("WizardHistoricoDeAcessos/GetInfoUtilizador?ID=" + semAno.ID, cookie)["Value"];
            Assert.Equal(recente.CardNumber, (long)docente["CardNumber"]);
            Assert.False((bool)docente["AcessoAlmoco"] || (bool)docente["IsAluno"]);
            Assert.Null((string)docente["Turmas"]);

            // Submeter stores a licence plate for an access. A second submit for the same access
            // overwrites the first, leaving one info row holding the latest plate.
            Func<string, JToken> submete = form => Post("WizardHistoricoDeAcessos/Submeter", form, cookie);
            Assert.True((bool)submete("ID=" + acesso.ID + "&Matricula=AA-11-BB")["Ok"]);
            Assert.True((bool)submete("ID=" + acesso.ID + "&Matricula=CC-22-DD")["Ok"]);
            Assert.Equal("CC-22-DD", DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(acesso.ID).Matricula);
            Assert.Single(App.DB2.Query<DOUtilizadorAcessoInfo>().Where("refUtilizadorAcesso = @ID").Parameters(new { ID = acesso.ID }).ToList());
            // An ID of 0, and an empty plate for the other gate's access, both still answer Ok; in
            // the latter case no info row is created.
            Assert.True((bool)submete("ID=0&Matricula=EE-33-FF")["Ok"]);
            Assert.True((bool)submete("ID=" + alheio.ID + "&Matricula=")["Ok"]);
            Assert.Null(DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(alheio.ID));
        }

        [Fact]
        public void TheConsultAndScheduleFormsFindTheirUserAndAskForOneAndTheAlertsFormOpens()
        {
            var portao = new HubTests.Portao();
            var cookie = Porteiro(portao);
            // The pupil's name is URL-encoded once and reused as the search text for both forms'
            // user grids.
            var nome = HttpUtility.UrlEncode(portao.Aluno.Nome);
            foreach (var form in new[] { "WizardConsultaDeAcessos/Index", "WizardConsultarHorario/Index", "WizardHistoricoAlertas/Index" })
                Abre(form, cookie);
            Assert.Equal(portao.Cartao.CardNumber, (long)Json("WizardConsultaDeAcessos/Utilizadores_Read?nomeOuCartaoOuProcesso=" + nome, cookie)["Data"].Single()["NumCartao"]);
            Assert.Equal(portao.Aluno.Nome, (string)Json("WizardConsultaDeAcessos/UtilizadorSelecionado_Info?uid=" + portao.Aluno.ID, cookie)["Name"]);
            // The unknown uid 0 answers an empty name rather than an error.
            Assert.Equal("", (string)Json("WizardConsultaDeAcessos/UtilizadorSelecionado_Info?uid=0", cookie)["Name"]);
            Assert.Equal(portao.Aluno.ID, (long)Json("WizardConsultarHorario/Utilizadores_Read?nomeOuCartaoOuProcesso=" + nome, cookie)["Data"].Single()["ID"]);
            // Validar answers plain text rather than JSON: a refusal for user 0 and 'OK' for a
            // real user.
            Assert.Equal("Tem de escolher um utilizador", _site.Post("/Apps/WizardConsultarHorario/Validar", "WizardUserId=0", cookie: cookie).Body);
            Assert.Equal("OK", _site.Post("/Apps/WizardConsultarHorario/Validar", "WizardUserId=" + portao.Aluno.ID, cookie: cookie).Body);
        }

        [Fact]
        public void TheTimetableStepListsTheUsersWeekOfLessonsWithTheirRoomsElseNone()
        {
            var portao = new HubTests.Portao();
            var ano = HubTests.Portao.AnoLectivo();
            // Gives the school year start and end dates six months either side of today when
            // either date is missing.
            if (ano.Inicio == null || ano.Fim == null)
                App.DB2.UpdateProperties<DOAnoLectivo>(new { Inicio = DateTime.Today.AddMonths(-6), Fim = DateTime.Today.AddMonths(6) }, ano.ID);
            var disciplina = new DODisciplina { Nome = HubTests.Nome("Fisica") };
            var sala = new DOSala { Nome = HubTests.Nome("Sala") };
            Assert.True(App.DB2.Insert(disciplina).Ok && App.DB2.Insert(sala).Ok);
            // A Wednesday lesson from 09:00 to 10:30 (10.5 hours after midnight), linked to one
            // room through DOHorarioSala.
            var aula = new DOHorario { refUtilizador = portao.Aluno.ID, refDisciplina = disciplina.ID, DiaDaSemana = DayOfWeek.Wednesday, Inicio = DateTime.Today.AddHours(9), Fim = DateTime.Today.AddHours(10.5) };
            Assert.True(App.DB2.Insert(aula).Ok);
            Assert.True(App.DB2.Insert(new DOHorarioSala { refHorario = aula.ID, refSala = sala.ID }).Ok);
            DOUtilizador semAulas;
            // A second user with no lessons, used to check the grid's empty state.
            HubTests.Portao.Utilizador(out semAulas);
            var cookie = Porteiro(portao);
            // The timetable wizard page embeds the grid's URL, which is then requested directly.
            Assert.Contains("/Apps/Grids/HorarioUtilizador", Get("WizardConsultarHorario/Index", cookie).Body);
            var horario = Get("Grids/HorarioUtilizador?userId=" + portao.Aluno.ID, cookie).Body;
            // The grid shows the Portuguese weekday name, both times, the subject and the room.
            foreach (var texto in new[] { "quarta-feira", "09:00", "10:30", disciplina.Nome, sala.Nome })
                Assert.Contains(texto, horario);
            Assert.DoesNotContain("Nenhum registo encontrado", horario);
            // A user with no lessons gets the grid's empty-state text.
            Assert.Contains("Nenhum registo encontrado", Get("Grids/HorarioUtilizador?userId=" + semAulas.ID, cookie).Body);
        }

        [Fact]
        public void WhoIsInsideIsEachUsersLastEntryAtEachPlaceByGroupClassAndText()
        {
            var portao = new HubTests.Portao();
            var outro = new HubTests.Portao();
            DOUtilizador saiu;
            HubTests.Portao.Utilizador(out saiu);
            // The pupil entered this gate five minutes ago and later entered the other gate, so
            // the pupil counts as inside at both places.
            Acesso(portao, AcessoTipos.Entrada, quando: DateTime.Now.AddMinutes(-5));
            Acesso(outro, AcessoTipos.Entrada, portao.Aluno.ID);
            // This user entered and then left, so their last movement is an exit and they are not
            // listed.
            Acesso(portao, AcessoTipos.Entrada, saiu.ID, DateTime.Now.AddMinutes(-5));
            Acesso(portao, AcessoTipos.Saida, saiu.ID);
            var turma = new DOTurma { Nome = HubTests.Nome("T"), Ano = "6", refAnoLectivo = HubTests.Portao.AnoLectivo().ID };
            Assert.True(App.DB2.Insert(turma).Ok);
            App.DB2.UpdateProperties<DOUtilizadorAnoLectivo>(new { refTurma = turma.ID }, "refUtilizador = " + portao.Aluno.ID);
            var cookie = Porteiro(portao);
            // Reads the inside list with the given query filters and returns its Data rows.
            Func<string, JArray> dentro = filtro => (JArray)Json("WizardUtlizadoresDentro/Read?" + filtro, cookie)["Data"];

            var aluno = dentro("search=" + HttpUtility.UrlEncode(portao.Aluno.Nome));
            // Both place names must appear; each side is sorted first because the row order is not
            // fixed.
            Assert.Equal(new[] { portao.Local.Nome, outro.Local.Nome }.OrderBy(l => l), aluno.Select(a => (string)a["Local"]).OrderBy(l => l));
            Assert.Empty(dentro("search=" + HttpUtility.UrlEncode(saiu.Nome)));
            // Filtering by class returns two rows: the pupil's last entry at each of the two
            // places.
            Assert.Equal(2, dentro("turmaID=" + turma.ID).Count);
            // The class and text filters combine, and the user who left is not in the class, so
            // nothing comes back.
            Assert.Empty(dentro("turmaID=" + turma.ID + "&search=" + HttpUtility.UrlEncode(saiu.Nome)));
        }

        [Fact]
        public void TheEscortedExitFormsListEscortsAndPupilsThoseNotCalledFirstAndTodaysOpenCalls()
        {
            var portao = new HubTests.Portao();
            DOUtilizador acompanhante, chamado;
            HubTests.Portao.Utilizador(out acompanhante);
            HubTests.Portao.Utilizador(out chamado);
            // Prefixing 'A' pulls the called pupil towards the front of a name sort, yet the
            // expected order still puts it last, behind the pupil with no open call.
            App.DB2.UpdateProperties<DOUtilizador>(new { Nome = "A" + chamado.Nome }, chamado.ID);
            foreach (var pupilo in new[] { portao.Aluno.ID, chamado.ID })
                Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = acompanhante.ID, refUtilizadorAcompanhado = pupilo, Parentesco = "Pai" }).Ok);
            // One open call for the second pupil, plus a finished call (Finalizado = 1) for the
            // gate's pupil.
            var chamada = new DOChamadaAcompanhantes { refAcompanhado = chamado.ID, refAcompanhante = acompanhante.ID, DataChamada = DateTime.Now };
            Assert.True(App.DB2.Insert(chamada).Ok);
            Assert.True(App.DB2.Insert(new DOChamadaAcompanhantes { refAcompanhado = portao.Aluno.ID, refAcompanhante = acompanhante.ID, DataChamada = DateTime.Now, Finalizado = 1 }).Ok);
            var cookie = Porteiro(portao);

            Abre("WizardSaidaAcompanhada/Index", cookie);
            Assert.Contains(portao.Aluno.Nome, Get("WizardSaidaAcompanhada/IndexAutomatico?ID=" + acompanhante.ID, cookie).Body);
            Assert.Contains(acompanhante.Nome, Get("WizardSaidaAcompanhada/IndexAutomaticoAcompanhados?ID=" + portao.Aluno.ID, cookie).Body);
            var pupilos = Json("WizardSaidaAcompanhada/AcompanhadosByAcompanhanteID_Read?id=" + acompanhante.ID, cookie);
            // Pupils without an open call come first, and Index numbers the rows in that order
            // from 0.
            Assert.Equal(new[] { portao.Aluno.ID, chamado.ID }, pupilos.Select(p => (long)p["ID"]));
            Assert.Equal(new[] { 0, 1 }, pupilos.Select(p => (int)p["Index"]));
            Assert.True((bool)pupilos[1]["EmChamada"]);
            Assert.Equal("Pai", (string)Json("WizardSaidaAcompanhada/AcompanhantesByAcompanhadoID_Read?id=" + portao.Aluno.ID, cookie).Single()["Parentesco"]);
            Assert.Contains((JArray)Json("WizardSaidaAcompanhada/GetChamadaAcompanhantes_read", cookie)["Data"], c => (long)c["ID"] == chamada.ID);
            // Pending calls include the open one and leave out the finished one.
            var pendentes = (JArray)Post("Grids/AcompanhadosPendentes", "", cookie)["Data"];
            Assert.Contains(pendentes, c => (long)c["ID"] == chamada.ID);
            Assert.DoesNotContain(pendentes, c => (long)c["refAcompanhado"] == portao.Aluno.ID);
            Assert.Equal(portao.Aluno.ID, (long)((JArray)Post("Grids/GridProcuraAcompanhados_Read", "nomeOuCartaoOuProcesso=" + HttpUtility.UrlEncode(portao.Aluno.Nome), cookie)["Data"]).Single()["ID"]);
            Assert.Equal(acompanhante.ID, (long)((JArray)Post("Grids/GridProcuraAcompanhantes_Read", "nomeOuCartaoOuProcesso=" + HttpUtility.UrlEncode(acompanhante.Nome), cookie)["Data"]).Single()["ID"]);
            foreach (var grelha in new[] { "GridProcuraAcompanhados", "GridProcuraAcompanhantes" })
                Abre("Grids/" + grelha, cookie);
        }

        [Fact]
        public void AnEscortedMovementRecordsOneAccessPerPupilByThePathAndTheWordOfItsButton()
        {
            var portao = new HubTests.Portao();
            DOUtilizador acompanhante, irmao;
            HubTests.Portao.Utilizador(out acompanhante);
            HubTests.Portao.Utilizador(out irmao);
            var cookie = Porteiro(portao);
            Func<string, JToken> submete = form => Post("WizardSaidaAcompanhada/ValidarSubmeter", form, cookie);
            // Points the escorted-exit form at this gate's point while the block runs.
            using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
            {
                // Path 1 goes from one escort to the chosen pupils and records one access per
                // pupil, so two IDs give two rows. 'Sa%C3%ADda' is 'Saída' URL-encoded, and that
                // button word sets the direction to S.
                var dois = submete("SelectedPath=1&WizardUserAcompanhanteId=" + acompanhante.ID + "&SelectedAcompanhadosIDs=" + portao.Aluno.ID + "&SelectedAcompanhadosIDs=" + irmao.ID + "&direction=Sa%C3%ADda");
                Assert.True((bool)dois["Ok"]);
                Assert.Equal(new[] { "S", "S" }, dois["Value"].Select(a => (string)a["direction"]));
                var saida = App.DB2.FindByKey<DOUtilizadorAcesso>((long)dois["Value"][1]["ID"]);
                Assert.Equal(irmao.ID, saida.refUtilizador);
                // Each access is manual, and its note is the escort's name after an
                // 'Acompanhante-' prefix.
                Assert.Equal("Acompanhante-" + acompanhante.Nome, saida.Obs);
                Assert.True(saida.Manual.Value);

                // Path 2 goes from one pupil to escorts and records a single access, the pupil's,
                // with direction E taken from the lower-case word 'entrada'.
                var um = submete("SelectedPath=2&WizardUserAcompanhadoId=" + portao.Aluno.ID + "&SelectedAcompanhantesIDs=" + acompanhante.ID + "&SelectedAcompanhantesIDs=" + irmao.ID + "&direction=entrada");
                Assert.Equal("E", (string)um["Value"].Single()["direction"]);
                Assert.Equal(AcessoTipos.Entrada, App.DB2.FindByKey<DOUtilizadorAcesso>((long)um["Value"][0]["ID"]).InOut);
                // An unknown direction word gets the same answer as an unknown path.
                Assert.Equal("Wizard path not found.", Valor(submete("SelectedPath=2&WizardUserAcompanhadoId=" + portao.Aluno.ID + "&SelectedAcompanhantesIDs=1&direction=Outra")));
                // Path 1 with escort 0 is refused with the choose-a-user message.
                Assert.Equal("Tem de escolher um utilizador", Valor(submete("SelectedPath=1&WizardUserAcompanhanteId=0&SelectedAcompanhadosIDs=1&direction=Entrada")));
            }
        }

        [Fact]
        public void AnEscortCallsPupilsWhoEnteredThisWorkstationsPlaceAndAPupilCallsEscortsUnchecked()
        {
            var portao = new HubTests.Portao();
            // Ties the workstation to the gate's place, so the pupil's entry below counts as an
            // entry at this workstation's place.
            LocalDoPosto(portao);
            DOUtilizador acompanhante, fora;
            HubTests.Portao.Utilizador(out acompanhante);
            HubTests.Portao.Utilizador(out fora);
            Acesso(portao, AcessoTipos.Entrada);
            // A per-workstation VisualizaTodasSalas = True setting; the finally block deletes it
            // so it cannot affect other facts.
            var todasSalas = new DOConfigParam { Chave = "VisualizaTodasSalas", Valor = "True", refPosto = portao.Posto.ID };
            Assert.True(App.DB2.Insert(todasSalas).Ok);
            var cookie = Porteiro(portao);
            try
            {
                using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
                {
                    // A call needs at least one pupil, and a pupil with no entry is refused with
                    // no call opened for them.
                    Assert.Equal("Não selecionou nenhum acompanhado", Valor(Post("WizardSaidaAcompanhada/Chamar", "refAcompanhante=" + acompanhante.ID, cookie)));
                    Assert.Equal("O utilizador não deu entrada", Valor(Post("WizardSaidaAcompanhada/Chamar", "refAcompanhante=" + acompanhante.ID + "&refAcompanhados=" + fora.ID, cookie)));
                    Assert.False(DOChamadaAcompanhantes.ChamadaAtiva(fora.ID));
                    // The answer lists the workstations to notify, including this one, and the
                    // stored open call records the gate's point.
                    var chamados = Post("WizardSaidaAcompanhada/Chamar", "refAcompanhante=" + acompanhante.ID + "&refAcompanhados=" + portao.Aluno.ID, cookie);
                    Assert.Contains(chamados["Value"], c => (long)c["PostoID"] == portao.Posto.ID);
                    var chamada = App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhado = @ID and Finalizado = 0").Parameters(new { ID = portao.Aluno.ID }).FirstOrDefault();
                    Assert.Equal(portao.Ponto.ID, chamada.refAcessoPonto);
                    // Calling escorts from a pupil needs at least one escort but does not check
                    // for an entry, so the pupil with no entry still gets an active call.
                    Assert.Equal("Não selecionou nenhum acompanhante", Valor(Post("WizardSaidaAcompanhada/ChamarAcompanhantes", "refAcompanhado=" + fora.ID, cookie)));
                    Assert.True((bool)Post("WizardSaidaAcompanhada/ChamarAcompanhantes", "refAcompanhado=" + fora.ID + "&refAcompanhantes=" + acompanhante.ID, cookie)["Ok"]);
                    Assert.True(DOChamadaAcompanhantes.ChamadaAtiva(fora.ID));
                }
            }
            finally { App.DB2.Delete<DOConfigParam>("ID = @ID", new { ID = todasSalas.ID }); }
        }

        [Fact]
        public void ACardSearchTellsAnEscortFromAPupilAndRefusesAnInvalidCardAnExpiredLinkOrNeither()
        {
            var portao = new HubTests.Portao();
            DOUtilizador acompanhante, expirado, nenhum;
            var cartaoAcompanhante = HubTests.Portao.Utilizador(out acompanhante);
            var cartaoExpirado = HubTests.Portao.Utilizador(out expirado);
            var cartaoNenhum = HubTests.Portao.Utilizador(out nenhum);
            // One escort link with no end date, and one whose DataValidade ended yesterday.
            Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = acompanhante.ID, refUtilizadorAcompanhado = portao.Aluno.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = expirado.ID, refUtilizadorAcompanhado = portao.Aluno.ID, DataValidade = DateTime.Today.AddDays(-1) }).Ok);
            var cookie = Porteiro(portao);
            // Posts a card number to the search; a null number would post an empty field.
            Func<long?, JToken> pesquisa = numero => Post("WizardSaidaAcompanhada/PesquisaCartao", "numeroCartao=" + numero, cookie);

            // Card number 1 matches no valid card.
            Assert.Equal("Não foi encontrado um cartão válido", Valor(pesquisa(1)));
            // An escort's card answers IsAcompanhante true with the escort's name, while a pupil's
            // card answers false with the pupil's user ID.
            var escolta = pesquisa(cartaoAcompanhante.CardNumber)["Value"];
            Assert.True((bool)escolta["IsAcompanhante"]);
            Assert.Equal(acompanhante.Nome, (string)escolta["Nome"]);
            var pupilo = pesquisa(portao.Cartao.CardNumber)["Value"];
            Assert.False((bool)pupilo["IsAcompanhante"]);
            Assert.Equal(portao.Aluno.ID, (long)pupilo["IdUtilizador"]);
            // This user's only link has expired, so the search refuses it; a user with no link at
            // all gets a different message.
            Assert.Equal("A validade do acesso acompanhado está expirada", Valor(pesquisa(cartaoExpirado.CardNumber)));
            Assert.Equal("Não é nem acompanhado nem acompanhante", Valor(pesquisa(cartaoNenhum.CardNumber)));
        }

        [Fact]
        public void TheOperatorEndsCallsByTheirIdsOrTheirPupilsAndIsToldTheirWorkstations()
        {
            var portao = new HubTests.Portao();
            DOUtilizador acompanhante, outro;
            HubTests.Portao.Utilizador(out acompanhante);
            HubTests.Portao.Utilizador(out outro);
            // The same per-workstation setting as in the calling test, again removed in finally.
            var todasSalas = new DOConfigParam { Chave = "VisualizaTodasSalas", Valor = "True", refPosto = portao.Posto.ID };
            Assert.True(App.DB2.Insert(todasSalas).Ok);
            // Two open calls by the same escort, one for each pupil.
            var chamadas = new[] { portao.Aluno.ID, outro.ID }.Select(a => new DOChamadaAcompanhantes { refAcompanhado = a, refAcompanhante = acompanhante.ID, DataChamada = DateTime.Now }).ToList();
            chamadas.ForEach(c => Assert.True(App.DB2.Insert(c).Ok));
            var cookie = Porteiro(portao);
            try
            {
                // DarSaida ends calls by their IDs and answers, per workstation, which call ended;
                // this first request sends notifyHub=false.
                var postos = Post("ChamadaAcompanhada/DarSaida", "ids=" + chamadas[0].ID + "&notifyHub=false", cookie)["Value"];
                Assert.Contains(postos, p => (long)p["PostoID"] == portao.Posto.ID && (long)p["ChamadaID"] == chamadas[0].ID);
                // The ended call has Finalizado = 1 and an exit time set.
                var fechada = App.DB2.FindByKey<DOChamadaAcompanhantes>(chamadas[0].ID);
                Assert.Equal(1, fechada.Finalizado);
                Assert.NotNull(fechada.DataSaida);
                // Ending the same call again answers an empty list, because a finished call is no
                // longer open.
                Assert.Empty(Post("ChamadaAcompanhada/DarSaida", "ids=" + chamadas[0].ID, cookie)["Value"]);
                // DarSaidaPesquisaUtilizadores takes pupil IDs instead of call IDs and ends those
                // pupils' open calls.
                Assert.Contains(Post("ChamadaAcompanhada/DarSaidaPesquisaUtilizadores", "ids=" + outro.ID, cookie)["Value"], p => (long)p["ChamadaID"] == chamadas[1].ID);
                Assert.False(DOChamadaAcompanhantes.ChamadaAtiva(outro.ID));
            }
            finally { App.DB2.Delete<DOConfigParam>("ID = @ID", new { ID = todasSalas.ID }); }
        }

        [Fact]
        public void ACardIsReplacedByATemporaryOneForAReasonAndReturnedWhichReactivatesTheUsersOwn()
        {
            var portao = new HubTests.Portao();
            // An active, unassigned visitor card with a random number of 100000000 or more, to be
            // lent as the temporary card.
            var temporario = new DOCartao { CardNumber = new Random().Next(100000000, int.MaxValue), Tipo = CartaoTipos.Visitante, Estado = CartaoEstados.Activo };
            Assert.True(App.DB2.Insert(temporario).Ok);
            var motivo = new DOMotivo { Nome = HubTests.Nome("Perdido") };
            Assert.True(App.DB2.Insert(motivo).Ok);
            var cookie = Porteiro(portao);
            Func<string, JToken> valida = form => Post("WizardSubstituirCartao/Validar", form, cookie);
            // Counts the temporary cards the pupil holds; the response body is a bare integer.
            Func<int> temporarios = () => int.Parse(Get("WizardSubstituirCartao/getCartoesDeSubstituicao_Counter?uid=" + portao.Aluno.ID, cookie).Body);

            Abre("WizardSubstituirCartao/Index", cookie);
            Assert.Equal(portao.Aluno.ID, (long)Json("WizardSubstituirCartao/Utilizadores_Read?nomeOuCartaoOuProcesso=" + portao.Cartao.CardNumber, cookie)["Data"].Single()["ID"]);
            var escolhido = Json("WizardSubstituirCartao/UtilizadorSelecionado_Info?uid=" + portao.Aluno.ID + "&card=" + portao.Cartao.CardNumber, cookie);
            Assert.Equal(portao.Aluno.Nome, (string)escolhido["Name"]);
            Assert.Equal(portao.Cartao.CardNumber, (long)escolhido["CardNumber"]);
            Assert.Equal(0, temporarios());

            // A user ID of 0, a missing new card and the unknown 'Trocar' command each get their
            // own refusal.
            Assert.Equal("Tem de escolher um utilizador", Valor(valida("WizardUserId=0&NewCardNumber=1&command=Atribuir")));
            Assert.Equal("Tem de escolher um cartão", Valor(valida("WizardUserId=" + portao.Aluno.ID + "&CardNumber=" + portao.Cartao.CardNumber + "&command=Atribuir")));
            Assert.Equal("Wizard path not found.", Valor(valida("WizardUserId=" + portao.Aluno.ID + "&NewCardNumber=1&command=Trocar")));
            // (the new card is found by its key)
            Assert.Equal("Ok", Valor(valida("WizardUserId=" + portao.Aluno.ID + "&CardNumber=" + portao.Cartao.CardNumber + "&NewCardNumber=" + temporario.ID + "&refMotivo=" + motivo.ID + "&command=Atribuir")));
            // Atribuir voided the user's own card, stored the reason's name on it, and assigned
            // the temporary card to the user.
            var antigo = App.DB2.FindByKey<DOCartao>(portao.Cartao.ID);
            Assert.Equal(CartaoEstados.Anulado, antigo.Estado);
            Assert.Equal(motivo.Nome, antigo.Motivo);
            Assert.Equal(portao.Aluno.ID, App.DB2.FindByKey<DOCartao>(temporario.ID).refUtilizador);
            Assert.Equal(1, temporarios());

            // Devolver frees the temporary card and reactivates the user's own card, so the count
            // drops back to 0.
            Assert.Equal("Ok", Valor(valida("WizardUserId=" + portao.Aluno.ID + "&command=Devolver")));
            Assert.Null(App.DB2.FindByKey<DOCartao>(temporario.ID).refUtilizador);
            Assert.Equal(CartaoEstados.Activo, App.DB2.FindByKey<DOCartao>(portao.Cartao.ID).Estado);
            Assert.Equal(0, temporarios());
            // The freed card appears again in the grid of cards to lend, with its key in Value1.
            Assert.Equal(temporario.ID, (long)((JArray)Post("Grids/GridProcuraVisitantesAtribuirCartao_Read", "numCartao=" + temporario.CardNumber, cookie)["Data"]).Single()["Value1"]);
            // A second return has no temporary card left to give back.
            Assert.Equal("O utilizador não tem cartão de substituição", Valor(valida("WizardUserId=" + portao.Aluno.ID + "&command=Devolver")));
        }

        [Fact]
        public void AVisitorIsRegisteredLetInWithOrWithoutALentCardListedInsideAndLetOutFreeingTheCard()
        {
            var portao = new HubTests.Portao();
            LocalDoPosto(portao);
            // A fresh unassigned visitor card to lend during the visit.
            var cartao = new DOCartao { CardNumber = new Random().Next(100000000, int.MaxValue), Tipo = CartaoTipos.Visitante, Estado = CartaoEstados.Activo };
            Assert.True(App.DB2.Insert(cartao).Ok);
            var bi = HubTests.Nome("BI");
            var cookie = Porteiro(portao);
            Func<string, JToken> valida = form => Post("WizardVisitantes/Validar", form, cookie);
            Func<string, string, JArray> grelha = (nome, filtro) => (JArray)Post("Grids/" + nome + "_Read", filtro, cookie)["Data"];
            // The visitor forms use the gate's manual point while the block runs.
            using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
            {
                Abre("WizardVisitantes/Index", cookie);
                // Wizard steps 3, 6, 8 and 9 must each render.
                foreach (var passo in new[] { 3, 6, 8, 9 })
                    Abre("WizardVisitantes/GetWizardStep?step=" + passo, cookie);
                Assert.Equal("false", Get("WizardVisitantes/UtilizadorExiste?BI=" + bi, cookie).Body);
                // Registering requires an identity document number; a name alone is refused.
                Assert.Equal("O visitante não tem documento de identificação", Valor(valida("PathTaken=1&NewVisitor.Nome=Sem+BI")));

                // Path 1 registers the visitor, stored with type Visitante, and records an entry;
                // UtilizadorExiste then answers true for that document number.
                var entrada = valida("PathTaken=1&NewVisitor.Nome=Visita&NewVisitor.NomeCompleto=" + HttpUtility.UrlEncode(bi + " Visita") + "&NewVisitor.BI=" + bi);
                Assert.Equal("E", (string)entrada["Value"]["direction"]);
                Assert.Equal("true", Get("WizardVisitantes/UtilizadorExiste?BI=" + bi, cookie).Body);
                var visitante = App.DB2.Query<DOUtilizador>().Where("BI = @BI").Parameters(new { BI = bi }).FirstOrDefault();
                Assert.Equal(UtilizadorGrupoTipos.Visitante, visitante.Tipo);
                Assert.Equal(bi, (string)Json("WizardVisitantes/VisitanteSelecionado_Info?id=" + visitante.ID, cookie)["BI"]);
                Assert.Equal(visitante.ID, (long)grelha("GridProcuraVisitantes", "nomeOuBI=" + bi).Single()["ID"]);
                Assert.Equal(visitante.ID, (long)grelha("GridProcuraVisitantesDentro", "nomeOuBI=" + bi).Single()["UtilizadorID"]);
                Assert.Equal(cartao.CardNumber, (long)grelha("GridProcuraVisitantesAtribuirCartao", "numCartao=" + cartao.CardNumber).Single()["Value2"]);

                // Path 3 lets the visitor out without a card, after which the visitor no longer
                // appears among those inside.
                Assert.Equal("Ok", Valor(valida("PathTaken=3&VisitorInsideId=" + visitante.ID)));
                Assert.Empty(grelha("GridProcuraVisitantesDentro", "nomeOuBI=" + bi));
                // Path 2 lets the visitor in with the lent card, and the access records that card;
                // repeating it with the same card is refused.
                var comCartao = valida("PathTaken=2&VisitorId=" + visitante.ID + "&UnassignedCardId=" + cartao.ID);
                Assert.Equal(cartao.ID, App.DB2.FindByKey<DOUtilizadorAcesso>((long)comCartao["Value"]["ID"]).refCartao);
                Assert.Equal("O utilizador não tem cartão registado", Valor(valida("PathTaken=2&VisitorId=" + visitante.ID + "&UnassignedCardId=" + cartao.ID)));
                var emprestado = grelha("GridProcuraVisitantesLibertarCartao", "nomeOuCartaoOuProcesso=" + bi).Single();
                Assert.Equal(cartao.ID, (long)emprestado["CartaoID"]);
                // Path 4 lets the visitor out with the lent card, records direction S and frees
                // the card.
                var saida = valida("PathTaken=4&AssignedCardId=" + cartao.ID + "&AssignedCardUserId=" + visitante.ID);
                Assert.Equal("S", (string)saida["Value"]["direction"]);
                Assert.Null(App.DB2.FindByKey<DOCartao>(cartao.ID).refUtilizador);
                // Path 9 is not a wizard path.
                Assert.Equal("Wizard path not found.", Valor(valida("PathTaken=9")));
                foreach (var nome in new[] { "GridProcuraVisitantes", "GridProcuraVisitantesAtribuirCartao", "GridProcuraVisitantesDentro", "GridProcuraVisitantesLibertarCartao" })
                    Abre("Grids/" + nome + "?fieldId=campo", cookie);
            }
        }

        [Fact]
        public void AGuardiansMeetingFromInovarLetsThemInAsAVisitorWithItsQRCodeAndTellsTheClassDirector()
        {
            var portao = new HubTests.Portao();
            var cookie = Porteiro(portao);
            // A random meeting ID, with two neighbours below it, keeps these seeded meetings apart
            // from those of other runs.
            var id = new Random().Next(1000000, int.MaxValue);
            // The NIF is cut to its first 12 characters.
            var nif = HubTests.Nome("NIF").Substring(0, 12);
            // Seeds three meetings through the probe: one notifiable with key K plus the ID, one
            // with notificavel=false, and one with dias=800 that the meetings grid must not list.
            _site.Get("/InovarProbe/Agenda?id=" + id + "&nif=" + nif + "&chave=K" + id);
            _site.Get("/InovarProbe/Agenda?id=" + (id - 1) + "&nif=" + nif + "X&chave=L" + id + "&notificavel=false");
            _site.Get("/InovarProbe/Agenda?id=" + (id - 2) + "&nif=x&chave=M" + id + "&dias=800");

            // (the forms name the gatehouse's manual point)
            using (HubTests.Parametro("PorteiroLocalManual", portao.Ponto.ID.ToString()))
            {
                var reunioes = (JArray)Post("Grids/GridProcuraReunioes_Read", "", cookie)["Data"];
                Assert.Contains(reunioes, r => (long)r["Id"] == id && (string)r["NifEE"] == nif);
                Assert.DoesNotContain(reunioes, r => (long)r["Id"] == id - 2);
                Abre("Grids/GridProcuraReunioes?gridId=g&reuniaoId=r", cookie);
                Abre("WizardReunioes/Index", cookie);
                // Opening the wizard from a QR code sets the page's fromQRCode flag.
                Assert.Contains("var fromQRCode = \"true\"", _site.Post("/Apps/WizardReunioes/IndexFromQRCode", "Id=" + id, cookie: cookie).Body);
                // The selected-meeting info echoes the guardian name that was posted.
                Assert.Equal("Encarregado", (string)Post("WizardReunioes/ReuniaoSelecionada_Info", "Id=" + id + "&NomeEE=Encarregado", cookie)["NomeEE"]);

                Func<string, JToken> valida = form => Post("WizardReunioes/ValidarSubmeter", form, cookie);
                // An ID the probe never seeded is refused as a meeting not found.
                Assert.Equal("Reunião não encontrada no Inovar.", Valor(valida("Id=1&Direction=1&NifEE=1&NomeEE=Ninguem")));
                // Direction=1 lets the guardian in. The access is manual and permitted, is linked
                // to a Visitante user, carries the meeting reason, and keeps the meeting key as QR
                // code JSON with Tipo 1; the probe then confirms the class director was notified.
                var entrada = valida("Id=" + id + "&Direction=1&NifEE=" + nif + "&NomeEE=Encarregado");
                Assert.True((bool)entrada["Value"]["ConseguiuNotificarDT"]);
                Assert.Equal("E", (string)entrada["Value"]["direction"]);
                var acesso = App.DB2.FindByKey<DOUtilizadorAcesso>((long)entrada["Value"]["ID"]);
                Assert.True(acesso.Manual.Value);
                Assert.Equal(AccessValidation.UserPermitted, acesso.TipoAcesso);
                Assert.Equal("Reunião com o diretor de turma", acesso.Motivo);
                Assert.Equal(UtilizadorGrupoTipos.Visitante, DOUtilizador.GetById(acesso.refUtilizador.Value).Tipo);
                Assert.Equal("{\"Tipo\":1,\"Valor\":\"K" + id + "\"}", DOUtilizadorAcessoInfo.GetByUtilizadorAcesso(acesso.ID).QRCode);
                Assert.Equal("True", _site.Get("/InovarProbe/Notificado?id=" + id).Body);

                // With FromQRCode=true the access is not manual, and the meeting seeded as not
                // notifiable leaves the director unnotified with that failure message.
                var semAviso = valida("Id=" + (id - 1) + "&Direction=9&FromQRCode=true&NifEE=" + nif + "X&NomeEE=Outro");
                Assert.False((bool)semAviso["Value"]["ConseguiuNotificarDT"]);
                Assert.Equal("Não foi possível notificar o diretor de turma.", (string)semAviso["Value"]["MensagemNotificacaoDT"]);
                Assert.False(App.DB2.FindByKey<DOUtilizadorAcesso>((long)semAviso["Value"]["ID"]).Manual.Value);
            }
        }

        [Fact]
        public void AClassesEarlyReleaseIsRecordedOnTheDatabasesClockListedTodayAndDeleted()
        {
            var portao = new HubTests.Portao();
            var turma = new DOTurma { Nome = HubTests.Nome("T"), Ano = "9", refAnoLectivo = HubTests.Portao.AnoLectivo().ID };
            Assert.True(App.DB2.Insert(turma).Ok);
            var professor = new DOUtilizador { Nome = HubTests.Nome("Prof"), Tipo = UtilizadorGrupoTipos.Docente };
            Assert.True(App.DB2.Insert(professor).Ok);
            var cookie = Porteiro(portao);
            // Reads today's early releases from the grid.
            Func<JArray> hoje = () => (JArray)Post("Grids/GridUltimoTempo_Read", "", cookie)["Data"];

            Abre("WizardUltimoTempo/Index", cookie);
            Abre("Grids/GridUltimoTempo?dest=g&resultPropertyId=r", cookie);
            // A class of 0 or a teacher of 0 is refused with its own message.
            Assert.Equal("Tem de escolher uma turma", Valor(Post("WizardUltimoTempo/ValidarSubmeter", "TurmaID=0&ProfessorID=" + professor.ID, cookie)));
            Assert.Equal("Tem de escolher um professor", Valor(Post("WizardUltimoTempo/ValidarSubmeter", "TurmaID=" + turma.ID + "&ProfessorID=0", cookie)));
            // Reading the database clock before and after the submit bounds the stored Datas, with
            // one second of slack below, showing it comes from that clock rather than from the
            // posted Inicio and Fim.
            var antes = App.DB2.Now;
            Assert.True((bool)Post("WizardUltimoTempo/ValidarSubmeter", "TurmaID=" + turma.ID + "&ProfessorID=" + professor.ID + "&Inicio=" + DateTime.Today.AddHours(15).ToString("s") + "&Fim=" + DateTime.Today.AddHours(16).ToString("s"), cookie)["Ok"]);
            var linha = hoje().Single(l => (long)l["TurmaID"] == turma.ID);
            Assert.Equal(professor.Nome, (string)linha["Professor"]);
            var registo = App.DB2.FindByKey<DOUltimoTempo>((long)linha["ID"]);
            Assert.InRange(registo.Datas, antes.AddSeconds(-1), App.DB2.Now);
            // Del removes the row, and today's list no longer shows the class.
            Assert.True((bool)Post("WizardUltimoTempo/Del", "id=" + registo.ID, cookie)["Ok"]);
            Assert.DoesNotContain(hoje(), l => (long)l["TurmaID"] == turma.ID);
        }
    }
}
