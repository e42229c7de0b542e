/*
 * Tests the ElteTec integration API as partner systems call it, through the shared site fixture.
 * The constructor makes sure the school has a NIF and stores a known API key per partner. Each
 * setting's previous value is recorded so that Dispose restores it, and Parametro does the same
 * for any setting a test changes. Call adds the partner's apikey header and an optional JSON body,
 * and Json parses the answer or fails with the whole response. The helpers create users with
 * random external IDs, process numbers and check-digit-valid NIFs, plus the enrolments, schedules
 * and other rows each test reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>
    /// The integration API (ElteTec) as outside systems call it on the users' portal: /ElteTec/{controller}/{action} with the
    /// partner's apikey header (the keys are settings, stored here as the administrator would), https where HttpsFilter stands.
    /// </summary>
    [Collection("Database")]
    public class ElteTecTests : IClassFixture<JalroDexTests.Site>, IDisposable
    {
        /// <summary>
        /// Fixed key values written into the API key settings by the constructor; a call carrying
        /// another partner's value must be refused.
        /// </summary>
        const string Inovar = "inovar-teste", Galmelio = "galmelio-teste", Vending = "vending-teste", Cartoes = "cartoes-teste", Dgeste = "dgeste-teste";
        /// <summary>
        /// One shared generator, so values drawn within a run differ instead of repeating from
        /// equal time-based seeds.
        /// </summary>
        static readonly Random Numbers = new Random();
        readonly JalroDexTests.Site _site;
        readonly string _nifEscola;
        /// <summary>
        /// Setting key and its value before this test changed it, used by Dispose to restore it.
        /// </summary>
        readonly List<Tuple<string, string>> _antes = new List<Tuple<string, string>>();

        public ElteTecTests(JalroDexTests.Site site)
        {
            _site = site;
            var escola = DOEscola.Get();
            // Only when no school exists is one inserted as the principal school.
            if (escola == null) Assert.True(App.DB2.Insert(escola = new DOEscola { Nome = "Escola", Principal = true }).Ok);
            // Only when the NIF is empty is one added; a school that already has a NIF keeps it.
            if (string.IsNullOrEmpty(escola.NIF)) Assert.True(App.DB2.UpdateProperties<DOEscola>(new { NIF = Nif() }, escola.ID).Ok);
            // Read back from the database, so the value matches what the API compares against.
            _nifEscola = DOEscola.Get().NIF;
            Parametro("ApiKeyInovar", Inovar);
            Parametro("ApiKeyGalmelio", Galmelio);
            Parametro("ApiKeyOperadorVending", Vending);
            Parametro("ApiKeyPedidoCartao", Cartoes);
            Parametro("ApiKeyDGESTE", Dgeste);
        }

        /// <summary>Stores a setting for this test; Dispose puts back what it was.</summary>
        void Parametro(string chave, string valor)
        {
            // Only the first change of a key records the old value, so a test that overrides a key
            // twice still gets the original restored.
            if (!_antes.Any(a => a.Item1 == chave)) _antes.Add(Tuple.Create(chave, DOConfigParam.GetStringValue(chave, null, null)));
            DOConfigParam.SaveParam(chave, valor);
        }

        public void Dispose()
        {
            // Restores in insertion order, including null for keys that had no stored value
            // before.
            foreach (var antes in _antes) DOConfigParam.SaveParam(antes.Item1, antes.Item2);
        }

        Response Call(string method, string action, string key, object body = null, bool https = false, params string[] headers)
        {
            // A body is serialised to JSON text. The apikey header is added only when a key is
            // given, so passing null tests the keyless case.
            return _site.Api(method, "/ElteTec/" + action, body == null ? null : JToken.FromObject(body).ToString(), https,
                             key == null ? headers : headers.Concat(new[] { "apikey: " + key }).ToArray());
        }

        static JToken Json(Response r)
        {
            // A body that is not JSON raises an exception carrying the whole response, so a
            // failing test shows status and text.
            try { return JToken.Parse(r.Body); }
            catch (Newtonsoft.Json.JsonReaderException) { throw new Exception(r.ToString()); }
        }

        /// <summary>A valid tax number no other test has.</summary>
        static string Nif()
        {
            // "2" plus a random seven-digit number gives the first eight digits of the NIF.
            var nif = "2" + Numbers.Next(1000000, 9999999);
            var soma = 0;
            // Weights run from 9 down to 2. For 21234567 the sum is
            // 2×9+1×8+2×7+3×6+4×5+5×4+6×3+7×2 = 130.
            for (int i = 0; i < 8; i++) soma += (nif[i] - '0') * (9 - i);
            // The check digit is 11 minus the remainder mod 11, and 0 when that reaches 10 or 11.
            // For 130 the remainder is 9, so the check digit is 2 and the NIF is 212345672.
            return nif + (11 - soma % 11 >= 10 ? 0 : 11 - soma % 11);
        }

        static DOUtilizador Utilizador(UtilizadorGrupoTipos tipo = UtilizadorGrupoTipos.Aluno, string nif = null, long? processo = null)
        {
            // The GUID external ID and the random process number from 100000 upward keep users
            // apart from those of other tests and runs.
            var u = new DOUtilizador { Nome = "ET " + Guid.NewGuid().ToString("N").Substring(0, 8), NomeCompleto = "ElteTec Teste", ExternalID = Guid.NewGuid().ToString("N"),
                                       NContribuinte = nif, Processo = processo ?? Numbers.Next(100000, int.MaxValue), Tipo = tipo };
            Assert.True(App.DB2.Insert(u).Ok);
            return u;
        }

        /// <summary>The active school year (one, as the code's SQL reads it; else a new one from a month ago to ten months ahead), the user enrolled in it (with the tier).</summary>
        static DOAnoLectivo Matricula(DOUtilizador utilizador, long? escalao = null)
        {
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            // A year that is missing or inactive is replaced by a new active year starting a month
            // ago and ending ten months ahead, so today falls inside it.
            if (ano == null || !ano.Activo)
                Assert.True(App.DB2.Insert(ano = new DOAnoLectivo { Nome = "Ano ET", Ano = DateTime.Today.Year, Inicio = DateTime.Today.AddMonths(-1), Fim = DateTime.Today.AddMonths(10), Activo = true }).Ok);
            // The enrolment links the user to that year, with the tier when one is given.
            Assert.True(App.DB2.Insert(new DOUtilizadorAnoLectivo { refUtilizador = utilizador.ID, refAnoLectivo = ano.ID, refEscalao = escalao }).Ok);
            return ano;
        }

        static T Novo<T>(T obj) where T : class, new()
        {
            // Insert must succeed, and it fills the generated ID on the object that is returned.
            Assert.True(App.DB2.Insert(obj).Ok);
            return obj;
        }

        internal static int FreePort()
        {
            // Port 0 lets the operating system choose; the listener is closed before the port is
            // handed to the server started below.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void InovarActivatesTheLinkTestsItAndPings()
        {
            // Ping answers without any API key.
            Assert.Equal(200, Call("GET", "Integracao/Ping", null).Status);
            var chave = "partilhada-" + Guid.NewGuid().ToString("N");
            var port = FreePort();
            // Starts from an inactive link with no address, so the values asserted below can only
            // come from Activate.
            Parametro("IntegracaoInovarAtiva", "False");
            Parametro("UrlApiInovar", "");
            // Started on the free port with the shared key and the school's NIF, and disposed when
            // the block ends.
            using (new InovarApi.InovarServer(port, chave, _nifEscola))
            {
                var activate = Call("POST", "Integracao/Activate", "YOUR_API_KEY",
                                    new { NIFCliente = _nifEscola, Ativar = true, EndrecoInovar = "http://127.0.0.1:" + port + "/api", SharedKey = chave });
                // (no licence: the usage key is null and Activate reads it unchecked, after saving the link)
                Assert.Equal(500, activate.Status);
                // The link is stored before the failure, so the settings hold the active state and
                // the shared key.
                Assert.Equal("True", DOConfigParam.GetStringValue("IntegracaoInovarAtiva"));
                // The shared key becomes the stored API key used by the calls below.
                Assert.Equal(chave, App.Parametros.Integracao.ApiKeyInovar);
                // TestaLigacao accepts the shared key together with the school's NIF header.
                Assert.Equal(200, Call("GET", "Integracao/TestaLigacao", chave, null, false, "NIF: " + _nifEscola).Status);
                Assert.Equal(200, Call("GET", "Integracao/Test", "YOUR_API_KEY").Status);
                // Info/Ping and Utilizadores/Test are called over https, and the shared key is
                // accepted on them too.
                Assert.Equal("true", Call("GET", "Info/Ping", chave, null, true).Body);
                Assert.Equal("Ok", (string)Json(Call("GET", "Utilizadores/Test", chave, null, true))["Value"]);

                Parametro("ApiKeyInovar", "outra-chave");
                // Once the stored key changes, the same Integracao/Test call is refused with 401.
                Assert.Equal(401, Call("GET", "Integracao/Test", "YOUR_API_KEY").Status);
            }
        }

        [Fact]
        public void KeysTheSchoolsNifAndHttpsAreChecked()
        {
            var outroNif = Nif();
            // Activation for a NIF that is not the school's is refused: the answer carries the
            // school's real NIF and no value.
            var recusada = Json(Call("POST", "Integracao/Activate", "YOUR_API_KEY", new { NIFCliente = outroNif, Ativar = true, EndrecoInovar = "http://x", SharedKey = "k" }));
            Assert.Equal(_nifEscola, (string)recusada["NIF"]);
            Assert.Null((string)recusada["Value"]);
            // A wrong key gets an answer without a Nome, and the stored key is left unchanged as
            // the next line checks.
            Assert.Null((string)Json(Call("POST", "Integracao/Activate", "errada", new { NIFCliente = _nifEscola, SharedKey = "k" }))["Nome"]);
            Assert.Equal(Inovar, App.Parametros.Integracao.ApiKeyInovar);

            // Without a NIF header TestaLigacao accepts the right key.
            Assert.Equal(200, Call("GET", "Integracao/TestaLigacao", Inovar).Status);
            // A NIF header naming another school turns the same key into a 403.
            Assert.Equal(403, Call("GET", "Integracao/TestaLigacao", Inovar, null, false, "NIF: " + outroNif).Status);
            Assert.Equal(403, Call("GET", "Integracao/TestaLigacao", "errada").Status);
            Assert.Equal(403, Call("GET", "Integracao/Test", Inovar).Status);
            // A foreign NIF header is refused on other controllers too.
            Assert.Equal(403, Call("GET", "Refeicoes/Periodos", Inovar, null, false, "NIF: " + outroNif).Status);

            // Each endpoint paired with the key of the partner it belongs to.
            foreach (var chamada in new[] { Tuple.Create("Refeicoes/Periodos", Inovar), Tuple.Create("Carregamentos/CarregamentoAtivo", Galmelio),
                                            Tuple.Create("OperadorVending/Maquinas", Vending), Tuple.Create("PedidoCartao/ObterPedidoCartaoApartirDe?data=2020-01-01", Cartoes),
                                            Tuple.Create("DGESTE/Test", Dgeste), Tuple.Create("Contabilidade/InovarReceitasRefeitorioTotal?inicio=2020-01-01&fim=2020-01-01", Inovar) })
            {
                Assert.Equal(200, Call("GET", chamada.Item1, chamada.Item2).Status);
                // No apikey header gives 403.
                Assert.Equal(403, Call("GET", chamada.Item1, null).Status);
                // Another partner's key is refused, so keys are checked per endpoint and not only
                // for being known.
                Assert.Equal(403, Call("GET", chamada.Item1, chamada.Item2 == Inovar ? Galmelio : Inovar).Status);
            }
            // Endpoints behind HttpsFilter: the right key succeeds only over https.
            foreach (var https in new[] { Tuple.Create("Info/Ping", Inovar), Tuple.Create("Utilizadores/Test", Inovar), Tuple.Create("Brivoza/GetDadosMobiBrivoza?ano=1901", Inovar),
                                          Tuple.Create("SASE/GetAllEscalao", Galmelio) })
            {
                Assert.Equal(200, Call("GET", https.Item1, https.Item2, null, true).Status);
                // The same key over plain http is refused with 403.
                Assert.Equal(403, Call("GET", https.Item1, https.Item2).Status);
            }
        }

        [Fact]
        public void UsersAreFoundByExternalIdThenNifThenProcessAndTheirReadsLogged()
        {
            var nif = Nif();
            var aluno = Utilizador(nif: nif);
            var semId = Utilizador(UtilizadorGrupoTipos.Docente, Nif());
            // The lookup by external ID must return the pupil whose NIF was set.
            var u = Json(Call("GET", "Utilizadores/GetUtilizadorByExternalID?ExternalID=" + aluno.ExternalID, Inovar, null, true));
            Assert.Equal(nif, (string)u["Value"]["NIF"]);
            // Every read of a user by this API is expected to leave a Read entry in the activity
            // log, keyed by the user's ID as text.
            Assert.True(App.DB2.Query<DOActivityLog>().Where("Entidade = 'DOUtilizador' and Operacao = 'Read' and Chave = @Chave").Parameters(new { Chave = aluno.ID.ToString() }).Any());
            Assert.Equal("Utilizador não existe!", (string)Json(Call("GET", "Utilizadores/GetUtilizadorByExternalID?ExternalID=nenhum", Inovar, null, true))["Message"]);

            // tipo 2 with process -1 and a NIF finds the teacher by NIF, even though externalID
            // "x" matches nobody.
            var porNif = Json(Call("GET", "Utilizadores/GetUtilizador?tipo=2&processo=-1&nif=" + semId.NContribuinte + "&externalID=x&nome=", Inovar, null, true));
            Assert.Equal(semId.Processo, (long)porNif["Value"]["Processo"]);
            // With an empty NIF and external ID, tipo 9 finds the pupil by process number and
            // name.
            var porProcesso = Json(Call("GET", "Utilizadores/GetUtilizador?tipo=9&processo=" + aluno.Processo + "&nif=&externalID=&nome=" + Uri.EscapeDataString(aluno.Nome), Inovar, null, true));
            Assert.Equal(aluno.ExternalID, (string)porProcesso["Value"]["ExternalID"]);

            var siga = Utilizador();
            Matricula(siga);
            // Only users with a DOSIGAUtilizador row appear in GetAlunosSiga, and they appear with
            // its IDSiga.
            Novo(new DOSIGAUtilizador { refUtilizador = siga.ID, IDSiga = "S-" + siga.ID });
            var alunosSiga = (JArray)Json(Call("GET", "Utilizadores/GetAlunosSiga", Inovar, null, true))["Value"];
            Assert.Equal("S-" + siga.ID, (string)alunosSiga.Single(a => (string)a["ExternalID"] == siga.ExternalID)["IDSiga"]);
        }

        [Fact]
        public void ANifMatchNeedsAValidNifNotTheGenericOneAndTheSameType()
        {
            var docente = Utilizador(UtilizadorGrupoTipos.Docente, Nif());
            // Queries by NIF and/or process with an empty external ID and name, so only those two
            // values can decide the match.
            Func<string, int, long, JToken> procura = (nif, tipo, processo) =>
                Json(Call("GET", "Utilizadores/GetUtilizador?tipo=" + tipo + "&processo=" + processo + "&nif=" + nif + "&externalID=&nome=", Inovar, null, true));
            Assert.True((bool)procura(docente.NContribuinte, 2, -1)["Ok"]);
            // The same NIF with tipo 1 finds nothing, so a NIF match also requires the user's
            // type.
            Assert.False((bool)procura(docente.NContribuinte, 1, -1)["Ok"]);

            var generico = Utilizador(UtilizadorGrupoTipos.Docente, "999999990");
            // By Nif()'s rule 999999990 has a valid check digit (weighted sum 396, remainder 0,
            // check 0), yet a NIF match is refused. The same user is still found by process
            // number.
            Assert.False((bool)procura("999999990", 2, -1)["Ok"]);
            Assert.True((bool)procura("", 2, generico.Processo.Value)["Ok"]);
            var invalido = Utilizador(UtilizadorGrupoTipos.Docente, "123456780");
            // 123456780 fails the check: the weighted sum is 156, the remainder 2, so the check
            // digit should be 9 and not 0.
            Assert.False((bool)procura("123456780", 2, -1)["Ok"]);
            // With tipo 7 the user with the invalid NIF is not found by process number either.
            Assert.False((bool)procura("", 7, invalido.Processo.Value)["Ok"]);
        }

        [Fact]
        public void InovarImportsTeachersAndStaffAsTeachersAndNoPupilsOrTimetables()
        {
            var docente = Guid.NewGuid().ToString("N");
            var funcionario = Guid.NewGuid().ToString("N");
            // The second entry has an empty external ID, so it is refused with a message while the
            // first is imported; results are in request order.
            var r = (JArray)Json(Call("POST", "Utilizadores/ImportarDocentes", Inovar, new[] { new { ExternalID = docente, Nome = "Prof. Ana" }, new { ExternalID = "", Nome = "X" } }, true))["Value"];
            Assert.True((bool)r[0]["Ok"]);
            Assert.Equal("ExternalID e nome obrigatórios", (string)r[1]["Mensagem"]);
            Assert.True((bool)Json(Call("POST", "Utilizadores/ImportarFuncionarios", Inovar, new[] { new { ExternalID = funcionario, Nome = "Sr. Luís" } }, true))["Value"][0]["Ok"]);
            Assert.Equal(UtilizadorGrupoTipos.Docente, DOUtilizador.GetByExternalID(docente).Tipo);
            // Staff imported through this partner's endpoint are stored as teachers, unlike the
            // DGESTE import below.
            Assert.Equal(UtilizadorGrupoTipos.Docente, DOUtilizador.GetByExternalID(funcionario).Tipo);
            // Pupil and timetable imports accept the call and return empty results.
            Assert.Empty((JArray)Json(Call("POST", "Utilizadores/ImportarAlunos", Inovar, new[] { new { ExternalID = "a", Nome = "A" } }, true))["Value"]);
            Assert.Empty((JArray)Json(Call("POST", "Utilizadores/ImportarHorarios", Inovar, new[] { new { ExternalID = "a" } }, true))["Value"]);
        }

        [Fact]
        public void AppUsersGetAJwtThatTheMobileAppsApiAccepts()
        {
            // The secret the mobile app API is expected to sign and check tokens with; it is
            // restored in Dispose.
            Parametro("MagicApiSecretKey", "segredo-de-teste-da-app-0123456789");
            var aluno = Utilizador(nif: Nif());
            Novo(new DOCartao { refUtilizador = aluno.ID, CardNumber = Numbers.Next(100000000, int.MaxValue) });
            var docente = Utilizador(UtilizadorGrupoTipos.Docente);

            // The unknown external ID "nenhum" is skipped, leaving only the pupil, whose card
            // number is filled.
            var lista = (JArray)Json(Call("POST", "UtilizadoresApp/GetUsersInfo", Inovar, new[] { aluno.ExternalID, "nenhum" }))["Value"];
            Assert.Equal(aluno.ID, (long)lista.Single()["ID"]);
            Assert.NotNull((long?)lista[0]["CardNumber"]);
            // The new external ID matches nobody, so the pupil is found by NIF and process number.
            var v2 = (JArray)Json(Call("POST", "UtilizadoresApp/GetUsersInfoV2", Inovar, new[] { new { ExternalID = "novo-id", NIF = aluno.NContribuinte, Processo = aluno.Processo } }))["Value"];
            Assert.Equal(aluno.ID, (long)v2.Single()["ID"]);
            Assert.Equal(docente.ID, (long)Json(Call("GET", "UtilizadoresApp/GetUserInfoV2_Docente?externalId=" + docente.ExternalID, Inovar))["Value"]["ID"]);
            var info = Json(Call("POST", "UtilizadoresApp/GetUserInfo?externalId=" + aluno.ExternalID, Inovar));
            Assert.Equal((int)ElteTec.Models.TipoRefeicoes.EmentasPorRefeitorio, (int)info["Value"]["TipoRefeicoes"]);

            // The token issued with the user info must authenticate against the mobile app API.
            var token = (string)info["Value"]["Jwt"]["Token"];
            Assert.False(string.IsNullOrEmpty((string)info["Value"]["Jwt"]["RefreshToken"]));
            Assert.Equal(200, _site.Api("GET", "/Magic/Sistema/Configuracao", null, false, "Authorization: Bearer " + token).Status);
            // Changing the last character breaks the signature, so the same token is refused with
            // 401.
            Assert.Equal(401, _site.Api("GET", "/Magic/Sistema/Configuracao", null, false, "Authorization: Bearer " + token + "x").Status);
        }

        [Fact]
        public void AccountsMovementsTheirLinesAccessesAndTheBalanceAreRead()
        {
            var aluno = Utilizador();
            // A credit authorisation of 12.5 on the pupil's normal account gives the balance and
            // movement that every read below expects.
            var conta = aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            var credito = SIGE.Business.Logica.Documentos.Bases.DocOperations.AutorizacaoDeCredito(12.5m, conta.ID, 0, 0).Value;
            // A line for the credit document, which GetDetalhesMovimento reads.
            Novo(new DODocumentoLinha { refDocumento = credito.ID, Descricao = "Crédito", Quant = 1, PrecoUnitario = 12.5m, TotalSemIva = 12.5m });
            var local = Novo(new DOAcessoLocal { Nome = "Portaria ET" });
            var ponto = Novo(new DOAcessoPonto { Nome = "Torniquete ET", refAcessoLocal = local.ID });
            // One entry at a turnstile of a local, which GetAcessos must return with its direction
            // and point name.
            Novo(new DOUtilizadorAcesso { refUtilizador = aluno.ID, refPontoAcesso = ponto.ID, refLocal = local.ID, Data = DateTime.Now, InOut = AcessoTipos.Entrada, Motivo = "Permitido" });

            var contas = (JArray)Json(Call("GET", "UtilizadoresApp/GetUtilizadorContas?utilizadorId=" + aluno.ID, Inovar))["Value"];
            // The only account holds the credited 12.5.
            Assert.Equal(12.5m, (decimal)contas.Single()["Saldo"]);
            var movimentos = (JArray)Json(Call("GET", "UtilizadoresApp/GetMovimentos?utilizadorID=" + aluno.ID + "&tipoConta=1&linesPerPage=10&page=1", Inovar));
            // tipoConta=1 returns the credit as the single movement.
            Assert.Equal(credito.ID, (long)movimentos.Single()["DocumentoID"]);
            Assert.Equal(12.5m, (decimal)Json(Call("GET", "UtilizadoresApp/GetDetalhesMovimento?documentoID=" + credito.ID, Inovar))[0]["Total"]);
            var acessos = Json(Call("GET", "UtilizadoresApp/GetAcessos?utilizadorID=" + aluno.ID + "&linesPerPage=10&page=1", Inovar));
            Assert.Equal("Entrada", (string)acessos[0]["Sentido"]);
            Assert.Equal("Torniquete ET", (string)acessos[0]["PontoAcesso"]);
            // GetSaldoNormal returns a bare number, not a Value wrapper.
            Assert.Equal(12.5m, (decimal)Json(Call("GET", "UtilizadoresApp/GetSaldoNormal?utilizadorID=" + aluno.ID, Inovar)));
        }
        /// <summary>A canteen, a period and a meal with its schedule tomorrow (its menu: a dish and a soup; cancel until 10:00 the day before).</summary>
        internal static DORefeicaoAgenda Agenda(decimal preco = 1.46m)
        {
            // Only the time of CancelarHora is used by the note asserted below. With CancelarDias
            // 1, tomorrow's meal can be cancelled until 10:00 today.
            var regra = Novo(new DORefeicaoRegra { Nome = "Regra ET", CancelarHora = new DateTime(2000, 1, 1, 10, 0, 0), CancelarDias = 1 });
            // Product, canteen, period and rule are new rows, and the schedule covers tomorrow
            // only.
            var agenda = Novo(new DORefeicaoAgenda
            {
                refProduto = Novo(new DOProduto { Descricao = "Almoço ET", Tipo = 2 }).ID, refRefeitorio = Novo(new DORefeitorio { Nome = "Cantina ET" }).ID,
                refPeriodo = Novo(new DOProdPeriodo { Nome = "Almoço" }).ID, refRefeicaoRegra = regra.ID, Inicio = DateTime.Today.AddDays(1), Fim = DateTime.Today.AddDays(1), Preco = preco
            });
            // The menu has a dish and a soup, read back as Prato1 and Sopa.
            var menu = Novo(new DOMenuAgenda { refRefeicaoAgenda = agenda.ID });
            Novo(new DOMenuAgendaComponente { refMenuAgenda = menu.ID, Tipo = MenuComponenteTipos.Prato, NomeProduto = "Bacalhau à Brás" });
            Novo(new DOMenuAgendaComponente { refMenuAgenda = menu.ID, Tipo = MenuComponenteTipos.Sopa, NomeProduto = "Sopa de legumes" });
            return agenda;
        }

        [Fact]
        public void MealsAreListedBookedAndTheirMenusRead()
        {
            var aluno = Utilizador();
            Matricula(aluno);
            var agenda = Agenda();
            var amanha = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            var periodos = (JArray)Json(Call("GET", "Refeicoes/Periodos", Inovar));
            // The new period is among the listed periods.
            Assert.Contains(periodos, p => (long)p["ID"] == agenda.refPeriodo);

            var marcar = new[] { new { Data = amanha, AgendaID = agenda.ID, RefeitorioID = agenda.refRefeitorio, Quantidade = 1 } };
            // Books one meal for tomorrow on the new schedule and canteen.
            Assert.True((bool)Json(Call("POST", "Refeicoes/Marcar?utilizadorID=" + aluno.ID, Inovar, marcar))["Ok"]);
            var dia = Json(Call("GET", "Refeicoes/EntreDatas?inicio=" + amanha + "&fim=" + amanha + "&utilizadorID=" + aluno.ID, Inovar))[0];
            var minha = dia["Agendas"].Single(a => (long)a["ID"] == agenda.ID);
            Assert.Equal(1, (int)minha["Marcadas"]);
            // The booked canteen's flag is true in the day's schedule entry.
            Assert.True((bool)minha["Refeitorios"][0]["Value"]);
            Assert.Equal("Cantina ET", (string)Json(Call("GET", "Refeicoes/RefeicoesMarcadas?inicio=" + amanha + "&fim=" + amanha + "&utilizadorID=" + aluno.ID, Inovar))[0]["Refeitorio"]);

            var ementa = Json(Call("GET", "Refeicoes/Ementa?data=" + amanha + "&utilizadorID=" + aluno.ID + "&periodoID=" + agenda.refPeriodo + "&produtoID=" + agenda.refProduto
                                   + "&refeitorioID=" + agenda.refRefeitorio, Inovar));
            Assert.Equal("Bacalhau à Brás", (string)ementa["Prato1"]);
            // Tomorrow's meal with a one-day, 10:00 rule gives a deadline at 10:00 today,
            // formatted day/month/year.
            Assert.Equal("Pode cancelar esta refeição até as 10:00 do dia " + DateTime.Today.ToString("dd/MM/yyyy"), (string)ementa["NotaDesmarcarRefeicao"]);
            var ementas = Json(Call("POST", "Refeicoes/EmentasDoDia", Inovar, new[] { new { Data = amanha, UtilizadorID = aluno.ID, PeriodoID = agenda.refPeriodo, ProdutoID = agenda.refProduto,
                                                                                           RefeitorioID = agenda.refRefeitorio, PeriodoName = "Almoço", ProdutoName = "Almoço ET", RefeitorioName = "Cantina ET" } }));
            Assert.Equal("Sopa de legumes", (string)ementas[0]["Ementa"]["Sopa"]);

            // From today onwards only tomorrow's booking exists, with the one schedule just
            // booked.
            var lista = (JArray)Json(Call("GET", "Refeicoes/RefeicoesMarcadasLista?inicio=" + DateTime.Today.ToString("yyyy-MM-dd") + "&utilizadorID=" + aluno.ID, Inovar));
            Assert.Equal(DateTime.Today.AddDays(1), (DateTime)lista.Single()["Data"]);
            Assert.Equal(agenda.ID, (long)((JArray)lista[0]["Agendas"]).Single()["ID"]);
        }

        [Fact]
        public void ReplacementCardsAreAskedOnceCancelledListedAndPriced()
        {
            var escalao = Novo(new DOEscaloes { Nome = "Escalão ET", ExternalID = "ET" });
            var aluno = Utilizador();
            Matricula(aluno, escalao.ID);
            var produto = Novo(new DOProduto { Descricao = "Segunda via", Tipo = 1 });
            Novo(new DOProdutoEscalao { refProduto = produto.ID, refEscalao = escalao.ID, Preco = 5 });
            // The second-copy product is set through the setting, and the tier price of 5 is what
            // the price lookup must return.
            Parametro("ProdutoSegundaViaCartao", produto.ID.ToString());

            Assert.True((bool)Json(Call("GET", "Cartao/PossoCriarSegundaViaCartao?utilizadorID=" + aluno.ID, Inovar))["Value"]);
            // The first request returns its ID; a second one while it is open is refused with a
            // message.
            var pedido = (long)Json(Call("POST", "Cartao/CriarSegundaViaCartao?utilizadorID=" + aluno.ID, Inovar))["Value"];
            Assert.Equal("Já existe um pedido de segunda via", (string)Json(Call("POST", "Cartao/CriarSegundaViaCartao?utilizadorID=" + aluno.ID, Inovar))["Message"]);
            // With a request already made, PossoCriarSegundaViaCartao turns false.
            Assert.False((bool)Json(Call("GET", "Cartao/PossoCriarSegundaViaCartao?utilizadorID=" + aluno.ID, Inovar))["Value"]);
            // Cancelling uses the returned request ID.
            Assert.True((bool)Json(Call("POST", "Cartao/CancelarSegundaViaCartao?idSegundaVia=" + pedido, Inovar))["Ok"]);
            var lista = (JArray)Json(Call("GET", "Cartao/GetListaSegundaVia?utilizadorID=" + aluno.ID, Inovar))["Value"];
            // The cancelled request still appears in the list, marked as cancelled.
            Assert.True((bool)lista.Single()["Cancelado"]);
            Assert.Equal(5m, (decimal)Json(Call("GET", "Cartao/GetPrecoProdutoSegundaViaCartao?utilizadorID=" + aluno.ID, Inovar))["Value"]);
        }

        [Fact]
        public void MyBrivozaIdsAreLinkedByTypeNifAndExternalIdAndAuthorisationsListed()
        {
            var aluno = Utilizador(nif: Nif());
            var outro = Utilizador(nif: Nif());
            // A random year from 3000 to 9000 that no other test uses, so the data read below
            // belongs to this test alone.
            var ano = Novo(new DOAnoLectivo { Nome = "Ano MB", Ano = Numbers.Next(3000, 9000) });
            Novo(new DOUtilizadorAnoLectivo { refUtilizador = aluno.ID, refAnoLectivo = ano.ID });
            Novo(new DOMobiBrivozaAutorizacao { refUtilizador = aluno.ID, UsaBike = true });
            // Builds one entry of the MyBrivozaID update; TipoUtilizador 1 is the pupils' type in
            // these calls.
            Func<string, string, string, object> entrada = (nif, externalID, id) => new { TipoUtilizador = 1, NIF = nif, ExternalID = externalID, MyBrivozaID = id };

            // The second entry pairs the other pupil's NIF with a wrong external ID, and the third
            // has a blank ID.
            var erros = (JArray)Json(Call("POST", "Brivoza/UpdateMyBrivozaID", Inovar, new[] { entrada(aluno.NContribuinte, aluno.ExternalID, "MB-1"),
                entrada(outro.NContribuinte, "de-outro", "MB-2"), entrada(aluno.NContribuinte, aluno.ExternalID, " ") }, true))["Value"];
            // Only the refused entries are returned, in order; the first one is applied.
            Assert.Equal(new[] { "MB-2", " " }, erros.Select(e => (string)e["MyBrivozaID"]));
            Assert.Empty((JArray)Json(Call("POST", "Brivoza/UpdateMyBrivozaID", Inovar, new[] { entrada(aluno.NContribuinte, aluno.ExternalID, "MB-9") }, true))["Value"]);
            // The later MB-9 replaced MB-1, leaving one row for the pupil.
            Assert.Equal("MB-9", App.DB2.FindByReference<DOUtilizadorMyBrivoza>("refUtilizador", aluno.ID).ToList().Single().MyBrivozaID);
            // entries of two user types: each is checked against its own type's users
            var misto = (JArray)Json(Call("POST", "Brivoza/UpdateMyBrivozaID", Inovar, new[] { entrada(aluno.NContribuinte, aluno.ExternalID, "MB-9"),
                new { TipoUtilizador = 2, NIF = outro.NContribuinte, ExternalID = outro.ExternalID, MyBrivozaID = "MB-3" } }, true))["Value"];
            // The other pupil is sent with TipoUtilizador 2 and is checked against that type's
            // users, where it does not match, so only MB-3 is refused.
            Assert.Equal(new[] { "MB-3" }, misto.Select(e => (string)e["MyBrivozaID"]));

            var dados = (JArray)Json(Call("GET", "Brivoza/GetDadosMobiBrivoza?ano=" + ano.Ano, Inovar, null, true))["Value"];
            // UsaBike in the authorisation is read as Bicas.
            Assert.True((bool)dados.Single()["Bicas"]);
            Assert.Equal("MB-9", (string)dados[0]["MyBrivozaID"]);
            // A year with no school year configured gives the message instead of data.
            Assert.Equal("Não tem o ano letivo configurado", (string)Json(Call("GET", "Brivoza/GetDadosMobiBrivoza?ano=1901", Inovar, null, true))["Message"]);
            Assert.Empty((JArray)Json(Call("GET", "Brivoza/GetResultadosCriacaoCartoes", Inovar, new[] { 1, 2 }, true))["Value"]);
        }

        [Fact]
        public void AccountingTotalsTopUpsSalesByFamilyMealsAndFines()
        {
            // Turned off for this test and restored in Dispose.
            Parametro("IntegracaoSIGAActiva", "false");
            // A random day in a far range, so no other test's documents or meals fall on it and
            // the totals hold exactly.
            var dia = new DateTime(2040, 1, 1).AddDays(Numbers.Next(0, 20000));
            var aluno = Utilizador();
            var normal = aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            var siga = Novo(new DOUtilizadorConta { refUtilizador = aluno.ID, Tipo = UtilizadorContaTipos.MagicMoney });
            // Closed documents on that day at 10:00, of a given type and total, on a given
            // account.
            Func<int, decimal, DOUtilizadorConta, DODocumento> documento = (tipo, total, conta) =>
                Novo(new DODocumento { Data = dia.AddHours(10), TipoDocumentoTipo = tipo, Total = total, Status = SIGE.Business.Logica.Documentos.Bases.DocOperations.Fechado, refUtilizadorConta = conta.ID });
            // The normal account has 20 of type 9 and 5 of type -9, and the second account 100.
            // The expected top-up total of 15 is 20 − 5, with the second account's 100 left out.
            documento(9, 20, normal);
            documento(-9, 5, normal);
            documento(9, 100, siga);
            var familia = Novo(new DOFamilia { Nome = "Papelaria ET", Codigo = "PAP" });
            var caderno = Novo(new DOProduto { Descricao = "Caderno", Tipo = 1, refFamilia = familia.ID });
            // A sale of 3 (2.5 plus 0.5 VAT) on the normal account, in family PAP.
            Novo(new DODocumentoLinha { refDocumento = documento(1, 3, normal).ID, refProduto = caderno.ID, Quant = 1, TotalSemIva = 2.5m, TotalIva = 0.5m });
            // A sale of 8 on the second account in the same family.
            Novo(new DODocumentoLinha { refDocumento = documento(1, 8, siga).ID, refProduto = caderno.ID, Quant = 2, TotalSemIva = 8 });
            var almoco = Novo(new DOProduto { Descricao = "Almoço", Tipo = 2 });
            Novo(new DORefeicao { refUtilizador = aluno.ID, refProduto = almoco.ID, DataRefeicao = dia, RefeicoesMarcadas = 2, CustoRefeicao = 1.46m });
            // A meal marked as a fine with a fine value of 1, which the fine total of 1 below
            // comes from.
            Novo(new DORefeicao { refUtilizador = aluno.ID, refProduto = almoco.ID, DataRefeicao = dia, RefeicoesMarcadas = 1, CustoRefeicao = 3, ValorMulta = 1, IsMulta = true });
            var periodo = "dataInicio=" + dia.ToString("yyyy-MM-dd") + "&dataFim=" + dia.ToString("yyyy-MM-dd");

            Assert.Equal(15m, (decimal)Json(Call("GET", "Contabilidade/GetTotalCarregamentos?" + periodo, Inovar))["Value"]);
            Func<string, JArray> familias = tipo => (JArray)Json(Call("GET", "Contabilidade/MovimentosPorFamilia?" + periodo + "&tipo=" + tipo, Inovar))["Value"];
            // Normal reads only the normal account's 3 and SIGA only the second account's 8.
            Assert.Equal(3m, (decimal)familias("Normal").Single(f => (string)f["Codigo"] == "PAP")["Total"]);
            Assert.Equal(8m, (decimal)familias("SIGA").Single(f => (string)f["Codigo"] == "PAP")["Total"]);
            var todos = familias("Todos");
            Assert.Equal(11m, (decimal)todos.Single(f => (string)f["Codigo"] == "PAP")["Total"]);
            Assert.Equal(4.92m, (decimal)todos.Single(f => (string)f["Nome"] == "Refeitório - Refeições (vendas)")["Total"]);
            Assert.Equal(1m, (decimal)todos.Single(f => (string)f["Nome"] == "Refeitório - Multas (vendas)")["Total"]);

            var refeitorio = Json(Call("GET", "Contabilidade/InovarReceitasRefeitorioTotal?inicio=" + dia.ToString("yyyy-MM-dd") + "&fim=" + dia.ToString("yyyy-MM-dd"), Inovar))["Value"];
            Assert.Equal(4.92m, (decimal)refeitorio["TotalRefeicoes"]);
            Assert.Equal(1m, (decimal)refeitorio["TotalMultas"]);
        }

        [Fact]
        public void AccountingReportsAnswerTheReportEngineStandInsRefusal()
        {
            // Each report is called with fixed parameters that do not matter, since every one must
            // fail in the same way.
            foreach (var relatorio in new[] { "RelatorioResumoPorDia?dia=2026-01-05", "RelatorioMovimentosPorFamiliaResumo?inicio=2026-01-01&fim=2026-01-31",
                                              "RelatorioReceitasRefeitorioPorSubsidio?inicio=2026-01-01&fim=2026-01-31", "RelatorioCarregamentosPorFuncionarioResumo?inicio=2026-01-01&fim=2026-01-31" })
            {
                var r = Call("GET", "Contabilidade/" + relatorio, Inovar);
                // Each report answers 500 with the report engine's message.
                Assert.Equal(500, r.Status);
                Assert.Contains("The report engine is not part of this installation.", r.Body);
            }
        }

        [Fact]
        public void DgesteImportsTeachersAndStaffApartAndNoPupilsOrTimetables()
        {
            var docente = Guid.NewGuid().ToString("N");
            var funcionario = Guid.NewGuid().ToString("N");
            // Test answers the text Ok.
            Assert.Equal("Ok", (string)Json(Call("GET", "DGESTE/Test", Dgeste))["Value"]);
            Assert.True((bool)Json(Call("POST", "DGESTE/ImportarDocentes", Dgeste, new[] { new { ExternalID = docente, Nome = "Prof. Berta" } }))["Value"][0]["Ok"]);
            Assert.True((bool)Json(Call("POST", "DGESTE/ImportarFuncionarios", Dgeste, new[] { new { ExternalID = funcionario, Nome = "D. Maria" } }))["Value"][0]["Ok"]);
            Assert.Equal(UtilizadorGrupoTipos.Docente, DOUtilizador.GetByExternalID(docente).Tipo);
            // Unlike the other import, staff arrive here as NaoDocente.
            Assert.Equal(UtilizadorGrupoTipos.NaoDocente, DOUtilizador.GetByExternalID(funcionario).Tipo);
            // Pupil and timetable imports answer with empty lists.
            Assert.Empty((JArray)Json(Call("POST", "DGESTE/ImportarAlunos", Dgeste, new[] { new { ExternalID = "a", Nome = "A" } }))["Value"]);
            Assert.Empty((JArray)Json(Call("POST", "DGESTE/ImportarHorarios", Dgeste, new[] { new { ExternalID = "a" } }))["Value"]);
        }

        [Fact]
        public void DgesteGivesTerminalAdminAndDeletesAStaffMembersGroupsRulesAndPersonalData()
        {
            var funcionario = Utilizador(UtilizadorGrupoTipos.NaoDocente, Nif());
            // A group and an access rule, both expected to be removed with the staff member.
            Novo(new DOUtilizadorGrupos { refUtilizador = funcionario.ID, refUtilizadorGrupo = 1 });
            Novo(new DOAcessoRegraUtilizador { refUtilizador = funcionario.ID, refAcessoRegra = 1 });

            Assert.True((bool)Json(Call("POST", "DGESTE/PermissaoTerminais?externalID=" + funcionario.ExternalID + "&administrador=true", Dgeste))["Ok"]);
            // The flag is read through the user object, while the next check reads the row
            // directly.
            Assert.True(funcionario.CustomUtilizador.ZKTecoAdmin);
            Assert.True((bool)Json(Call("POST", "DGESTE/PermissaoTerminais?externalID=" + funcionario.ExternalID + "&administrador=false", Dgeste))["Ok"]);
            Assert.False(App.DB2.FindByReference<DOCustomUtilizador>("refUtilizador", funcionario.ID).ToList().Single().ZKTecoAdmin);

            // Removing the staff member keeps the user row but anonymises it.
            Assert.True((bool)Json(Call("POST", "DGESTE/ApagarColaborador?externalID=" + funcionario.ExternalID, Dgeste))["Ok"]);
            Assert.Empty(funcionario.Grupos);
            Assert.Empty(funcionario.AcessoRegraUtilizadorUtilizadors);
            var apagado = DOUtilizador.GetById(funcionario.ID);
            // The name becomes "Utilizador " plus the ID, and NIF and external ID are cleared.
            Assert.Equal("Utilizador " + funcionario.ID, apagado.Nome);
            Assert.Null(apagado.NContribuinte);
            Assert.Null(apagado.ExternalID);
            // With the external ID cleared, both actions report the user as not found.
            foreach (var acao in new[] { "ApagarColaborador?externalID=", "PermissaoTerminais?administrador=true&externalID=" })
                Assert.Equal("Utilizador não encontrado", (string)Json(Call("POST", "DGESTE/" + acao + funcionario.ExternalID, Dgeste))["Message"]);
        }

        [Fact]
        public void DgesteReadsAttendanceAndWhichBiometricTemplatesExist()
        {
            var docente = Utilizador(UtilizadorGrupoTipos.Docente);
            // The school code 4321 is what the attendance record must report.
            var escola = Novo(new DOEstablecimento { Nome = "Sede ET", IDMISI = 4321 });
            var local = Novo(new DOAcessoLocal { Nome = "Portaria ET", refEstablecimento = escola.ID });
            var ponto = Novo(new DOAcessoPonto { Nome = "Relógio ET", refAcessoLocal = local.ID });
            // An exit today at a clock of that school's local.
            Novo(new DOUtilizadorAcesso { refUtilizador = docente.ID, refPontoAcesso = ponto.ID, refLocal = local.ID, Data = DateTime.Now, InOut = AcessoTipos.Saida, Motivo = "Saída" });
            // Fingerprint, palm and VlFace are filled and face is not; the flags below report
            // which templates exist.
            Novo(new DOZKTecoUtilizador { refUtilizador = docente.ID, UpdateTime = DateTime.Now, Fingerprint = "AAAA", Palm = "x", VlFace = "BBBB" });

            var hoje = DateTime.Today.ToString("yyyy-MM-dd");
            // Asks for today's attendance by external ID and must get exactly the exit just
            // stored.
            var acesso = ((JArray)Json(Call("POST", "DGESTE/AssiduidadeByExternalIds", Dgeste, new { ExternalIDS = new[] { docente.ExternalID }, De = hoje, Ate = hoje }))).Single();
            Assert.Equal("Saída", (string)acesso["Sentido"]);
            Assert.Equal(4321, (int)acesso["CodigoEscolaMISI"]);
            Assert.Equal(docente.ExternalID, (string)acesso["UtilizadorExternalID"]);

            var bio = ((JArray)Json(Call("POST", "DGESTE/GetBiometriaUtilizadores", Dgeste, new { ExternalIDS = new[] { docente.ExternalID, "" } }))).Single();
            // Only fingerprint and VlFace report true, though Palm holds "x".
            Assert.Equal(new[] { true, false, false, true }, new[] { "haveFingerprint", "haveFace", "havePalm", "haveVlFace" }.Select(k => (bool)bio[k]));
            // Blank external IDs match nobody, giving an empty list.
            Assert.Empty((JArray)Json(Call("POST", "DGESTE/GetBiometriaUtilizadores", Dgeste, new { ExternalIDS = new[] { " ", "" } })));
        }

        /// <summary>A pupil with a normal account and a wallet registration (Multibanco shown, 5 to 200 euros).</summary>
        DOUtilizador Registado()
        {
            // Settings the registration and the top-up modes below depend on, restored in Dispose.
            Parametro("MultibancoVisivel", "true");
            Parametro("MontanteMinimo", "5");
            Parametro("MontanteMaximo", "200");
            Parametro("CarregamentoSocial", "false");
            var aluno = Utilizador();
            aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal);
            // Registers the pupil with the fixed details the later tests read back, including the
            // phone number.
            Assert.True((bool)Json(Call("POST", "Carregamentos/RegistarUtilizador", Galmelio, new { UtilizadorID = aluno.ID, Nome = "Rita Sousa", Morada = "Rua A", Localidade = "Braga",
                                                                                                  CodigoPostal = "4700-000", NIF = Nif(), Email = "rita@escola.pt", Telemovel = "912345678" }))["Ok"]);
            return aluno;
        }

        [Fact]
        public void TheWalletRegistrationIsMadeChangedAndRead()
        {
            Parametro("TermosCondicoesWallet", "<p>Termos da carteira</p>");
            var semRegisto = Utilizador();
            // Reading a user who never registered gives the no-active-registration message.
            Assert.Equal("Não tem registo ativo na valnotrawallet", (string)Json(Call("GET", "Carregamentos/GetDadosUtilizador?utilizadorID=" + semRegisto.ID, Galmelio))["Message"]);
            var aluno = Registado();
            Assert.True((bool)Json(Call("GET", "Carregamentos/CarregamentoAtivo", Galmelio))["Value"]);
            // Updates the address, NIF and phone number, read back next.
            Assert.True((bool)Json(Call("POST", "Carregamentos/AtualizarUtilizador", Galmelio, new { UtilizadorID = aluno.ID, Nome = "Rita S. Sousa", Morada = "Rua B", NIF = Nif(), Telemovel = "912345679" }))["Ok"]);
            var dados = Json(Call("GET", "Carregamentos/GetDadosUtilizador?utilizadorID=" + aluno.ID, Galmelio))["Value"];
            Assert.Equal("Rua B", (string)dados["Morada"]);
            Assert.Equal("912345679", (string)dados["Telemovel"]);
            // The terms come from TermosCondicoesWallet and are returned as stored.
            Assert.Equal("<p>Termos da carteira</p>", (string)Json(Call("GET", "Carregamentos/GetTermosCondicoes?utilizadorID=" + aluno.ID, Galmelio))["Value"]);
        }

        [Fact]
        public void TopUpModesShowFeesCommissionsAndFixedAmounts()
        {
            var aluno = Registado();
            var modos = (JArray)Json(Call("GET", "Carregamentos/GetModosDisponiveis?utilizadorID=" + aluno.ID, Galmelio))["Value"];
            // Every mode reports a fee.
            Assert.All(modos, m => Assert.True((bool)m["Taxa"]));
            // The commission text combines the 5 and 200 limits set by Registado with a rate of
            // 1.5%.
            Assert.Equal("Entre 5,00 € e 200,00 € - 1,5%", (string)modos[0]["Comissoes"][0]);
            // The single-payment mode offers fixed amounts from 5 to 25 in steps of 5.
            Assert.Equal(new[] { 5m, 10m, 15m, 20m, 25m }, modos.Single(m => (int)m["Tipo"] == (int)TiposCarregamentosMultibanco.Unica)["Montantes"].Select(v => (decimal)v));
            // A user without registration gets no modes at all, a null value.
            Assert.Equal(JTokenType.Null, Json(Call("GET", "Carregamentos/GetModosDisponiveis?utilizadorID=" + Utilizador().ID, Galmelio))["Value"].Type);

            var taxa = Json(Call("GET", "Carregamentos/CalcularTaxa?montante=20&tipo=1", Galmelio))["Value"];
            // 1.5% of 20 is 0.3.
            Assert.Equal(0.3m, (decimal)taxa["Taxa"]);
            // An amount of 1 is below the minimum of 5, so the answer is not Ok.
            Assert.False((bool)Json(Call("GET", "Carregamentos/CalcularTaxa?montante=1&tipo=1", Galmelio))["Value"]["Ok"]);
        }

        [Fact]
        public void ReferencesAndRequestsAreHandedOutAndLeaveTheBalanceAsItWas()
        {
            var aluno = Registado();
            var multibanco = Json(Call("GET", "Carregamentos/GetReferenciaMultibanco?utilizadorID=" + aluno.ID, Galmelio))["Value"];
            // The reference has exactly nine digits.
            Assert.Matches("^[0-9]{9}$", (string)multibanco["Referencia"]);
            Assert.Equal("912345678", (string)Json(Call("GET", "Carregamentos/GetCarregamentoMBWay?utilizadorID=" + aluno.ID, Galmelio))["Value"]["Telemovel"]);
            var payshop = (string)Json(Call("GET", "Carregamentos/GetReferenciaPayShop?utilizadorID=" + aluno.ID, Galmelio))["Value"]["Referencia"];
            // Asking twice gives the same PayShop reference, which is also the one stored as
            // active for the user.
            Assert.Equal(payshop, (string)Json(Call("GET", "Carregamentos/GetReferenciaPayShop?utilizadorID=" + aluno.ID, Galmelio))["Value"]["Referencia"]);
            Assert.Equal(payshop, DOReferenciaUtilizador.GetAtivoByUtilizador(aluno.ID).ReferenciaPayShop);
            // An online reference for 25 differs from the one issued above and shows the amount
            // formatted with a comma and a euro sign.
            var online = Json(Call("POST", "Carregamentos/CarregamentoMultibancoOnline?utilizadorID=" + aluno.ID + "&valor=25", Galmelio))["Value"];
            Assert.Equal("25,00 €", (string)online["Montante"]);
            Assert.NotEqual((string)multibanco["Referencia"], (string)online["Referencia"]);
            Assert.True((bool)Json(Call("POST", "Carregamentos/CarregamentoMBWAY?utilizadorID=" + aluno.ID + "&numeroTelemovel=912345678&valor=25", Galmelio))["Ok"]);
            // References and requests alone leave the normal balance at 0.
            Assert.Equal(0m, aluno.GetSaldoNormal());
            Assert.Equal("Não tem registo ativo na valnotrawallet",
                         (string)Json(Call("POST", "Carregamentos/CarregamentoMBWAY?utilizadorID=" + Utilizador().ID + "&numeroTelemovel=912345678&valor=25", Galmelio))["Message"]);
        }

        [Fact]
        public void ACreditAuthorisationCreditsTheNormalAccount()
        {
            var aluno = Utilizador();
            aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal);
            // The amount uses a dot in the query string but is shown as 15,50 € in the answer.
            var r = Json(Call("POST", "Carregamentos/CarregamentoAutorizacaoCredito?utilizadorID=" + aluno.ID + "&valor=15.5", Galmelio));
            Assert.Equal("15,50 €", (string)r["Value"]["Montante"]);
            // Unlike the references above, this credit changes the balance at once.
            Assert.Equal(15.5m, aluno.GetSaldoNormal());
        }

        [Fact]
        public void APreEnrolmentGetsAnUnpaidGatewayReference()
        {
            // The entity returned comes from the SIBSEntidade setting.
            Parametro("SIBSEntidade", "21900");
            Parametro("MontanteMinimo", "5");
            var r = Json(Call("POST", "Pagamento/PreInscricaoPedidoMB", Galmelio, new { Id = 4411, Valor = 35 }))["Value"];
            Assert.Equal("21900", (string)r["Entidade"]);
            Assert.Equal(35m, (decimal)r["Valor"]);
            // A value of 0 is refused as an invalid amount.
            Assert.Equal("Montante inválido", (string)Json(Call("POST", "Pagamento/PreInscricaoPedidoMB", Galmelio, new { Id = 4411, Valor = 0 }))["Message"]);
        }

        [Fact]
        public void ApplicationFeesAreInvoicedToOneCustomerPerNifAndTheirDocumentDownloaded()
        {
            // The product with ID 21715 is created unless it exists; the invoice lines must use
            // it.
            App.DB2.Execute("insert into tblProduto (ProdutoID, Descricao, Tipo) values (21715, 'Taxa de candidatura', 1) on conflict do nothing", null);
            var nif = Nif();
            var primeira = (long)Json(Call("POST", "Pagamento/CandidaturasFaturar", Galmelio, new { Nif = nif, Nome = "Joana Pais", Morada = "Rua C", Valor = 25 }))["Value"]["IdDocumento"];
            // The second invoice uses the same NIF with another name.
            var segunda = (long)Json(Call("POST", "Pagamento/CandidaturasFaturar", Galmelio, new { Nif = nif, Nome = "Outro Nome", Valor = 30 }))["Value"]["IdDocumento"];
            var cliente = DOTerceiro.GetClienteByNIF(nif);
            // One customer per NIF: the second call reuses it and keeps the first call's name.
            Assert.Equal("Joana Pais", cliente.Nome);
            // Both invoices belong to that customer, with totals 25 and 30; a document of another
            // customer would give 0 and fail.
            Assert.Equal(new[] { 25m, 30m }, new[] { primeira, segunda }.Select(id => App.DB2.FindByKey<DODocumento>(id)).Select(d => d.refTerceiro == cliente.ID ? d.Total.Value : 0));
            Assert.Equal(21715, App.DB2.FindByReference<DODocumentoLinha>("refDocumento", primeira).ToList().Single().refProduto);

            var pdf = Call("GET", "Pagamento/Documento?id=" + primeira, Galmelio);
            Assert.True(200 == pdf.Status, pdf.ToString());
            // The document is downloaded with a file name built from its ID.
            Assert.Contains("filename=Documento_" + primeira + ".pdf", pdf.Headers);
        }

        [Fact]
        public void SaseTiersAreReadAndSetOnTheActiveYearsEnrolment()
        {
            // Random external IDs keep these tiers apart from tiers made by other runs.
            var a = Novo(new DOEscaloes { Nome = "Escalão A ET", ExternalID = "A-" + Numbers.Next() });
            var b = Novo(new DOEscaloes { Nome = "Escalão B ET", ExternalID = "B-" + Numbers.Next() });
            var aluno = Utilizador();
            Matricula(aluno, a.ID);

            Assert.Equal(a.ExternalID, (string)Json(Call("GET", "SASE/GetEscalao?id=" + a.ID, Galmelio, null, true))["Value"]["ExternalID"]);
            // An ID that no tier has gives the message instead of a value.
            Assert.Equal("Escalão não existe!", (string)Json(Call("GET", "SASE/GetEscalao?id=-1", Galmelio, null, true))["Message"]);
            var todos = (JArray)Json(Call("GET", "SASE/GetAllEscalao", Galmelio, null, true))["Value"];
            Assert.Equal("Escalão B ET", (string)todos.Single(e => (long)e["ID"] == b.ID)["Nome"]);
            Assert.True((bool)Json(Call("POST", "SASE/SetEscalao?UtilizadorID=" + aluno.ID + "&EscalaoID=" + b.ID, Galmelio, null, true))["Value"]);
            // SetEscalao changes the tier on the active year's enrolment from A to B.
            Assert.Equal(b.ID, aluno.UtilizadorAnoLetivo.refEscalao);
            // A user with no enrolment cannot have a tier set.
            Assert.Equal("Utilizador sem matricula!", (string)Json(Call("POST", "SASE/SetEscalao?UtilizadorID=" + Utilizador().ID + "&EscalaoID=" + b.ID, Galmelio, null, true))["Message"]);
        }

        [Fact]
        public void SaseBalancesAreSetByAReturnAndATopUpThatFailTogether()
        {
            var aluno = Utilizador();
            Func<string, string, JToken> saldo = (acao, valor) => Json(Call("POST", "SASE/" + acao + "?UtilizadorID=" + aluno.ID + "&valor=" + valor, Galmelio, null, true));
            Func<UtilizadorContaTipos, decimal> conta = tipo => DOUtilizadorConta.GetByUserAndTipo(aluno.ID, tipo).GetSaldo();
            Assert.True((bool)saldo("SetSaldoSubsidio", "12.50")["Value"]);
            // Setting 12.50 and then 20 leaves 20, so each call sets the balance rather than
            // adding to it.
            Assert.True((bool)saldo("SetSaldoSubsidio", "20")["Value"]);
            Assert.Equal(20m, conta(UtilizadorContaTipos.SubsidioAlimentacao));
            Assert.True((bool)saldo("SetSaldoManuais", "40")["Value"]);
            Assert.True((bool)saldo("SetSaldoVisitasEstudo", "7")["Value"]);
            Assert.Equal(new[] { 40m, 7m }, new[] { conta(UtilizadorContaTipos.SaldoManuais), conta(UtilizadorContaTipos.VisitaEstudo) });

            // A negative amount is refused, and the balance keeps the 7 set before.
            Assert.Equal("Montante inválido", (string)saldo("SetSaldoVisitasEstudo", "-7")["Message"]);
            Assert.Equal(7m, conta(UtilizadorContaTipos.VisitaEstudo));
        }

        [Fact]
        public void TheVendingOperatorReadsItsMachinesAndTheirClosedSales()
        {
            var escola = Novo(new DOEstablecimento { Nome = "Sede Vending ET" });
            // Two machines of one school; only the first has sales of status 30 on it.
            var maquina = Novo(new DOVending { Nome = "Máquina Bar ET", Ativa = true, refEstablecimento = escola.ID });
            var outra = Novo(new DOVending { Nome = "Máquina Ginásio ET", refEstablecimento = escola.ID });
            Func<DOVending, int, DateTime, decimal, DODocumento> venda = (m, status, data, valor) =>
            {
                var d = Novo(new DODocumento { Data = data, Total = valor, TipoDocumentoTipo = 1, Status = status, refVending = m.ID });
                Novo(new DODocumentoLinha { refDocumento = d.ID, Descricao = "Água", Referencia = "A" + valor, Quant = 1, PrecoUnitario = valor });
                return d;
            };
            var antiga = venda(maquina, 30, DateTime.Now.AddDays(-2), 1.2m);
            var nova = venda(maquina, 30, DateTime.Now, 0.8m);
            // A sale of status 10 on the same machine is left out of the movements read below.
            venda(maquina, 10, DateTime.Now, 9.9m);
            // A sale on the other machine is left out when reading by the first machine's ID.
            venda(outra, 30, DateTime.Now, 3.3m);

            var maquinas = (JArray)Json(Call("GET", "OperadorVending/Maquinas", Vending))["Value"];
            // Machines list their school's name.
            Assert.Equal("Sede Vending ET", (string)maquinas.Single(m => (long)m["ID"] == outra.ID)["Estabelecimento"]);
            var todos = (JArray)Json(Call("GET", "OperadorVending/MovimentosPorMaquina?maquinaID=" + maquina.ID + "&ultimoMovimentoID=0", Vending))["Value"];
            // With last movement 0, both status-30 sales of the first machine are returned.
            Assert.Equal(new[] { antiga.ID, nova.ID }, todos.Select(m => (long)m["DocumentoID"]).OrderBy(id => id));
            // Only movements after the given ID are returned, leaving the newer sale.
            var depois = (JArray)Json(Call("GET", "OperadorVending/MovimentosPorMaquina?maquinaID=" + maquina.ID + "&ultimoMovimentoID=" + antiga.ID, Vending))["Value"];
            Assert.Equal("A0.8", (string)depois.Single()["Referencia"]);
            // From yesterday onwards only today's sale counts; the older one is two days old.
            var desde = (JArray)Json(Call("GET", "OperadorVending/MovimentosPorMaquinaApartirDe?maquinaID=" + maquina.ID + "&data=" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), Vending))["Value"];
            Assert.Equal(nova.ID, (long)desde.Single()["DocumentoID"]);
        }

        [Fact]
        public void TheCardPrinterListsOpenRequestsDownloadsTheirZipAndSetsTheirState()
        {
            var aluno = Utilizador();
            Novo(new DOCartao { refUtilizador = aluno.ID, CardNumber = Numbers.Next(100000000, int.MaxValue) });
            // A second before the requests, so reading from this moment finds them.
            var desde = DateTime.Now.AddSeconds(-1);
            var aberto = Novo(new DOCartaoPedido { refUtilizador = aluno.ID, Data = DateTime.Now, Estado = CartaoPedidoEstados.EmAberto });
            Novo(new DOCartaoPedidoConfiguracao { refCartaoPedido = aberto.ID, NomeTipoAbreviatura = "Primeiro", NomeMaxCaracteres = 4 });
            // A request in state 2, which must not be listed.
            var fechado = Novo(new DOCartaoPedido { refUtilizador = aluno.ID, Data = DateTime.Now, Estado = (CartaoPedidoEstados)2 });
            var data = "PedidoCartao/ObterPedidoCartaoApartirDe?data=" + Uri.EscapeDataString(desde.ToString("yyyy-MM-ddTHH:mm:ss.fff"));

            var pedidos = (JArray)Json(Call("GET", data, Cartoes))["Value"];
            // The open request is listed with its configuration values.
            Assert.Equal(4, (int)pedidos.Single(p => (long)p["CartaoPedidoID"] == aberto.ID)["NomeMaxCaracteres"]);
            Assert.DoesNotContain(pedidos, p => (long)p["CartaoPedidoID"] == fechado.ID);

            var zip = Call("GET", "PedidoCartao/DownloadPedidoCartao?pedidocartaoID=" + aberto.ID, Cartoes);
            // The zip is named after the system ID and the request ID.
            Assert.Contains("filename=" + DOLicenca.SysID() + "_" + aberto.ID + ".zip", zip.Headers);
            Assert.Contains("Content-Type: application/zip", zip.Headers);
            // A zip starts with the letters "PK".
            Assert.StartsWith("PK", zip.Body);
            // An unknown request ID answers 500.
            Assert.Equal(500, Call("GET", "PedidoCartao/DownloadPedidoCartao?pedidocartaoID=-1", Cartoes).Status);

            Assert.True((bool)Json(Call("POST", "PedidoCartao/AtualizacaoEstado?pedidocartaoID=" + aberto.ID + "&estado=2", Cartoes))["Ok"]);
            // Setting state 2 removes the open request, and no other request made since the start
            // moment is open.
            Assert.Empty((JArray)Json(Call("GET", data, Cartoes))["Value"]);
        }
    }
}
