/*
 * Drives the mobile app's API under /Magic of the users' portal: a fixture hosts the back office
 * and the portal, points the portal's hub pushes at the back office, and makes sure a signing key
 * of 16 characters or more is set. Tests create users, cards, operators and enrolments straight
 * through App.DB2, sign requests with a Bearer token from Token or JwtOf, and read answers through
 * Json, which reports the whole response when parsing fails. Settings a test changes are put back
 * by Parametros, by finally blocks or by deleting them. Pushes are observed with HubClient
 * connections to the back office's hub, joined to the groups the API sends to.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Text;
using IntegracoesDeDados.Logica.Inovar;
using Microsoft.IdentityModel.Tokens;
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
    /// The mobile app's API (MagicAPI) under /Magic of the users' portal, hosted in-process; its pushes go to the hub of the
    /// back office, hosted beside it and named in the users' portal's setting SignalrBaseAddress.
    /// </summary>
    [Collection("Database")]
    public class MagicTests : IClassFixture<MagicTests.Sites>
    {
        public class Sites : IDisposable
        {
            /// <summary>
            /// Made by the field initializer, before the constructor body, so it can be served
            /// first.
            /// </summary>
            public readonly PortalSite BackOffice = new PortalSite(false);
            public readonly PortalSite Site;
            public readonly string HubUrl;

            public Sites()
            {
                // Serve runs before the portal is built, because the portal's Web.config is
                // rewritten with this URL while the site is prepared.
                HubUrl = BackOffice.Serve();
                Site = new PortalSite(false, "JalroDex", "/PortalServerInfo/GetVersion", root =>
                {
                    var config = Path.Combine(root, "Web.config");
                    File.WriteAllText(config, File.ReadAllText(config).Replace("value=\"http://localhost:8080/\"", "value=\"" + HubUrl + "\""));
                });
                // A key shorter than 16 characters is replaced with a longer one and never put
                // back; the HMAC-SHA256 tokens below are signed and checked with it.
                if (App.Parametros.Integracao.MagicApiSecretKey.Length < 16) DOConfigParam.SaveParam("MagicApiSecretKey", "chave-secreta-dos-testes-da-app-magic");
            }

            public void Dispose()
            {
                // The portal, which pushes to the back office, stops first.
                Site.Dispose();
                BackOffice.Dispose();
            }
        }

        readonly PortalSite _site;
        readonly Sites _sites;
        public MagicTests(Sites sites) { _sites = sites; _site = sites.Site; }

        internal static string Token(long utilizadorID, long operadorID = 0)
        {
            // CreateJwt gets the user and operator IDs as text and the current UTC ticks; an
            // operator token passes 0 as user, a user token 0 as operator.
            return AppDalraBex.CreateJwt(utilizadorID.ToString(), operadorID.ToString(), DateTime.UtcNow.Ticks);
        }

        /// <summary>A request of the app: GET (or POST with a JSON body) of /Magic/{url}, with the Bearer token when given.</summary>
        internal static Response Api(PortalSite site, string url, string token = null, string post = null)
        {
            // post picks the method: null is a GET, anything else a POST, and an empty string a
            // POST with no body; a given token goes in an Authorization: Bearer header.
            return site.Api(post == null ? "GET" : "POST", "/Magic/" + url, post == "" ? null : post, false,
                             token == null ? new string[0] : new[] { "Authorization: Bearer " + token });
        }

        Response Api(string url, string token = null, string post = null) { return Api(_site, url, token, post); }

        internal static JToken Json(Response r)
        {
            // JToken rather than JObject, as answers can be arrays, plain values or strings.
            try { return JToken.Parse(r.Body); }
            catch (Newtonsoft.Json.JsonReaderException) { throw new Exception(r.ToString()); }
        }

        static DOUtilizador Utilizador(string pin, out long card, int tipo = (int)UtilizadorGrupoTipos.Aluno)
        {
            DOUtilizador utilizador;
            // The portal tests' helper makes the user and card; the user then gets the type and a
            // Processo equal to the card number, which DadosAluno and the Processo queries look
            // up.
            card = JalroDexTests.Utilizador(pin, out utilizador);
            utilizador.Tipo = (UtilizadorGrupoTipos)tipo;
            utilizador.Processo = card;
            Assert.True(App.DB2.Update(utilizador).Ok);
            // The card is read back by number, as the helper returns only the number.
            var cartao = DOCartao.GetByCardNumber(card);
            // An active card with serial S plus its number, the value the serial reads send.
            cartao.Estado = CartaoEstados.Activo;
            cartao.Serial = "S" + card;
            Assert.True(App.DB2.Update(cartao).Ok);
            return utilizador;
        }

        static DOOperador Operador(string pin, out long card, out DOUtilizador utilizador)
        {
            utilizador = Utilizador(pin, out card);
            // The operator is tied to a user, so its sign-in uses that user's card and PIN.
            var operador = new DOOperador { Nome = "Operador " + card, refUtilizador = utilizador.ID };
            Assert.True(App.DB2.Insert(operador).Ok);
            return operador;
        }

        /// <summary>The active school year (made when there is none) with the user enrolled.</summary>
        static DOAnoLectivo Matricula(DOUtilizador utilizador)
        {
            // The active school year is reused when there is one; otherwise an active one for this
            // year is inserted.
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            if (ano == null) Assert.True(App.DB2.Insert(ano = new DOAnoLectivo { Nome = "Ano dos testes", Ano = DateTime.Now.Year, Activo = true }).Ok);
            // Lunch access and the Monday flag are set, which DadosAluno answers as the
            // HorasAlmoco and Segunda exit permissions.
            Assert.True(App.DB2.Insert(new DOUtilizadorAnoLectivo { refUtilizador = utilizador.ID, refAnoLectivo = ano.ID, AcessoAlmoco = true, AlmocoSeg = true }).Ok);
            return ano;
        }

        /// <summary>Puts back, when disposed, the settings' values (or their absence) as they are now.</summary>
        internal sealed class Parametros : IDisposable
        {
            /// <summary>
            /// Each key mapped to its global value (refPosto null) when the object was made, or to
            /// null where no row existed.
            /// </summary>
            readonly System.Collections.Generic.Dictionary<string, string> _antes;
            public Parametros(params string[] chaves)
            {
                // FirstOrDefault()?.Valor gives null for an absent row, which Dispose treats as
                // delete.
                _antes = chaves.ToDictionary(c => c, c => App.DB2.Query<DOConfigParam>().Where("Chave = @c and refPosto is null").Parameters(new { c }).FirstOrDefault()?.Valor);
            }
            public void Dispose()
            {
                // Keys absent before are deleted again; the others are saved back with their
                // earlier value.
                foreach (var p in _antes)
                    if (p.Value == null) App.DB2.Delete<DOConfigParam>("Chave = @Chave and refPosto is null", new { Chave = p.Key });
                    else DOConfigParam.SaveParam(p.Key, p.Value);
            }
        }

        static string JwtOf(DateTime expires, string key)
        {
            // Signs with HMAC-SHA256 over the key's UTF-8 bytes; claims utid 1, opid 0 and dt 5,
            // valid from two hours before expires until expires.
            var credentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key)), SecurityAlgorithms.HmacSha256);
            return new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: new[] { new Claim("utid", "1"), new Claim("opid", "0"), new Claim("dt", "5") },
                                                                                 notBefore: expires.AddHours(-2), expires: expires, signingCredentials: credentials));
        }

        /// <summary>
        /// Open and secured Sistema actions answer the school, version, currency and menus, and
        /// WebMenuRefeicoes switches menu 7 in and out.
        /// </summary>
        [Fact]
        public void SettingsAnswerTheSchoolItsCurrencyAndTheMenusTheFlagsOpen()
        {
            var escola = DOEscola.Get();
            // The school and pt-PT currency rows are inserted only when absent, so existing values
            // are what gets compared.
            if (escola == null) Assert.True(App.DB2.Insert(escola = new DOEscola { Nome = "Escola da App", Email = "app@escola.pt", Principal = true }).Ok);
            if (DOLanguageRegional.GetFromLanguage("pt-PT") == null) Assert.True(App.DB2.Insert(new DOLanguageRegional { Language = "pt-PT", MoneySymbol = "€" }).Ok);
            // A token for user 1; the secured actions here only check the token, not the user.
            var token = Token(1);

            var configuracao = Json(Api("Sistema/Configuracao", token));
            Assert.Equal(escola.Nome, (string)configuracao["Value"]["Escola"]);
            Assert.True((bool)configuracao["Value"]["LoginNumeroCartao"]);
            // The version is four dot-separated numbers inside JSON quotes.
            Assert.Matches("^\"\\d+\\.\\d+\\.\\d+\\.\\d+\"$", Api("Sistema/Versao", token).Body);
            // These actions answer without a token.
            Assert.Equal("\"" + escola.Nome + "\"", Api("Sistema/Entidade").Body);
            Assert.Equal("\"" + escola.Nome + "\"", Api("Sistema/Escola").Body);
            Assert.Equal(escola.Email, (string)Json(Api("Sistema/Contactos"))["Email"]);
            Assert.Equal(0, (int)Json(Api("Sistema/ConfiguracaoTipoRefeicoes", token))["Value"]); // SIGE's own meals
            Assert.Equal("\"" + DOLanguageRegional.GetFromLanguage("pt-PT").MoneySymbol + "\"", Api("Sistema/GetMoedaUtilizada").Body);

            try
            {
                // finally leaves WebMenuRefeicoes False whatever fails.
                DOConfigParam.SaveParam("WebMenuRefeicoes", "True");
                Assert.Contains(7, Json(Api("Sistema/GetMenusMostrar"))["Value"].Select(m => (int)m)); // Refeicoes
                DOConfigParam.SaveParam("WebMenuRefeicoes", "False");
                Assert.DoesNotContain(7, Json(Api("Sistema/GetMenusMostrar"))["Value"].Select(m => (int)m));
            }
            finally { DOConfigParam.SaveParam("WebMenuRefeicoes", "False"); }
        }

        /// <summary>
        /// Card and PIN sign-in answers a token the secured actions accept; the staff sign-ins take
        /// only a Docente, and the companion sign-in only once a companion link exists.
        /// </summary>
        [Fact]
        public void SignInsAnswerATokenTheSecuredActionsAcceptAndTheStaffAndCompanionSignInsTheirUsersOnly()
        {
            long card, cardDocente;
            var aluno = Utilizador("2580", out card);
            var docente = Utilizador("1234", out cardDocente, (int)UtilizadorGrupoTipos.Docente);

            // The token from this answer is used at once on a secured action.
            var login = Json(Api("Autenticacao/Login?NumeroCartao=" + card + "&pin=2580"));
            Assert.True((bool)login["Ok"], login.ToString());
            Assert.Equal(aluno.ID, (long)login["Value"]["ID"]);
            Assert.True((bool)Json(Api("Autenticacao/GetUserByID?userID=" + aluno.ID, (string)login["Value"]["Token"]))["Ok"]);
            Assert.Equal("Número de cartão ou PIN errado", (string)Json(Api("Autenticacao/Login?NumeroCartao=" + card + "&pin=0000"))["Message"]);

            // LoginApp takes a JSON body; it signs the teacher in, with a message containing
            // inseguro.
            var app = Json(Api("Autenticacao/LoginApp", post: "{\"NumeroCartao\":\"" + cardDocente + "\",\"Pin\":\"1234\"}"));
            Assert.True((bool)app["Ok"]);
            Assert.Contains("inseguro", (string)app["Message"]);

            // The staff sign-ins refuse the pupil and accept the Docente, by query string and by
            // JSON body.
            Assert.Equal("Credenciais de acesso inválidas", (string)Json(Api("Autenticacao/LoginDocenteNaoDocente?NumeroCartao=" + card + "&pin=2580"))["Message"]);
            Assert.Equal(docente.ID, (long)Json(Api("Autenticacao/LoginDocenteNaoDocente?NumeroCartao=" + cardDocente + "&pin=1234"))["Value"]["ID"]);
            Assert.False((bool)Json(Api("Autenticacao/LoginDocentesNaoDocentes", post: "{\"NumeroCartao\":\"" + card + "\",\"Pin\":\"2580\"}"))["Ok"]);
            Assert.True((bool)Json(Api("Autenticacao/LoginDocentesNaoDocentes", post: "{\"NumeroCartao\":\"" + cardDocente + "\",\"Pin\":\"1234\"}"))["Ok"]);

            var acompanhante = "{\"NumeroCartao\":\"" + cardDocente + "\",\"Pin\":\"1234\"}";
            // The companion sign-in is refused until a DOAcessosAcompanhados row makes the teacher
            // the pupil's companion.
            Assert.False((bool)Json(Api("Autenticacao/LoginAcompanhantes", post: acompanhante))["Ok"]);
            Assert.True(App.DB2.Insert(new DOAcessosAcompanhados { refUtilizadorAcompanhante = docente.ID, refUtilizadorAcompanhado = aluno.ID }).Ok);
            Assert.True((bool)Json(Api("Autenticacao/LoginAcompanhantes", post: acompanhante))["Ok"]);
        }

        /// <summary>
        /// An operator's sign-in answers menu rights from its security profile, and afterwards the
        /// user's PIN is no longer stored as typed.
        /// </summary>
        [Fact]
        public void AnOperatorSignsInWithItsMenuRightsAndItsPlainPinIsStoredHashed()
        {
            long card;
            DOUtilizador utilizador;
            var operador = Operador("7531", out card, out utilizador);
            // A uniquely named profile holding only AppAccessRefeitorio and given to the operator.
            var perfil = new DOSecurityProfile { Nome = "App " + Guid.NewGuid().ToString("N") };
            Assert.True(App.DB2.Insert(perfil).Ok);
            // The key is inserted only when absent, so repeated runs do not add it twice.
            if (!App.DB2.Query<DOSecurityKey>().Where("Value = 'AppAccessRefeitorio'").Any()) Assert.True(App.DB2.Insert(new DOSecurityKey { Value = "AppAccessRefeitorio", Disponivel = true }).Ok);
            Assert.True(App.DB2.Insert(new DOSecurityProfileKey { refSecurityProfile = perfil.ID, SecurityKey = "AppAccessRefeitorio" }).Ok);
            Assert.True(App.DB2.Insert(new DOSecurityOperatorProfile { refSecurityProfile = perfil.ID, refOperador = operador.ID }).Ok);

            var login = Json(Api("Autenticacao/OperadorLogin?NumeroCartao=" + card + "&senha=7531"));
            Assert.True((bool)login["Ok"], login.ToString());
            // The profile's one key opens the canteen menu and not the access menu.
            Assert.True((bool)login["Value"]["MenuAppAcessos"]["TemMenuRefeitorio"]);
            Assert.False((bool)login["Value"]["MenuAppAcessos"]["TemMenuAcessos"]);
            // The operator's token is accepted by a canteen action.
            Assert.True((bool)Json(Api("Refeitorio/GetPeriodos?refeitorioID=1", (string)login["Value"]["Token"]))["Ok"]);
            // After the sign-in the stored Pin is no longer 7531.
            Assert.NotEqual("7531", DOUtilizador.GetById(utilizador.ID).Pin);
            Assert.False((bool)Json(Api("Autenticacao/OperadorLogin?NumeroCartao=" + card + "&senha=0000"))["Ok"]);
        }

        /// <summary>
        /// An expired token signed with the right key is refused; RefreshJwt swaps it with a
        /// refresh token built from the user and its dt, and GetJwt issues one from a hash.
        /// </summary>
        [Fact]
        public void AnExpiredTokenIsRenewedByItsRefreshKeyAndGetJwtByTheDaysHash()
        {
            long card;
            var utilizador = Utilizador("8642", out card);
            var key = App.Parametros.Integracao.MagicApiSecretKey;
            // Signed with the real key but expired an hour ago, with dt 12345, the value the
            // refresh token below is built from.
            var expirado = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
                claims: new[] { new Claim("utid", utilizador.ID.ToString()), new Claim("opid", "0"), new Claim("dt", "12345") },
                notBefore: DateTime.UtcNow.AddHours(-3), expires: DateTime.UtcNow.AddHours(-1),
                signingCredentials: new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key)), SecurityAlgorithms.HmacSha256)));
            Assert.Equal(401, Api("Sistema/Versao", expirado).Status);

            // The expired token still goes as Bearer; the answer's Value is the new token, which
            // is accepted.
            var novo = Json(Api("Autenticacao/RefreshJwt?refreshToken=" + AppDalraBex.CreateRefreshToken(utilizador.ID.ToString(), 12345), expirado));
            Assert.Equal(200, Api("Sistema/Versao", (string)novo["Value"]).Status);
            // A wrong refresh token, or a hash of another string, answers 401.
            Assert.Equal(401, Api("Autenticacao/RefreshJwt?refreshToken=errada", expirado).Status);
            Assert.Equal(401, Api("Autenticacao/RefreshJwt?refreshToken=" + AppDalraBex.GetHashString(utilizador.ID + "012345"), expirado).Status);

            // The hash is of the user ID, its Processo and DateTime.Now formatted with the pattern
            // shown, joined as text.
            var hash = AppDalraBex.GetHashString(utilizador.ID + "" + utilizador.Processo + DateTime.Now.ToString("yyyy-mm-dd"));
            var jwt = Json(Api("Autenticacao/GetJwt?hashKey=" + hash + "&utilizadorID=" + utilizador.ID));
            Assert.Equal(200, Api("Sistema/Versao", (string)jwt["Value"]["Token"]).Status);
            // A wrong hash answers Ok false rather than 401.
            Assert.False((bool)Json(Api("Autenticacao/GetJwt?hashKey=errada&utilizadorID=" + utilizador.ID))["Ok"]);
        }

        /// <summary>
        /// The right key with a future expiry passes; no token, another key's token and one expired
        /// ten minutes ago each get 401 with Token inválido; an open action needs none.
        /// </summary>
        [Fact]
        public void SecuredActionsRefuseNoTokenAnotherKeysAndAnExpiredOneAndOpenActionsNeedNone()
        {
            var key = App.Parametros.Integracao.MagicApiSecretKey;
            Assert.Equal(200, Api("Sistema/Versao", JwtOf(DateTime.UtcNow.AddHours(1), key)).Status);
            foreach (var token in new[] { null, JwtOf(DateTime.UtcNow.AddHours(1), "outra-chave-de-outra-instalacao"), JwtOf(DateTime.UtcNow.AddMinutes(-10), key) })
            {
                var refused = Api("Sistema/Versao", token);
                Assert.Equal(401, refused.Status);
                Assert.Equal("\"Token inválido\"", refused.Body);
            }
            // GetMenusMostrar answers 200 with no token at all.
            Assert.Equal(200, Api("Sistema/GetMenusMostrar").Status);
        }

        /// <summary>
        /// Profiles by user ID, and a pupil's data by Processo with the card number and the exit
        /// permissions from its enrolment.
        /// </summary>
        [Fact]
        public void ProfilesAndThePupilsDataAnswerTheUsersCardBalancesAndExitPermissions()
        {
            long card;
            var aluno = Utilizador("9753", out card);
            Matricula(aluno);
            var token = Token(aluno.ID);

            var perfil = Json(Api("Autenticacao/GetUtilizadorByID?userID=" + aluno.ID, token));
            // IDAlunoSige in the profile is the user's own ID.
            Assert.Equal(aluno.ID, (long)perfil["Value"]["IDAlunoSige"]);
            var user = Json(Api("Autenticacao/GetUserByID?userID=" + aluno.ID, token));
            // GetUserByID answers a new token, which the API accepts.
            Assert.Equal(200, Api("Sistema/Versao", (string)user["Value"]["Token"]).Status);

            // Processo is the card number the helper set.
            var dados = Json(Api("Autenticacao/DadosAluno?Processo=" + aluno.Processo, token));
            Assert.True((bool)dados["Ok"], dados.ToString());
            Assert.Equal(card.ToString(), (string)dados["Value"]["CartaoNumero"]);
            Assert.True((bool)dados["Value"]["AutorizacoesSaida"]["HorasAlmoco"]);
            Assert.True((bool)dados["Value"]["AutorizacoesSaida"]["Segunda"]);
            // An unknown Processo answers the message and no data.
            Assert.Equal("Não existe utilizador associado", (string)Json(Api("Autenticacao/DadosAluno?Processo=-1", token))["Message"]);
        }

        /// <summary>The app's QR code of a workstation, as base64 JSON.</summary>
        internal static string QRCode(QRCodeTipos tipo, string chave, int? aplicacao = null)
        {
            // Serialises Tipo, Chave and Aplicacao to JSON, base64-encodes its UTF-8 bytes and
            // escapes the result for a query string, as base64 can hold +, / and =; a null
            // Aplicacao stays null in the JSON.
            return Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(new { Tipo = tipo, Chave = chave, Aplicacao = aplicacao }))));
        }

        /// <summary>
        /// Each QR code kind the app reads reaches its listener through the back office hub: a
        /// session and card with no PIN to the kiosk, a sign-in to the login page, a meal to the
        /// canteen screen, an extra card with PIN to the kiosk; bad codes get messages.
        /// </summary>
        [Fact]
        public void AReadQRCodeStartsTheSessionOrSignInOfTheWorkstationThroughTheBackOfficesHub()
        {
            long card;
            var utilizador = Utilizador("1470", out card);
            Matricula(utilizador);
            // Quiosque plus eight hex digits, a unique name, since the hub groups are named after
            // the workstation.
            var posto = new DOPosto { Nome = "Quiosque" + Guid.NewGuid().ToString("N").Substring(0, 8), Aplicacao = 4 };
            Assert.True(App.DB2.Insert(posto).Ok);
            // A hardware row with an extra identifier, which the CartaoExtra code names instead of
            // the workstation.
            var hardware = new DOPostoHardware { refPosto = posto.ID, Tipo = 1 };
            Assert.True(App.DB2.Insert(hardware).Ok);
            var extra = "EXTRA-" + Guid.NewGuid().ToString("N");
            Assert.True(App.DB2.Insert(new DOPostoHardwareExtra { refPostoHardware = hardware.ID, Identificador = extra }).Ok);
            // Workstation keys start with this installation's SysID and an underscore; another
            // prefix is refused below.
            var sysID = DOLicenca.SysID();
            var token = Token(utilizador.ID);
            // Each read posts IniciarSessao with an empty body; checking that Ok is present
            // reports the whole response when the answer is not that JSON.
            Func<string, JToken> ler = qr =>
            {
                var r = Api("Sistema/IniciarSessao?chavePosto=" + qr + "&utilizadorID=" + utilizador.ID, token, "");
                Assert.True(Json(r)["Ok"] != null, r.ToString());
                return Json(r);
            };

            // Three connections: the kiosk named after the workstation, the login page and the
            // canteen page, each joining the group the API sends to.
            using (var quiosque = new HubClient(_sites.HubUrl, "kiosk", posto.Nome))
            using (var paginaDeLogin = new HubClient(_sites.HubUrl, "browser"))
            using (var refeitorio = new HubClient(_sites.HubUrl, "browser", hostname: posto.Nome.ToLower())) // (the page writes its hostname in lower case)
            {
                // The kiosk's group is app- plus the lower-case name.
                quiosque.Call("JoinGroupHardwareService", "app-" + posto.Nome.ToLower(), 0);
                // The login page's group is login plus the workstation ID, the text the CartaoApp
                // code carries after the SysID.
                paginaDeLogin.Call("JoinGroupLoginApp", "login" + posto.ID);
                refeitorio.Call<JObject>("JoinGroupsRefeitorios", 0, 0);
                System.Threading.Thread.Sleep(1000); // (the canteen screen's join does not wait for the group's change)

                // A workstation code for application 4 sends the kiosk NewCardDetected with the
                // user's ID and SemPin true.
                Assert.True((bool)ler(QRCode(QRCodeTipos.Posto, sysID + "_" + posto.ID, 4))["Ok"]);
                var sessao = quiosque.WaitFor("NewCardDetected", a => (long)a[0]["Value"]["UserId"] == utilizador.ID && (bool)a[0]["Value"]["SemPin"]);
                Assert.NotNull(sessao);

                // A CartaoApp code sends the login page LoginByApp with the user's card number.
                Assert.True((bool)ler(QRCode(QRCodeTipos.CartaoApp, sysID + "_login" + posto.ID))["Ok"]);
                Assert.Equal(card, (long)paginaDeLogin.WaitFor("LoginByApp")[0]);

                // A meal code for application 5 sends the canteen screen NewAcess with the user's
                // name.
                Assert.True((bool)ler(QRCode(QRCodeTipos.Refeicao, sysID + "_" + posto.ID, 5))["Ok"]);
                Assert.Equal(utilizador.Nome, (string)refeitorio.WaitFor("NewAcess", a => (long?)a[0]["userId"] == utilizador.ID)[0]["name"]);

                // The extra card code sends the kiosk NewCardDetected with the card number and
                // SemPin false.
                Assert.True((bool)ler(QRCode(QRCodeTipos.CartaoExtra, extra))["Ok"]);
                Assert.NotNull(quiosque.WaitFor("NewCardDetected", a => !(bool)a[0]["Value"]["SemPin"] && (long)a[0]["Value"]["CardNumber"] == card));
            }

            // A key with another prefix is invalid; an unknown workstation ID, -5, fails
            // identification.
            Assert.Equal("QRCode inválido...", (string)ler(QRCode(QRCodeTipos.Posto, "OutraEscola_" + posto.ID))["Message"]);
            Assert.Equal("Falha na identificação do posto", (string)ler(QRCode(QRCodeTipos.Posto, sysID + "_-5"))["Message"]);
            // A top-up code names a vending machine by identifier: an unknown one is invalid, and
            // a known active one answers the communication error here.
            Assert.Equal("QRCode inválido...", (string)ler(QRCode(QRCodeTipos.Carregamento, "maquina-que-nao-existe"))["Message"]);
            var maquina = new DOVending { Nome = "Máquina", Identificador = "VND-" + Guid.NewGuid().ToString("N"), Ativa = true };
            Assert.True(App.DB2.Insert(maquina).Ok);
            Assert.Equal("Erro na comunicação com a máquina", (string)ler(QRCode(QRCodeTipos.Carregamento, maquina.Identificador))["Message"]);
        }

        /// <summary>
        /// Meals are served by card, serial, QR code and paper ticket against the booked count, in
        /// the one canteen the operator may see.
        /// </summary>
        [Fact]
        public void TheCanteenOperatorSeesItsCanteensAndServesMealsByCardSerialQRCodeAndPaperTicket()
        {
            long card;
            DOUtilizador aluno;
            var operador = Operador("3690", out card, out aluno);
            DORefeitorio cantina = new DORefeitorio { Nome = "Cantina " + card }, outra = new DORefeitorio { Nome = "Bar " + card };
            Assert.True(App.DB2.Insert(cantina).Ok && App.DB2.Insert(outra).Ok);
            // The view permission names only the canteen, so the bar is left out of the operator's
            // list.
            Assert.True(App.DB2.Insert(new DOPermissoesVisualizacao { refOperador = operador.ID, Tipo = global::QuabeLor.Core.DataObjects.FilterTypes.Refeitorio, refRefeitorio = cantina.ID }).Ok);
            var periodo = new DOProdPeriodo { Nome = "Almoço" };
            var prato = new DOProduto { Descricao = "Prato do dia" };
            Assert.True(App.DB2.Insert(periodo).Ok && App.DB2.Insert(prato).Ok);
            // Two bookings for today: one of 3 meals, and the paper ticket's of 1 meal stored as
            // already consumed.
            var marcada = new DORefeicao { refUtilizador = aluno.ID, refProduto = prato.ID, refPeriodo = periodo.ID, refRefeitorio = cantina.ID, DataRefeicao = DateTime.Today, RefeicoesMarcadas = 3 };
            var senha = new DORefeicao { refUtilizador = aluno.ID, refProduto = prato.ID, refPeriodo = periodo.ID, refRefeitorio = cantina.ID, DataRefeicao = DateTime.Today, RefeicoesMarcadas = 1, RefeicoesConsumidas = 1 };
            Assert.True(App.DB2.Insert(marcada).Ok && App.DB2.Insert(senha).Ok);
            senha.RefeicoesConsumidas = 0;
            // An operator token: user 0 and the operator's ID.
            var token = Token(0, operador.ID);
            var servir = "operadorID=" + operador.ID + "&refeitorioID=" + cantina.ID + "&periodoID=" + periodo.ID;

            Assert.Equal(new[] { cantina.ID }, Json(Api("Refeitorio/GetRefeitorios?OperadorID=" + operador.ID, token))["Value"].Select(r => (long)r["ID"]));
            Assert.Contains(periodo.ID, Json(Api("Refeitorio/GetPeriodos?refeitorioID=" + cantina.ID, token))["Value"].Select(r => (long)r["ID"]));
            // Card number, serial and access QR code each serve one of the 3 booked meals.
            foreach (var leitura in new[] { "ConsumirPorCartao?NumeroCartao=" + card, "ConsumirPorSerial?serial=S" + card, "ConsumirPorQRCode?qrcode=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(SIGE.Business.QRCode.QRCodeAccess.Generate(aluno)))) })
            {
                var servida = Json(Api("Refeitorio/" + leitura + "&" + servir, token))["Value"];
                Assert.True((bool)servida["Autorizado"], leitura + ": " + servida);
                Assert.Equal("Prato do dia", (string)servida["Produto"]);
            }
            // A fourth read finds nothing left, as the ticket's meal is stored consumed.
            Assert.Equal("Refeição já consumida", (string)Json(Api("Refeitorio/ConsumirPorCartao?NumeroCartao=" + card + "&" + servir, token))["Value"]["Motivo"]);

            // the paper ticket: the meal's zero-padded ID and a check digit
            Assert.True(App.DB2.UpdateProperties<DORefeicao>(new { RefeicoesConsumidas = 0 }, senha.ID).Ok);
            // The ticket text is the meal's ID padded to nine digits plus a 7, e.g. ID 42 gives
            // 0000000427, then base64-encoded and escaped.
            var ticket = Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(senha.ID.ToString("D9") + "7")));
            // Read at the bar, the ticket is refused as being for another canteen.
            var outroRefeitorio = Json(Api("Refeitorio/ConsumirPorQRCode?qrcode=" + ticket + "&operadorID=" + operador.ID + "&refeitorioID=" + outra.ID + "&periodoID=" + periodo.ID, token));
            Assert.Equal("Senha de refeição para outro refeitório!", (string)outroRefeitorio["Message"]);
            Assert.False((bool)outroRefeitorio["Value"]["Autorizado"]);
            Assert.True((bool)Json(Api("Refeitorio/ConsumirPorQRCode?qrcode=" + ticket + "&" + servir, token))["Value"]["Autorizado"]);

            var contagem = Json(Api("Refeitorio/GetMarcacoesConsumos?refeitorioID=" + cantina.ID + "&periodoID=" + periodo.ID + "&data=" + DateTime.Today.ToString("yyyy-MM-dd"), token))["Value"].Single();
            // Booked 3 + 1 = 4; served 3 reads plus the ticket = 4.
            Assert.Equal(4, (int)contagem["TotalMarcadas"]);
            Assert.Equal(4, (int)contagem["TotalServidas"]);
            var historico = Json(Api("Refeitorio/GetHistorico?OperadorID=" + operador.ID + "&refeitorioID=" + cantina.ID + "&linesPerPage=10&page=1", token))["Value"];
            // The canteen's history holds 5 entries for the card: 3 served, the refusal as
            // consumed, and the ticket; the refusal at the bar shows only in the bar's history.
            Assert.Equal(5, historico.Count(h => (long?)h["Processo"] == card));
            Assert.Single(Json(Api("Refeitorio/GetHistorico?OperadorID=" + operador.ID + "&refeitorioID=" + outra.ID + "&linesPerPage=10&page=1", token))["Value"], h => !(bool)h["Autorizado"]);
        }

        /// <summary>
        /// A credit authorisation grows the balance; wallet and gateway references are issued but
        /// leave it unchanged; settings choose the top-up interface, amounts and fee.
        /// </summary>
        [Fact]
        public void TopUpsByCreditAuthorisationGrowTheBalanceAndTheWalletsReferencesStayUnpaid()
        {
            long card;
            var utilizador = Utilizador("1593", out card);
            // The Normal account must exist for the top-up to be posted.
            Assert.True(utilizador.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Ok);
            var token = Token(utilizador.ID);
            var u = "utilizadorID=" + utilizador.ID;

            // A POST with no body; the amount 12.5 goes in the query.
            var credito = Json(Api("Carregamento/CarregamentoAutorizacaoCredito?" + u + "&valor=12.5", token, ""));
            Assert.True((bool)credito["Ok"], credito.ToString());
            // A zero amount is refused.
            Assert.False((bool)Json(Api("Carregamento/CarregamentoAutorizacaoCredito?" + u + "&valor=0", token, ""))["Ok"]);
            Assert.Equal(12.5m, Json(Api("Utilizador/GetSaldoByUtilizadorID?" + u + "&tipoConta=1", token)).Value<decimal>());

            // Without a wallet registration references are refused; RegistarUtilizador creates
            // one.
            Assert.Equal("Não tem registo ativo na unicarwallet", (string)Json(Api("Carregamento/GetReferenciaMultibanco?" + u, token))["Message"]);
            var registo = "{\"UtilizadorID\":" + utilizador.ID + ",\"Nome\":\"Ana\",\"NIF\":\"123456789\"}";
            Assert.True((bool)Json(Api("Carregamento/RegistarUtilizador", token, registo))["Ok"]);
            Assert.NotEmpty((string)Json(Api("Carregamento/GetReferenciaMultibanco?" + u, token))["Value"]["Referencia"]);
            var payshop = (string)Json(Api("Carregamento/GetReferenciaPayShop?" + u, token))["Value"]["Referencia"];
            // Asked twice, PayShop answers the same reference.
            Assert.Equal(payshop, (string)Json(Api("Carregamento/GetReferenciaPayShop?" + u, token))["Value"]["Referencia"]);
            Assert.True((bool)Json(Api("Carregamento/CarregamentoMBWAY?" + u + "&numeroTelemovel=912345678&valor=10", token, ""))["Ok"]);
            Assert.NotEmpty((string)Json(Api("Carregamento/CarregamentoGatewayMultibanco?" + u + "&valor=10", token, ""))["Value"]["Referencia"]);
            // No reference or payment request is paid, so the balance is still 12.5.
            Assert.Equal(12.5m, Json(Api("Utilizador/GetSaldoByUtilizadorID?" + u + "&tipoConta=1", token)).Value<decimal>());

            // Parametros snapshots all eight keys, VendeProdutosPelaContaSIGA included though set
            // only at the end, so the block leaves each as it found it.
            using (new Parametros("MultibancoVisivel", "APIPagamentoTipos", "IntegracaoSIGAActiva", "VendeProdutosPelaContaSIGA", "MontanteMinimo", "MontanteMaximo", "TermosCondicoesWallet", "TermosCondicoesWalletPdf"))
            {
                // Each entry splits at '=' into key and value; no value holds another '='.
                foreach (var p in new[] { "MultibancoVisivel=true", "APIPagamentoTipos=ValnotraWallet", "IntegracaoSIGAActiva=false", "MontanteMinimo=5", "MontanteMaximo=100", "TermosCondicoesWallet=<p>Termos</p>", "TermosCondicoesWalletPdf=termos.pdf" })
                    DOConfigParam.SaveParam(p.Split('=')[0], p.Split('=')[1]);
                Assert.True((bool)Json(Api("Carregamento/CarregamentoAtivo", token))["Value"]);
                Assert.Equal(4, Json(Api("Carregamento/GetModosDisponiveis?" + u, token))["Value"].Count());
                var carteira = Json(Api("Carregamento/CarregamentoDisponivel?" + u, token))["Value"];
                // The ValnotraWallet payment type gives interface 1; below, Gateway gives 2 and an
                // active SIGA integration 3.
                Assert.Equal(1, (int)carteira["Interface"]);
                // The commission is shown as text ending in 1,5% with a decimal comma.
                Assert.EndsWith(" - 1,5%", (string)carteira["Tipos"][0]["Comissoes"][0]);
                var taxa = Json(Api("Carregamento/CalcularTaxa?montante=10,00&tipo=1", token))["Value"];
                // 10,00 at 1.5% is a fee of 0.15; an amount of 1 is under the minimum of 5 and
                // refused.
                Assert.Equal(0.15m, (decimal)taxa["Taxa"]);
                Assert.False((bool)Json(Api("Carregamento/CalcularTaxa?montante=1&tipo=1", token))["Value"]["Ok"]);
                Assert.Equal("<p>Termos</p>", (string)Json(Api("Carregamento/GetTermosCondicoes?" + u, token))["Value"]);
                Assert.Equal("termos.pdf", (string)Json(Api("Carregamento/GetTermosCondicoesPdf?" + u, token))["Value"]);
                Assert.NotEmpty((string)Json(Api("Carregamento/CarregamentoMultibancoOnline?" + u + "&valor=20", token, ""))["Value"]["Referencia"]);
                // 200 is over the maximum of 100 and refused; 20 got a reference above.
                Assert.False((bool)Json(Api("Carregamento/CarregamentoMultibancoOnline?" + u + "&valor=200", token, ""))["Ok"]);
                Assert.True((bool)Json(Api("Carregamento/CarregamentoGatewayMBWAY?" + u + "&numeroTelemovel=912345678&valor=10", token, ""))["Ok"]);
                Assert.Equal(12.5m, Json(Api("Utilizador/GetSaldoByUtilizadorID?" + u + "&tipoConta=1", token)).Value<decimal>());
                DOConfigParam.SaveParam("APIPagamentoTipos", "Gateway");
                var gateway = Json(Api("Carregamento/CarregamentoDisponivel?" + u, token))["Value"];
                Assert.Equal(2, (int)gateway["Interface"]);
                // The second type's maximum is the MontanteMaximo of 100.
                Assert.Equal(100m, (decimal)gateway["Tipos"][1]["ValorMaximo"]);
                DOConfigParam.SaveParam("IntegracaoSIGAActiva", "true");
                Assert.Equal(3, (int)Json(Api("Carregamento/CarregamentoDisponivel?" + u, token))["Value"]["Interface"]);
                DOConfigParam.SaveParam("VendeProdutosPelaContaSIGA", "true");
                // With products sold through the SIGA account, top-ups are no longer active.
                Assert.False((bool)Json(Api("Carregamento/CarregamentoAtivo", token))["Value"]);
            }
        }

        /// <summary>
        /// Balances per account type, the card's QR code and vCard, and alerts read and marked; a
        /// hidden plan of the type makes its balance 0.
        /// </summary>
        [Fact]
        public void TheUsersBalancesAccountsCardQRCodeAndAlertsAndAHiddenAccountTypesBalanceIsZero()
        {
            long card;
            var utilizador = Utilizador("4826", out card);
            var conta = utilizador.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            // A top-up of 7 on the Normal account, type 1.
            Assert.True(SIGE.Business.Logica.Documentos.Bases.DocOperations.Carregamento(7m, conta).Ok);
            var token = Token(utilizador.ID);
            var u = "utilizadorID=" + utilizador.ID;

            Assert.Equal(7m, Json(Api("Utilizador/GetSaldoByUtilizadorID?" + u + "&tipoConta=1", token)).Value<decimal>());
            // Type 3 has no account and answers 0.
            Assert.Equal(0m, Json(Api("Utilizador/GetSaldoByUtilizadorID?" + u + "&tipoConta=3", token)).Value<decimal>());
            Assert.NotEmpty(Json(Api("Utilizador/GetContasByUtilizadorID?" + u, token)));
            // A plan of account type 1 hidden from the portal makes that type's balance 0; finally
            // deletes every plan named Oculta.
            Assert.True(App.DB2.Insert(new DOPlano { Nome = "Oculta", TipoConta = 1, OcultarPortal = true }).Ok);
            try { Assert.Equal(0m, Json(Api("Utilizador/GetSaldoByUtilizadorID?" + u + "&tipoConta=1", token)).Value<decimal>()); }
            finally { App.DB2.Delete<DOPlano>("Nome = 'Oculta'", new { }); }

            var qrcode = Json(Api("Utilizador/CartaoQRCode?" + u, token)).Value<string>();
            // QRCodeAccess reads the user's ID back from the code the API made.
            Assert.Equal(utilizador.ID, SIGE.Business.QRCode.QRCodeAccess.GetUtilizadorID(qrcode).Value);
            // The gatekeeper's check of that code at point -1 names the user.
            var porteiro = Json(Api("Porteiro/ValidaAcessoQRCode?OperadorID=1&pontoAcesso=-1&tipo=1&qrcode=" + Uri.EscapeDataString(qrcode), token))["Value"];
            Assert.Equal(utilizador.ID, (long)porteiro["UtilizadorID"]);
            // The vCard is found by the card's serial.
            Assert.Equal("Aluno Portal", (string)Json(Api("Utilizador/GetVCard?serial=S" + card, token))["Value"]["Nome"]);

            var alerta = new DOUtilizadorAlerta { refUtilizador = utilizador.ID, Assunto = "Aviso", Texto = "Texto", Data = DateTime.Now };
            Assert.True(App.DB2.Insert(alerta).Ok);
            Assert.Equal("Aviso", (string)Json(Api("Alertas/GetAlertas?" + u, token)).Single()["Assunto"]);
            Assert.True(Json(Api("Alertas/SetLida?alertaID=" + alerta.ID, token)).Value<bool>());
            Assert.True(App.DB2.FindByKey<DOUtilizadorAlerta>(alerta.ID).Lida);
            // GetFerias answers one entry, and its SetLida accepts the same alert ID.
            Assert.Single(Json(Api("NorlaRio/GetFerias?" + u, token)));
            Assert.True(Json(Api("NorlaRio/SetLida?alertaID=" + alerta.ID, token)).Value<bool>());
        }

        /// <summary>
        /// A driver's buses and routes, and boardings checked by card, serial and QR code, each
        /// saved with the bus, position and whether it was manual.
        /// </summary>
        [Fact]
        public void TheBusDriverSeesItsBusesAndEachBoardingIsSavedWithItsReasonAndPosition()
        {
            long card;
            DOUtilizador motorista;
            var operador = Operador("2604", out card, out motorista);
            // The driver link ties the bus to the operator's user, so GetAutocarros lists it.
            var autocarro = new DOBusAutocarro { Designacao = "Autocarro " + card, Matricula = "AA-00-00", Lotacao = 50 };
            var percurso = new DOBuslPrecurso { Designacao = "Percurso " + card };
            Assert.True(App.DB2.Insert(autocarro).Ok && App.DB2.Insert(percurso).Ok);
            Assert.True(App.DB2.Insert(new DOBusAutocarroMotorista { refBusAutocarro = autocarro.ID, refUtilizador = motorista.ID }).Ok);
            long cardAluno;
            var aluno = Utilizador("2605", out cardAluno);
            var token = Token(0, operador.ID);
            // Every boarding sends stop 0 and the same position, 41.15 and -8.61.
            var viagem = "operadorID=" + operador.ID + "&autocarroID=" + autocarro.ID + "&percursoID=" + percurso.ID + "&paragemID=0&latitude=41.15&longitude=-8.61&tipo=1";

            Assert.Equal("AA-00-00", (string)Json(Api("Autocarro/GetAutocarros?operadorID=" + operador.ID, token))["Value"].Single()["Matricula"]);
            Assert.Contains(percurso.ID, Json(Api("Autocarro/GetPercursos?operadorID=" + operador.ID, token))["Value"].Select(p => (long)p["ID"]));
            Assert.Equal("Cartão não registado", (string)Json(Api("Autocarro/ValidaAcessoCartao?" + viagem + "&numeroCartao=-1", token))["Value"]["Motivo"]);
            Assert.Equal("Sem matricula no ano letivo", (string)Json(Api("Autocarro/ValidaAcessoCartao?" + viagem + "&numeroCartao=" + cardAluno, token))["Value"]["Motivo"]);
            Matricula(aluno);
            // A route ID one million above this one, so the pupil's route differs and the serial
            // read is refused.
            Assert.True(App.DB2.Insert(new DOUtilizadorPercurso { refUtilizador = aluno.ID, refBusPercurso = percurso.ID + 1000000 }).Ok);
            Assert.Equal("Percurso errado", (string)Json(Api("Autocarro/ValidaAcessoSerial?" + viagem + "&serial=S" + cardAluno, token))["Value"]["Motivo"]);
            Assert.True(App.DB2.Insert(new DOUtilizadorPercurso { refUtilizador = aluno.ID, refBusPercurso = percurso.ID }).Ok);
            Assert.True((bool)Json(Api("Autocarro/ValidaAcessoCartao?" + viagem + "&numeroCartao=" + cardAluno, token))["Value"]["Autorizado"]);

            var eventos = App.DB2.Query<DOAutocarroAcesso>().Where("refBusAutocarro = @A").Parameters(new { A = autocarro.ID }).OrderBy("ID").ToList();
            // Saved events in ID order follow the four reads: unknown card, not enrolled, wrong
            // route by serial, authorised; only the serial read is not manual.
            Assert.Equal(new[] { true, true, false, true }, eventos.Select(e => e.Manual));
            // Every event keeps the latitude sent.
            Assert.All(eventos, e => Assert.Equal(41.15, e.Latitude));
            Assert.Equal(4, Json(Api("Autocarro/GetHistorico?OperadorID=" + operador.ID + "&autocarroID=" + autocarro.ID + "&percursoID=" + percurso.ID + "&linesPerPage=10&page=1", token))["Value"].Count());
            var qrcode = Uri.EscapeDataString(SIGE.Business.QRCode.QRCodeAccess.Generate(aluno));
            // The access QR code also boards.
            Assert.True((bool)Json(Api("Autocarro/ValidaAcessoQRCode?" + viagem + "&qrcode=" + qrcode, token))["Value"]["Autorizado"]);

            // The stops are inserted out of order, the second first, and linked Ordem 2 before
            // Ordem 1; the list follows Ordem: Escola, Praça.
            DOBusParagem primeira = new DOBusParagem { Designacao = "Escola" }, segunda = new DOBusParagem { Designacao = "Praça" };
            Assert.True(App.DB2.Insert(segunda).Ok && App.DB2.Insert(primeira).Ok);
            Assert.True(App.DB2.Insert(new DOBusPrecursoParagem { refPrecurso = percurso.ID, refParagem = segunda.ID, Ordem = 2 }).Ok);
            Assert.True(App.DB2.Insert(new DOBusPrecursoParagem { refPrecurso = percurso.ID, refParagem = primeira.ID, Ordem = 1 }).Ok);
            Assert.Equal(new[] { "Escola", "Praça" }, Json(Api("Autocarro/GetParagens?percursoID=" + percurso.ID, token))["Value"].Select(p => (string)p["Nome"]));
        }

        /// <summary>
        /// The user's access points are listed, and one is opened through the hub's Open push to
        /// its controller; the gatekeeper's checks and the user's accesses are listed, counted and
        /// paged; attendance is read by external ID.
        /// </summary>
        [Fact]
        public void AccessPointsListedInTheirHoursOpenThroughTheHubAndTheAccessesAndGatekeepersChecksAreListed()
        {
            long card;
            var utilizador = Utilizador("6174", out card);
            // ExternalID carries the card number, which the attendance request sends; school
            // access is on.
            utilizador.ExternalID = card.ToString();
            utilizador.UsaAcessoEscolar = true;
            Assert.True(App.DB2.Update(utilizador).Ok);
            // The establishment's MISI code 4321 comes back in the attendance answer.
            var escola = new DOEstablecimento { Nome = "Escola " + card, IDMISI = 4321 };
            Assert.True(App.DB2.Insert(escola).Ok);
            var local = new DOAcessoLocal { Nome = "Local " + card, refEstablecimento = escola.ID };
            // sempre allows all day on every weekday and on holidays; nunca sets no weekday.
            DOAcessoRegraTime sempre = new DOAcessoRegraTime { AllDay = true, Feriados = true, DowDom = true, DowSeg = true, DowTer = true, DowQua = true, DowQui = true, DowSex = true, DowSab = true },
                              nunca = new DOAcessoRegraTime { AllDay = true, Feriados = true };
            Assert.True(App.DB2.Insert(local).Ok && App.DB2.Insert(sempre).Ok && App.DB2.Insert(nunca).Ok);
            // Four points: porta (rule regra, sempre), fechada (regra, nunca), patio (school rule,
            // sempre) and semTerminal (regra, sempre, no terminal).
            DOAcessoPonto porta = new DOAcessoPonto { Nome = "Porta " + card, refAcessoLocal = local.ID, refAcessoRegraTimeProfile = sempre.ID },
                          fechada = new DOAcessoPonto { Nome = "Fechada " + card, refAcessoLocal = local.ID, refAcessoRegraTimeProfile = nunca.ID },
                          patio = new DOAcessoPonto { Nome = "Entrada " + card, refAcessoLocal = local.ID, refAcessoRegraTimeProfile = sempre.ID },
                          semTerminal = new DOAcessoPonto { Nome = "Sem terminal " + card, refAcessoLocal = local.ID, refAcessoRegraTimeProfile = sempre.ID };
            DOAcessoRegra regra = new DOAcessoRegra { Nome = "Regra " + card }, escolar = new DOAcessoRegra { Nome = "Escolar " + card };
            Assert.True(new[] { porta, fechada, patio, semTerminal }.All(o => App.DB2.Insert(o).Ok) && App.DB2.Insert(regra).Ok && App.DB2.Insert(escolar).Ok);
            Assert.True(App.DB2.Insert(new DOAcessoRegraUtilizador { refAcessoRegra = regra.ID, refUtilizador = utilizador.ID }).Ok);
            foreach (var ponto in new[] { porta, fechada, patio, semTerminal })
            {
                // Rule-point links are written by SQL: patio to the school rule, the rest to
                // regra.
                App.DB2.Execute("insert into tblAcessoRegraPonto (refAcessoRegra, refAcessoPonto) values (@Regra, @Ponto)", new { Regra = ponto == patio ? escolar.ID : regra.ID, Ponto = ponto.ID });
                if (ponto != semTerminal) Assert.True(App.DB2.Insert(new DOAcessoTerminal { refAcessoPonto = ponto.ID, refRedeEthernet = 1 }).Ok);
            }
            // The user's school rule is escolar, which is how patio reaches the user.
            Assert.True(App.DB2.UpdateProperties<DOUtilizador>(new { refAcessoRegraEscolar = escolar.ID }, utilizador.ID).Ok);
            // A controller hardware row for porta; its ID names the hub group the door listens on.
            var controlador = new DOPostoHardware { refAcessoPonto = porta.ID };
            Assert.True(App.DB2.Insert(controlador).Ok);
            var token = Token(utilizador.ID);
            var u = "utilizadorID=" + utilizador.ID;

            Assert.Contains("Local " + card, Json(Api("Locais/Lista", token)).Select(l => (string)l["Nome"]));
            // Only patio and porta are listed, in that order; fechada and semTerminal are left
            // out.
            Assert.Equal(new[] { patio.ID, porta.ID }, Json(Api("PontosAcesso/ByUtilizadorID?" + u + "&localID=" + local.ID, token)).Select(p => (long)p["Id"]));
            using (var porteiro = new HubClient(_sites.HubUrl, "HardwareInterface", "porta" + card))
            {
                // The door joins the group named by the controller's ID.
                porteiro.Call("JoinGroupHardwareService", controlador.ID.ToString(), 0);
                // fechada is outside its hours; porta opens, and the controller gets one Open push
                // carrying its ID.
                Assert.Equal("Fora do horário permitido", (string)Json(Api("PontosAcesso/Abrir?" + u + "&pontoAcessoID=" + fechada.ID, token))["Message"]);
                Assert.True((bool)Json(Api("PontosAcesso/Abrir?" + u + "&pontoAcessoID=" + porta.ID, token))["Ok"]);
                Assert.Equal(controlador.ID, (long)porteiro.WaitFor("Open")[0]);
                Assert.Single(porteiro.Received("Open"));
            }
            var abertas = App.DB2.Query<DOUtilizadorAcesso>().Where("refUtilizador = @U").Parameters(new { U = utilizador.ID }).OrderBy("UtilizadorAcessoID").ToList();
            // Both tries are stored, the refusal first, each motive starting with [APP].
            Assert.Equal(new AccessValidation?[] { AccessValidation.NotAuth, AccessValidation.Ok }, abertas.Select(a => a.TipoAcesso));
            Assert.All(abertas, a => Assert.StartsWith("[APP]", a.Motivo));

            var validar = "OperadorID=1&pontoAcesso=" + porta.ID + "&tipo=1&";
            // A serial read at porta answers direction E.
            Assert.Equal("E", (string)Json(Api("Porteiro/ValidaAcessoSerial?" + validar + "serial=S" + card, token))["Value"]["Sentido"]);
            Assert.True((bool)Json(Api("Porteiro/ValidaAcessoCartao?" + validar + "NumeroCartao=" + card, token))["Value"]["Autorizado"]);
            Assert.Equal("Cartão não registado", (string)Json(Api("Porteiro/ValidaAcessoCartao?" + validar + "NumeroCartao=1", token))["Value"]["Motivo"]);
            Assert.Contains(porta.ID, Json(Api("Porteiro/GetPostosAcesso?OperadorID=1", token))["Value"].Select(p => (long)p["ID"]));
            // porta's history: the app's opening, the serial read, the card read and the unknown
            // card make 4.
            Assert.Equal(4, Json(Api("Porteiro/GetHistorico?OperadorID=1&pontoAcesso=" + porta.ID + "&linesPerPage=10&page=1", token))["Value"].Count());
            Assert.Equal(3, Json(Api("PontosAcesso/Eventos?pontoAcessoID=" + porta.ID + "&linesPerPage=10&page=1", token)).Count()); // the unknown card's has no user

            var acessos = Json(Api("Acessos/ByUtilizadorID?" + u + "&linesPerPage=10&page=1", token));
            // The user's own accesses: the refusal at fechada, the app's opening, the serial and
            // the card read make 4; TotalByUtilizadorID agrees.
            Assert.Equal(4, acessos.Count());
            Assert.Equal(acessos.Count(), Json(Api("Acessos/TotalByUtilizadorID?" + u, token)).Value<int>());
            // Page 2 at two per page holds the last 2 of the 4.
            Assert.Equal(2, Json(Api("Acessos/ByProcesso?processo=" + card + "&linesPerPage=2&page=2", token)).Count());
            Assert.Contains("Fechada " + card, Json(Api("Acessos/ListaPontosDeAcesso", token)).Select(p => (string)p["Nome"]));

            var entrada = DateTime.Today.AddHours(8);
            // An entry at 8:00 today, and a clock record of exit at the same time.
            Assert.True(App.DB2.Insert(new DOUtilizadorAcesso { refUtilizador = utilizador.ID, refPontoAcesso = porta.ID, refLocal = local.ID, Data = entrada, Hora = entrada, InOut = AcessoTipos.Entrada, TipoAcesso = AccessValidation.Ok }).Ok);
            DORelogioRegisto.AddRelogioRegisto(utilizador.ID, porta.ID, false, "", entrada, AcessoTipos.Saida);
            // Attendance for today, asked by external ID and access point.
            var pedido = "{\"ExternalIDS\":[" + card + "],\"IDsPontosDeAcesso\":[" + porta.ID + "],\"De\":\"" + DateTime.Today.ToString("yyyy-MM-dd") + "\",\"Ate\":\"" + DateTime.Today.ToString("yyyy-MM-dd") + "\"}";
            var assiduidade = Json(Api("Acessos/AssiduidadeByExtermnalIDS", token, pedido));
            Assert.Equal(4, assiduidade.Count());
            // The one entry at 8:00 is answered with direction Saída and the establishment's MISI
            // code.
            var relogio = assiduidade.Single(a => (DateTime)a["Data"] == entrada);
            Assert.Equal("Saída", (string)relogio["Sentido"]);
            Assert.Equal(4321, (int)relogio["CodigoEscolaMISI"]);
        }

        /// <summary>
        /// An access the gatekeeper checks through the API shows, not manual, in the back office's
        /// grid of the user's accesses.
        /// </summary>
        [Fact]
        public void AnAccessTheGatekeeperChecksIsListedInTheUsersAccessesOfTheBackOffice()
        {
            // HubTests.Portao supplies a point, a card and its pupil.
            var portao = new HubTests.Portao();
            Assert.True((bool)Json(Api("Porteiro/ValidaAcessoCartao?OperadorID=1&pontoAcesso=" + portao.Ponto.ID + "&tipo=1&NumeroCartao=" + portao.Cartao.CardNumber, Token(portao.Aluno.ID)))["Ok"]);
            DOOperador operador;
            // An operator signs in to the back office to read the grid.
            var cookie = SignInTests.AuthCookie(SignInTests.Login(_sites.BackOffice, SignInTests.Operador("1357", out operador), "1357"));
            var dia = DateTime.Today.ToString("yyyy-MM-dd");
            var historico = Json(_sites.BackOffice.Post("/Apps/Grids/GridHistoricoAcessosByUtilizador_Read", "dataI=" + dia + "&dataF=" + dia + "&UserID=" + portao.Aluno.ID, cookie: cookie))["Data"];
            Assert.False((bool)historico.Single()["Manual"]);
        }

        /// <summary>
        /// Movements carry the running balance, purchases split by the print mode, and exit
        /// permissions are saved and logged.
        /// </summary>
        [Fact]
        public void MovementsCarryTheRunningBalanceAndTheirTotalOpenPurchasesSplitByThePrintModeAndExitPermissionsAreUpdatedAndLogged()
        {
            long card;
            var utilizador = Utilizador("5937", out card);
            var conta = utilizador.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            var primeiro = SIGE.Business.Logica.Documentos.Bases.DocOperations.Carregamento(7m, conta).Value;
            // A line on the first top-up's document, which DetalhesByMovimento answers.
            Assert.True(App.DB2.Insert(new DODocumentoLinha { refDocumento = primeiro.ID, Descricao = "Carregamento", Quant = 1, PrecoUnitario = 7, TotalSemIva = 7 }).Ok);
            Assert.True(SIGE.Business.Logica.Documentos.Bases.DocOperations.Carregamento(5m, conta).Ok);
            // A plan entry of 2 described Acerto.
            Assert.True(App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Valor = 2, Data = DateTime.Now, Descricao = "Acerto" }).Ok);
            var token = Token(utilizador.ID);
            var u = "utilizadorID=" + utilizador.ID + "&tipoConta=1";

            var extrato = Json(Api("Movimentos/ByProcesso?processo=" + card + "&tipoConta=1&linesPerPage=10&page=1", token));
            // By Processo, newest first: 10 after the Acerto, 12 after the top-up of 5, 7 after
            // the first; the newest is shown as Lançamento.
            Assert.Equal(new[] { 10m, 12m, 7m }, extrato.Select(m => (decimal)m["Saldo"]));
            Assert.Equal("Lançamento", (string)extrato[0]["Operacao"]);
            var movimentos = Json(Api("Movimentos/ByUtilizadorID?" + u + "&linesPerPage=10&page=1", token));
            // By user ID only the two top-ups are listed.
            Assert.Equal(new[] { 12m, 7m }, movimentos.Select(m => (decimal)m["Saldo"]));
            Assert.Equal(movimentos.Count(), Json(Api("Movimentos/TotalByUtilizadorID?" + u, token)).Value<int>());
            Assert.Equal(7m, (decimal)Json(Api("Movimentos/DetalhesByMovimento?documentoID=" + primeiro.ID, token)).Single()["Total"]);

            // A product valid 30 days, bought 3 at 1.5 on a closed document with an incremental
            // delivery: 3 linked to the line and -1 of type 1.
            var produto = new DOProduto { Descricao = "Senha " + card, ValidadeDias = 30 };
            Assert.True(App.DB2.Insert(produto).Ok);
            var compra = new DODocumento { Data = DateTime.Now, Descricao = "Compra " + card, Status = SIGE.Business.Logica.Documentos.Bases.DocOperations.Fechado, refUtilizador = utilizador.ID };
            Assert.True(App.DB2.Insert(compra).Ok);
            var linha = new DODocumentoLinha { refDocumento = compra.ID, refProduto = produto.ID, Quant = 3, PrecoUnitario = 1.5m };
            var entrega = new DOEntregaIncremental { refDocumento = compra.ID };
            Assert.True(App.DB2.Insert(linha).Ok && App.DB2.Insert(entrega).Ok);
            Assert.True(App.DB2.Insert(new DOEntregaIncrementalDetalhe { refEntregaPai = entrega.ID, refProduto = produto.ID, Quantidade = 3, refDocumentoLinha = linha.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOEntregaIncrementalDetalhe { refEntregaPai = entrega.ID, refProduto = produto.ID, Quantidade = -1, Tipo = 1 }).Ok);
            // One purchase per page; each call appends the page number.
            var compras = "Compras/ByProcesso?processo=" + card + "&linesPerPage=1&page=";
            try
            {
                // finally deletes both keys rather than restoring earlier values.
                DOConfigParam.SaveParam("SenhaValidadeDias", "10");
                // Agrupado answers the purchase once, with 3 - 1 = 2 left.
                DOConfigParam.SaveParam("ImprimePreVenda", ImprimePreVendaTipos.Agrupado.ToString());
                var agrupada = Json(Api(compras + "1", token)).Single();
                Assert.Equal(compra.ID, (long)agrupada["ID"]);
                Assert.Equal(2, (int)agrupada["Produtos"].Single()["Quantidade"]);
                // CadaPedidoImpresso splits it: page 2 has a product of quantity 1, page 3
                // nothing.
                DOConfigParam.SaveParam("ImprimePreVenda", ImprimePreVendaTipos.CadaPedidoImpresso.ToString());
                Assert.Equal(1, (int)Json(Api(compras + "2", token)).Single()["Produtos"][0]["Quantidade"]);
                Assert.Empty(Json(Api(compras + "3", token)));
                // With SenhaValidadeDias 0 nothing is listed.
                DOConfigParam.SaveParam("SenhaValidadeDias", "0");
                Assert.Empty(Json(Api(compras + "1", token)));
            }
            finally { App.DB2.Delete<DOConfigParam>("Chave in ('SenhaValidadeDias', 'ImprimePreVenda') and refPosto is null", new { }); }

            var ano = Matricula(utilizador);
            // Full permission, no lunch hours, Monday on.
            var autorizacoes = "{\"refUtilizador\":" + utilizador.ID + ",\"PermissaoTotal\":true,\"HorasAlmoco\":false,\"Segunda\":true}";
            Assert.True((bool)Json(Api("AutorizacoesSaida/UpdateAutorizacoes", token, autorizacoes))["Ok"]);
            var guardadas = Json(Api("AutorizacoesSaida/GetAutorizacoes?utilizadorID=" + utilizador.ID, token));
            Assert.True((bool)guardadas["PermissaoTotal"]);
            // Read back, Monday is false, while the saved row has AcessoSeg and AcessoLivre set
            // and the active year.
            Assert.False((bool)guardadas["Segunda"]);
            var registo = App.DB2.Query<DOAcessoEscolar>().Where("refUtilizador = @U").Parameters(new { U = utilizador.ID }).ToList().Single();
            Assert.True(registo.AcessoSeg && registo.AcessoLivre);
            Assert.Equal(ano.ID, registo.refAnoLetivo);
            // An unknown user ID answers Não existem tuplos.
            Assert.Equal("Não existem tuplos", (string)Json(Api("AutorizacoesSaida/UpdateAutorizacoes", token, "{\"refUtilizador\":-1}"))["Message"]);
        }

        /// <summary>
        /// A stored PNG photo is answered as JPEG three ways, only current news of the location is
        /// listed, and timetables give a pupil the class's entries and a teacher its own.
        /// </summary>
        [Fact]
        public void PhotosAndNewsPicturesAnswerTheirBytesAndTimetablesTheClassesOrTheUsersOwnEntries()
        {
            long card, cardDocente;
            var aluno = Utilizador("7395", out card);
            byte[] png;
            // A 4x4 PNG made with System.Drawing, stored as the user's image.
            using (var imagem = new System.Drawing.Bitmap(4, 4))
            using (var bytes = new MemoryStream())
            {
                imagem.Save(bytes, System.Drawing.Imaging.ImageFormat.Png);
                png = bytes.ToArray();
            }
            var foto = new DOImagem { Tipo = 2, Nome = "foto" + card, Imagem = png };
            Assert.True(App.DB2.Insert(foto).Ok);
            aluno.refImagem = foto.ID;
            Assert.True(App.DB2.Update(aluno).Ok);
            var token = Token(aluno.ID);
            var u = "utilizadorID=" + aluno.ID;

            var jpeg = Convert.FromBase64String((string)Json(Api("Utilizador/GetFotografia?" + u, token))["Value"]);
            // The answer starts with FF D8 FF, a JPEG, though a PNG was stored.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, jpeg.Take(3));
            // GetFotografiaUser answers the same bytes as a bare base64 string.
            Assert.Equal(jpeg, Convert.FromBase64String(Json(Api("Utilizador/GetFotografiaUser?" + u, token)).Value<string>()));
            // GetFotografiaUsers sends them as a JPEG file named after the image.
            var anexo = Api("Utilizador/GetFotografiaUsers?" + u, token);
            Assert.Contains("Content-Type: image/jpeg", anexo.Headers);
            Assert.Contains("filename=foto" + card + ".jpeg", anexo.Headers);

            // Three items: current at location 5, ended two days ago at 5, and one at location 1;
            // only the first is answered.
            Assert.True(App.DB2.Insert(new DOInformacaoPortal { Titulo = "Notícia " + card, Conteudo = "Texto", refImagem = foto.ID, refPortalChaveLocalizacao = 5 }).Ok);
            Assert.True(App.DB2.Insert(new DOInformacaoPortal { Titulo = "Antiga " + card, TemValidade = true, DataInicio = DateTime.Today.AddDays(-9), DataFim = DateTime.Today.AddDays(-2), refPortalChaveLocalizacao = 5 }).Ok);
            Assert.True(App.DB2.Insert(new DOInformacaoPortal { Titulo = "Outra " + card, refPortalChaveLocalizacao = 1 }).Ok);
            var noticia = Json(Api("Noticias/GetNoticias", token)).Single(n => ((string)n["Titulo"]).EndsWith(" " + card));
            Assert.Equal("Notícia " + card, (string)noticia["Titulo"]);
            // The news picture comes as an attachment named imagem.jpg.
            Assert.Contains("attachment; filename=\"imagem.jpg\"", Api("Noticias/GetImagem?imagemID=" + noticia["refImagem"], token).Headers);

            var ano = Matricula(aluno);
            var turma = new DOTurma { Nome = "Turma " + card };
            var disciplina = new DODisciplina { Nome = "Matemática" };
            Assert.True(App.DB2.Insert(turma).Ok && App.DB2.Insert(disciplina).Ok);
            // The pupil's enrolment row is put in the class by SQL.
            App.DB2.Execute("update tblUtilizadorAnoLectivo set refTurma = @Turma where refUtilizador = @Aluno", new { Turma = turma.ID, Aluno = aluno.ID });
            var docente = Utilizador("7396", out cardDocente, (int)UtilizadorGrupoTipos.Docente);
            // A year without dates gets them six months either side of today.
            if (!ano.Inicio.HasValue) Assert.True(App.DB2.UpdateProperties<DOAnoLectivo>(new { Inicio = DateTime.Today.AddMonths(-6), Fim = DateTime.Today.AddMonths(6) }, ano.ID).Ok);
            // Three Monday entries for the teacher at 8, 9 and 10; only type 0 names the class.
            foreach (var tipo in new[] { 0, 1, 2 })
                Assert.True(App.DB2.Insert(new DOHorario { refTurma = tipo == 0 ? turma.ID : (long?)null, refUtilizador = docente.ID, refDisciplina = disciplina.ID, Tipo = tipo, DiaDaSemana = DayOfWeek.Monday, Inicio = DateTime.Today.AddHours(8 + tipo) }).Ok);
            // The pupil sees the class's one entry; the teacher sees all 3.
            Assert.Equal("Matemática", (string)Json(Api("Horario/ByUtilizadorID?" + u, token)).Single()["Disciplina"]);
            Assert.Equal(3, Json(Api("Horario/ByUtilizadorID?utilizadorID=" + docente.ID, Token(docente.ID))).Count());
        }

        /// <summary>
        /// Meals are booked, bought and changed, the menu is read per TipoDeRefeicoes, and SIGA
        /// links are answered once its integration is on.
        /// </summary>
        [Fact]
        public void MealsAreBookedPaidAndChangedTheirMenusReadByTheMealSettingAndSIGAGivesItsLinksInstead()
        {
            long card;
            var aluno = Utilizador("8264", out card);
            Matricula(aluno);
            // ElteTecTests.Agenda supplies a meal schedule; a second one for a fish dish shares
            // its canteen, period and dates.
            var agenda = ElteTecTests.Agenda();
            var peixe = new DOProduto { Descricao = "Peixe " + card, Tipo = 2 };
            Assert.True(App.DB2.Insert(peixe).Ok);
            var outra = new DORefeicaoAgenda { refProduto = peixe.ID, refRefeitorio = agenda.refRefeitorio, refPeriodo = agenda.refPeriodo, Inicio = agenda.Inicio, Fim = agenda.Fim, Preco = 2 };
            Assert.True(App.DB2.Insert(outra).Ok);
            var amanha = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            var token = Token(aluno.ID);
            var u = "utilizadorID=" + aluno.ID;
            // Books n meals of the schedule for tomorrow; marcadas reads back that schedule's
            // booked count for the day.
            Func<int, string> refeicoes = n => "[{\"Data\":\"" + amanha + "\",\"AgendaID\":" + agenda.ID + ",\"RefeitorioID\":" + agenda.refRefeitorio + ",\"Quantidade\":" + n + "}]";
            Func<int> marcadas = () => (int)Json(Api("Refeicoes/EntreDatas?inicio=" + amanha + "&fim=" + amanha + "&" + u, token))[0]["Agendas"].Single(a => (long)a["ID"] == agenda.ID)["Marcadas"];
            var dia = "&periodoID=" + agenda.refPeriodo + "&refeitorioID=" + agenda.refRefeitorio;

            // Defaults: no multiple meals, no menu URL, no dish change.
            Assert.False((bool)Json(Api("Refeicoes/TemRefeicoesMultiplas?" + u, token))["Value"]);
            Assert.True((bool)Json(Api("Refeicoes/Marcar?" + u, token, refeicoes(1)))["Ok"]);
            Assert.Equal(1, marcadas());
            Assert.Equal("", (string)Json(Api("Refeicoes/EmentaUrl", token))["Value"]);
            Assert.False((bool)Json(Api("Refeicoes/PermiteTrocarPrato", token))["Value"]);
            // Parametros snapshots the four keys changed in this block.
            using (new Parametros("TipoDeRefeicoes", "RefeicaoVendaDinheiro", "IntegracaoSIGAActiva", "UrlSIGA"))
            {
                var ementa = "Refeicoes/Ementa?data=" + amanha + "&" + u + dia + "&produtoID=" + agenda.refProduto;
                // Simples reads the dish itself; Complexas reads the menu the SQL below links to
                // the schedule.
                DOConfigParam.SaveParam("TipoDeRefeicoes", "Simples");
                Assert.Equal("Bacalhau à Brás", (string)Json(Api(ementa, token))["Prato1"]);
                DOConfigParam.SaveParam("TipoDeRefeicoes", "Complexas");
                var menu = new DOMenu { Nome = "Menu " + card };
                Assert.True(App.DB2.Insert(menu).Ok);
                App.DB2.Execute("update tblMenuAgenda set refMenu = @Menu where refRefeicaoAgenda = @Agenda", new { Menu = menu.ID, Agenda = agenda.ID });
                var composta = Json(Api(ementa, token));
                Assert.Equal("Sopa de legumes", (string)composta["Sopa"]);
                // The cancel note names 10:00 today for tomorrow's meal.
                Assert.Equal("Pode cancelar esta refeição até as 10:00 do dia " + DateTime.Today.ToString("dd/MM/yyyy"), (string)composta["NotaDesmarcarRefeicao"]);

                // No payment mode until RefeicaoVendaDinheiro is Faturacao, then 1 and 10.
                Assert.Empty(Json(Api("Refeicoes/GetModoPagamento", token))["Value"]);
                DOConfigParam.SaveParam("RefeicaoVendaDinheiro", "Faturacao");
                Assert.Equal(new[] { 1, 10 }, Json(Api("Refeicoes/GetModoPagamento", token))["Value"].Select(m => (int)m));
                // Paying 2 by card account makes the count 2, replacing the 1 rather than adding
                // to it.
                Assert.True((bool)Json(Api("Refeicoes/Comprar?" + u + "&modoPagamento=ContaCartao", token, refeicoes(2)))["Ok"]);
                Assert.Equal(2, marcadas());
                // MBWAY answers a reference, but the count stays 2 until paid.
                var mbway = Json(Api("Refeicoes/Comprar?" + u + "&modoPagamento=MBWAY&telemovel=912345678", token, refeicoes(3)));
                Assert.NotEmpty((string)mbway["Value"]["Referencia"]);
                Assert.Equal(2, marcadas());

                // Both schedules are offered as dishes of the day.
                var pratos = Json(Api("Refeicoes/GetPratosDia?targetDate=" + amanha + dia, token))["Value"];
                Assert.Equal(new[] { agenda.ID, outra.ID }, pratos.Select(p => (long)p["ID"]).OrderBy(id => id));
                // Changing one meal to fish answers the period and new dish, and the booking's
                // product becomes fish.
                var troca = Json(Api("Refeicoes/ModificarPrato?" + u + "&data=" + amanha + dia + "&produtoID=" + agenda.refProduto + "&quantidade=1&produtoNovoID=" + peixe.ID, token, ""));
                Assert.Equal("Almoço: Peixe " + card, (string)troca["Message"]);
                Assert.Equal(peixe.ID, App.DB2.Query<DORefeicao>().Where("refUtilizador = @U").Parameters(new { U = aluno.ID }).FirstOrDefault().refProduto);

                // With SIGA off the link is refused; on, with the user's SIGA ID, the menu has no
                // dish and links are UrlSIGA plus a path and id=S and the card.
                Assert.Equal("A integração com o SIGA não está ativa", (string)Json(Api("Refeicoes/GetUrlSIGAEmenta?" + u, token))["Message"]);
                DOConfigParam.SaveParam("IntegracaoSIGAActiva", "true");
                DOConfigParam.SaveParam("UrlSIGA", "http://siga.example/");
                Assert.True(App.DB2.Insert(new DOSIGAUtilizador { refUtilizador = aluno.ID, IDSiga = "S" + card }).Ok);
                Assert.Null((string)Json(Api(ementa, token))["Prato1"]);
                Assert.Equal("\"http://siga.example/refeicoes?id=S" + card + "\"", Api("Refeicoes/GetUrlSIGA?" + u, token).Body);
                Assert.Equal("http://siga.example/ementa?id=S" + card, (string)Json(Api("Refeicoes/GetUrlSIGAEmenta?" + u, token))["Value"]);
                Assert.Equal("http://siga.example/carregamento?id=S" + card, (string)Json(Api("Carregamento/GetUrlSIGA?" + u, token))["Value"]);
            }
        }

        /// <summary>
        /// On /Magic the message list fails with 500 and InvalidCastException, while marking a
        /// message read works.
        /// </summary>
        [Fact]
        public void MessagesAnswerAnErrorOnMagicWhereNoPrincipalOfThePortalIsSet()
        {
            long card;
            var utilizador = Utilizador("3715", out card);
            var resposta = Api("Mensagens/GetMensagens?utilizadorID=" + utilizador.ID, Token(utilizador.ID));
            Assert.Equal(500, resposta.Status);
            Assert.Contains("InvalidCastException", resposta.Body);

            var mensagem = new DOMensagemOrigem { Assunto = "Reunião", Text = "Texto", DataEnvio = DateTime.Now };
            Assert.True(App.DB2.Insert(mensagem).Ok);
            var destino = new DOMensagemDestino { refMensagemOrigem = mensagem.ID, refDestinatario = utilizador.ID };
            Assert.True(App.DB2.Insert(destino).Ok);
            // The recipient row's ID goes in mensagemOrigemId, and that row's DataLeitura is set.
            Assert.True(Json(Api("Mensagens/SetMensagemLidaByMensagemId?mensagemOrigemId=" + destino.ID + "&utilizadorID=" + utilizador.ID, Token(utilizador.ID))).Value<bool>());
            Assert.NotNull(App.DB2.FindByKey<DOMensagemDestino>(destino.ID).DataLeitura);
        }
    }
}
