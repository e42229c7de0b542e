/*
 * Web API controller that authenticates users and operators, returns user profile data, and issues
 * JWT and refresh tokens. The user login endpoints all call validaLogin first and then apply an
 * extra gate: a staff type, a companion link, or nothing. A passing login goes through
 * GetUserByID, which builds the response and mints the token pair from one shared timestamp.
 * Operators take a separate route through ValidateLogin and a DOOperador lookup. RefreshJwt and
 * GetJwt then reissue tokens by recomputing hashes from claims or user fields and comparing them
 * with the value the caller sent.
 */
using MagicAPI.Models;
using Magic;
using Magic.Models;
using Microsoft.IdentityModel.Tokens;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using IntegracoesDeDados.Logica.Inovar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Web;
using System.Web.Http;

namespace MagicAPI.Controllers
{
    public class AutenticacaoController : ApiController
    {

        /// <summary>
        /// Shared static logger. Only the POST login endpoints write to it; every other failure is
        /// returned in the Result without being logged.
        /// </summary>
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        [HttpGet]
        [AllowAnonymous]
        public Result<ApiUtilizador> Login(string NumeroCartao, string pin)
        {
            try
            {
                var res = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(NumeroCartao.Trim(), pin);

                if (res.Ok == false)
                {
                    // With LDAP enabled the reply is a fixed generic message; otherwise it is the
                    // localized "wrong card number or PIN" resource string. The same branch
                    // appears in every login method below.
                    if (SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP)
                        return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                    return Result<ApiUtilizador>.Error(MioResources.Strings.NumeroDeCartaoOuPinErrado);
                }

                // A successful login returns GetUserByID's result as is, so the caller receives
                // the profile together with a fresh token and refresh token.
                return GetUserByID(res.Value.UserId);

            }
            catch (Exception e)
            {
                return Result<ApiUtilizador>.Error(e.Message);
            }
        }


        [HttpGet]
        [AllowAnonymous]
        public Result<ApiUtilizador> LoginDocenteNaoDocente(string NumeroCartao, string pin)
        {
            try
            {
                var res = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(NumeroCartao.Trim(), pin);

                if (res.Ok == false)
                {
                    if (SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP)
                        return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                    return Result<ApiUtilizador>.Error(MioResources.Strings.NumeroDeCartaoOuPinErrado);
                }

                // Only users whose Tipo equals the Docente or NaoDocente enum value get through.
                // For any other type, such as a student, the reply is the same generic message as
                // a bad password, so the caller cannot tell which check failed.
                if (res.Value.Tipo != (int)SIGE.Business.Enums.CustomUsers.Docente && res.Value.Tipo != (int)SIGE.Business.Enums.CustomUsers.NaoDocente)
                {

                    return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                }

                // The literal PIN "1234" does not block access. The login still succeeds, but the
                // Ok result carries a message asking the user to change the PIN.
                if (pin == "1234")
                {
                    return Result<ApiUtilizador>.NewOk(GetUserByID(res.Value.UserId).Value,
                              "O seu PIN de acesso foi considerado inseguro. Altere o seu PIN de acesso para regularizar o acesso.");
                }

                return GetUserByID(res.Value.UserId);
            }
            catch (Exception e)
            {
                return Result<ApiUtilizador>.Error(e.Message);
            }
        }


        [HttpPost]
        [AllowAnonymous]
        public Result<ApiUtilizador> LoginApp(PlayLoadLogin user)
        {
            try
            {
                // POST variant of Login that takes its credentials from a PlayLoadLogin body. A
                // null body or a null NumeroCartao throws here and is logged before an Error is
                // returned.
                var res = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(user.NumeroCartao.Trim(), user.Pin);

                if (res.Ok == false)
                {
                    if (SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP)
                        return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                    return Result<ApiUtilizador>.Error(MioResources.Strings.NumeroDeCartaoOuPinErrado);
                }

                if (user.Pin == "1234")
                {
                    return Result<ApiUtilizador>.NewOk(GetUserByID(res.Value.UserId).Value,
                        "O seu PIN de acesso foi considerado inseguro. Altere o seu PIN de acesso para regularizar o acesso.");
                }

                return GetUserByID(res.Value.UserId);

            }
            catch (Exception e)
            {
                Log.Error("Error Login: ", e);

                return Result<ApiUtilizador>.Error(e.Message);
            }
        }


        [HttpPost]
        [AllowAnonymous]
        public Result<ApiUtilizador> LoginDocentesNaoDocentes(PlayLoadLogin user)
        {
            try
            {
                // Same checks as LoginDocenteNaoDocente, taking a POST body and logging any
                // exception.
                var res = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(user.NumeroCartao.Trim(), user.Pin);

                if (res.Ok == false)
                {
                    if (SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP)
                        return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                    return Result<ApiUtilizador>.Error(MioResources.Strings.NumeroDeCartaoOuPinErrado);
                }

                if (res.Value.Tipo != (int)SIGE.Business.Enums.CustomUsers.Docente && res.Value.Tipo != (int)SIGE.Business.Enums.CustomUsers.NaoDocente)
                {

                    return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                }

        
                if (user.Pin == "1234")
                {
                    return Result<ApiUtilizador>.NewOk(GetUserByID(res.Value.UserId).Value,
                              "O seu PIN de acesso foi considerado inseguro. Altere o seu PIN de acesso para regularizar o acesso.");
                }

                return GetUserByID(res.Value.UserId);

            }
            catch (Exception e)
            {
                Log.Error("Error Login de docente e nao docente: ", e);

                return Result<ApiUtilizador>.Error(e.Message);
            }
        }



        [HttpPost]
        [AllowAnonymous]
        public Result<ApiUtilizador> LoginAcompanhantes(PlayLoadLogin user)
        {
            try
            {
                var res = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(user.NumeroCartao.Trim(), user.Pin);

                if (res.Ok == false)
                {
                    if (SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP)
                        return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                    return Result<ApiUtilizador>.Error(MioResources.Strings.NumeroDeCartaoOuPinErrado);
                }

                //está acompanhado?
                var acessos = SIGE.Business.Data.DOAcessosAcompanhados.TemAcompanhados(res.Value.UserId);

                //se não estiver acompanhado erro
                if (!acessos)
                {
                    return Result<ApiUtilizador>.Error("Credenciais de acesso inválidas");
                }

                if (user.Pin == "1234")
                {
                    return Result<ApiUtilizador>.NewOk(GetUserByID(res.Value.UserId).Value,
                        "O seu PIN de acesso foi considerado inseguro. Altere o seu PIN de acesso para regularizar o acesso.");
                }

                return GetUserByID(res.Value.UserId);

            }
            catch (Exception e)
            {
                Log.Error("Error Login de acompanhante: ", e);

                return Result<ApiUtilizador>.Error(e.Message);
            }
        }


        [HttpGet]
        [ApiSecurity]
        public Result<ApiAlunoDalraBexServer> GetUtilizadorByID(long userID)
        {
            try
            {
                var user = SIGE.Business.Data.DOUtilizador.GetById(userID);

                DateTime? dtValidade = null;
                string estado = "";

                var cartao = user.CartaoAtivo;
                if (cartao != null)
                {
                    // The expiry date is exposed only when ValidadeActiva is true; otherwise it
                    // stays null even if the card has a DataValidade. The card's validity state
                    // text is copied whenever an active card exists.
                    dtValidade = cartao.ValidadeActiva == true ? cartao.DataValidade : null;
                    estado = cartao.NorlaRioValidade;
                }


                var tur = user.GetTurma();
                // Cycle and regime names are looked up by key from the class's refCiclo and
                // refRegime. The null-conditional operator leaves a name null when the key finds
                // no record.
                string ciclo = tur != null ? SIGE.Business.Apps.App.DB2.FindByKey<SIGE.Business.Data.DOTurmaCiclo>(tur.refCiclo)?.Nome : null;
                string tipoensino = tur != null ? SIGE.Business.Apps.App.DB2.FindByKey<SIGE.Business.Data.DORegimeEnsino>(tur.refRegime)?.Nome : null;
                var esc = user.UtilizadorAnoLetivo?.Estabelecimento;
                var escola = esc?.Nome ?? "";
                // A regime named "normal" in any letter case maps to "Regular". Anything else,
                // including a user with no class (tipoensino null), maps to "Profissional". For
                // example, "NORMAL" gives Regular and "Dual" gives Profissional.
                var TipoEnsino = (tipoensino != null && tipoensino.ToLower() == "normal") ? "Regular" : "Profissional";


                // Loads all cards of this one user and drops those without a profile. Each
                // remaining card becomes one entry with its translated profile name, role, serial
                // (empty instead of null) and expiry. A user with two profiled cards therefore
                // gets two entries.
                var perfis = SIGE.Business.Data.DOCartao.GetCardsByUsersIDs(new[] { user.ID })
                        .Where(x => x.NorlaRioPerfil != null)
                        .Select(p => new ApiPerfilUtilizadorServer
                        {
                            PerfilID = p.NorlaRioPerfil.Value,
                            Descricao = SIGE.Business.Enums.EnumTranslator.Translate((SIGE.Business.Enums.NorlaRioCartaoPerfil)p.NorlaRioPerfil.Value),
                            Cargo = p.NorlaRioCargo,
                            CardSerial = string.IsNullOrEmpty(p.Serial) ? "" : p.Serial,
                            DataValidade= p.DataValidade
                        })
                        .ToList();

                var inovarURI = SIGE.Business.Apps.App.Parametros.Integracao.UrlApiInovar;
                var estadoStr = "";
                // The card state is translated to text only when an active card exists and its
                // state is set; otherwise CartaoEstado stays "".
                if (cartao?.NorlaRioEstado != null) estadoStr = SIGE.Business.Enums.EnumTranslator.Translate((SIGE.Business.Enums.NorlaRioCartaoEstado)cartao.NorlaRioEstado.Value);

                var alunoInovar = new ApiAlunoDalraBexServer()
                {
                    NumeroIdentificador = user.Processo + "" ?? "",
                    Nome = user.Nome,
                    Turma = tur != null ? tur.Nome : "",
                    IDAlunoSige = user.ID,
                    Genero = user.Sexo + "" ?? "",
                    ValidadeCartao = dtValidade,
                    ValidadeCartaoTexto = estado,
                    TipoRefeicoes = (SIGE.Business.Apps.App.Parametros.Integracao.IntegracaoSIGAActiva ? (int)TipoRefeicoes.SIGA : (int)TipoRefeicoes.SIGE),
                    NIF = user.NContribuinte,
                    EscolaMISI = "",
                    Ano = tur?.Ano ?? "",
                    Ciclo = ciclo ?? "",
                    CardSerial = string.IsNullOrEmpty(cartao?.Serial) ? "" : cartao.Serial,
                    CartaoEstado = estadoStr,
                    Escola = escola,
                    TipoDeEnsino = TipoEnsino,
                    Email = user.EmailUtilizador,
                    Telefone = user.Telemovel,
                    InovarServerURI = inovarURI,
                    UrlSige = "",
                    SchoolUID = "",
                    UserName = user.WindowsUserName,
                    Perfis = perfis,
                    SemAuthInovar = false,
                    Foto = "",
                    Menus = new List<int> { },
                    IDAlunoInovar = 0,
                    PodeJustificarFaltas = false,
                    PodeConsultar = false,
                    RecebeMensagens = false,
                    Cargo= user.CustomUtilizador.Cargo,
                    Curso = user.CustomUtilizador.Curso,
                };

                var resAl = Result<ApiAlunoDalraBexServer>.NewOk(alunoInovar, "");
                return resAl;
            }
            catch (Exception ex)
            {
                return Result<ApiAlunoDalraBexServer>.Error(ex.Message);
            }
        }

        [HttpGet]
        [ApiSecurity]
        public Result<ApiUtilizador> GetUserByID(long userID)
        {
            try
            {
                var user = SIGE.Business.Data.DOUtilizador.GetById(userID);

                DateTime? dtValidade = null;
                var cartao = user.CartaoAtivo;
                if (cartao != null)
                {
                    dtValidade = cartao.ValidadeActiva == true ? cartao.DataValidade : null;
                }

                var tur = user.GetTurma();
                var ciclo = tur != null ? SIGE.Business.Apps.App.DB2.FindByKey<SIGE.Business.Data.DOTurmaCiclo>(tur.refCiclo) : null;

                // Meal type priority: SIGA integration wins. If SIGA is off and cash sale is
                // configured to anything other than No, the type is VendaDinheiro. Otherwise it
                // stays SIGE.
                var tipoRefeicoes = TipoRefeicoes.SIGE;

                if (SIGE.Business.Apps.App.Parametros.Integracao.IntegracaoSIGAActiva)
                    tipoRefeicoes = TipoRefeicoes.SIGA;
                else if (SIGE.Business.Apps.App.Parametros.Refeitorio.RefeicaoVendaDinheiro != QuabeLor.Core.Enums.RefeicaoVendaDinheiro.No)
                    tipoRefeicoes = TipoRefeicoes.VendaDinheiro;

                // One timestamp, in UTC ticks, is shared by the JWT and the refresh token so that
                // both are tied to the same issue time.
                var dtNow = DateTime.UtcNow.Ticks;

                // Users get the operator ID "0" in their token; OperadorLogin does the reverse and
                // passes "0" as the user ID.
                var token = IntegracoesDeDados.Logica.Inovar.AppDalraBex.CreateJwt(user.ID.ToString(), "0", dtNow);

                var refreshToken = IntegracoesDeDados.Logica.Inovar.AppDalraBex.CreateRefreshToken(user.ID.ToString(), dtNow);

                return Result<ApiUtilizador>.NewOk(new ApiUtilizador()
                {
                    ID = user.ID,
                    Nome = user.Nome,
                    NIF = user.NContribuinte,
                    Processo = user.Processo,
                    Escola = "",
                    EscolaMISI = "",
                    Turma = tur != null ? tur.Nome : "",
                    Ano = tur != null ? tur.Ano : "",
                    Ciclo = ciclo != null ? ciclo.Nome : "",
                    ValidadeCartao = dtValidade,
                    TipoRefeicoes = tipoRefeicoes,
                    CardSerial = (string.IsNullOrEmpty(cartao?.Serial) ? "" : cartao.Serial),
                    Token = token,
                    RefreshToken= refreshToken
                }, "");
            }
            catch (Exception ex)
            {
                return Result<ApiUtilizador>.Error(ex.Message);
            }
        }

        [HttpGet]
        [ApiSecurity]
        public Result<ApiDadosAluno> DadosAluno(long Processo)
        {

            try
            {
                var user = SIGE.Business.Data.DOUtilizador.GetByProcesso(Processo);

                if (user == null)
                    return Result<ApiDadosAluno>.Error("Não existe utilizador associado");

                bool SIGA = SIGE.Business.Apps.App.Parametros.Integracao.IntegracaoSIGAActiva;

                var userData = new ApiDadosAluno()
                {
                    IDUtilizador = user.ID,
                    NIF = user.NContribuinte,
                    Processo = user.Processo,
                    TipoRefeicoes = SIGA ? TipoRefeicoes.SIGA : TipoRefeicoes.SIGE,
                    SIGA = SIGA,
                };

                var c = user.CartaoAtivo;
                if (c != null)
                {
                    // A card with no CardNumber gets "" instead of the text of a null value. The
                    // expiry follows the same ValidadeActiva rule as the other profile methods.
                    userData.CartaoNumero = c.CardNumber.HasValue ? c.CardNumber.ToString() : "";
                    userData.CartaoSerial = c.Serial;
                    userData.CartaoValidade = c.ValidadeActiva == true ? c.DataValidade : null;
                }

                userData.SaldoContaSubsidiada = user.GetSaldoSubsidiado();
                userData.SaldoSIGE = user.GetSaldoNormal();
                // Exit authorizations come from a fresh AutorizacoesSaidaController instance
                // called directly, not through an HTTP request.
                userData.AutorizacoesSaida = new AutorizacoesSaidaController().GetAutorizacoes(user.ID);

                return Result<ApiDadosAluno>.NewOk(userData, "");

            }
            catch (Exception e)
            {
                return Result<ApiDadosAluno>.Error(e.Message);
            }
        }

        [HttpGet]
        [AllowAnonymous]
        public Result<ApiOperador> OperadorLogin(string NumeroCartao, string senha)
        {
            var user = ValidateLogin(NumeroCartao, senha);

            if (user == null)
                return Result.Error<ApiOperador>("Credencias inválido.");

            var op = SIGE.Business.Data.DOOperador.GetOperador(user.ID);

            if (op == null)
                return Result.Error<ApiOperador>("Credencias inválido.");


            // Each top-level app menu is allowed only if the operator can execute the matching
            // named permission. The two bus sub-menu flags are always false here.
            var menuAppAcessos = op.CanExecute("AppAccessAcessos");
            var menuRefeitorio = op.CanExecute("AppAccessRefeitorio");
            var menuAutocarro = op.CanExecute("AppAccessAutocarro");
            bool menuAutocarroVisitasEstudo = false;
            bool menuAutocarroAtividades = false;


            var dtnow = DateTime.UtcNow.Ticks;

            var jwt = AppDalraBex.CreateJwt("0", op.ID.ToString(), dtnow);
            // RefreshJwt recomputes this hash from the token's utid, opid and dt claims plus the
            // secret key, so the two match only if CreateJwt stores "0", the operator ID and dtnow
            // in those claims.
            var refreshKey = AppDalraBex.GetHashString($"{0}{op.ID}{dtnow}{SIGE.Business.Apps.App.Parametros.Integracao.MagicApiSecretKey}");

            return Result.NewOk(new ApiOperador
            {
                ID = op.ID,
                Nome = user.Nome,
                MenuAppAcessos = new MenuAppAcessos
                {
                    TemMenuAcessos = menuAppAcessos,
                    TemMenuRefeitorio = menuRefeitorio,
                    TemMenuAutocarro = menuAutocarro
                },
                MenuAutocarro = new MenuAutocarro
                {
                    TemVisitasEstudo = menuAutocarroVisitasEstudo,
                    TemAtividades = menuAutocarroAtividades
                },
                Token = jwt,
                RefreshToken = refreshKey
            });
        }
    

        [HttpGet]
        [AllowAnonymous]
        public IHttpActionResult RefreshJwt(string refreshToken)
        {
            var claims = ApiSecurityAttribute.ValidateToken(Request, out var token, false);
            
            // A missing or invalid token stops the request here with 401, before any claim is
            // read.
            if (claims == null) return Unauthorized();

            var utilizadorID = claims.FindFirst("utid")?.Value;
            var operadorID = claims.FindFirst("opid")?.Value;
            var claimTime = claims.FindFirst("dt")?.Value;

            var refreshKey = refreshToken;

            if (refreshKey != AppDalraBex.GetHashString($"{utilizadorID}{operadorID}{claimTime}{SIGE.Business.Apps.App.Parametros.Integracao.MagicApiSecretKey}")) return Unauthorized();

            // long.Parse throws if the dt claim is missing or not numeric; nothing in this method
            // catches that.
            return Ok(Result.NewOk(AppDalraBex.CreateJwt(utilizadorID, operadorID, long.Parse(claimTime))));
        }

        [HttpGet]
        [AllowAnonymous]
        public Result<ApiJwt> GetJwt(string hashKey, long utilizadorID)
        {
            var user = SIGE.Business.Data.DOUtilizador.GetById(utilizadorID);

            // Both failure paths return an Error with an empty message, so an unknown user and a
            // wrong hash cannot be told apart.
            if (user == null)
                return Result.Error<ApiJwt>("");

            var shaKey = AppDalraBex.GetHashString($"{utilizadorID}{user.Processo}{DateTime.Now.ToString("yyyy-mm-dd")}");

            if (shaKey != hashKey)
                return Result.Error<ApiJwt>("");

            var dtNow = DateTime.UtcNow.Ticks;

            var jwt = new ApiJwt
            {
                Token = AppDalraBex.CreateJwt(utilizadorID.ToString(), "0", dtNow),
                RefreshToken = AppDalraBex.CreateRefreshToken(utilizadorID.ToString(), dtNow)
            };

            return Result.NewOk(jwt);
        }

        /// <summary>
        /// Resolves operator credentials to a user, or returns null. Two built-in account checks
        /// return the first general or admin operator's user. Any other username is tried first as
        /// a valid card number and then as a user code. The account must have at least one operator
        /// link, and the password must match a stored hash.
        /// </summary>
        private SIGE.Business.Data.DOUtilizador ValidateLogin(string username, string password)
        {
            SIGE.Business.Data.DOUtilizador user = null;
            if (SIGE.Business.Apps.App.CheckIsQuabelorUser(username, password))
            {
                // For built-in accounts the supplied username plays no part in which user is
                // returned; the first user joined to an operator with the general flag is taken.
                // The admin branch below does the same with the admin flag.
                return SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DOUtilizador>().InnerJoin<SIGE.Business.Data.DOOperador>("refUtilizador=UtilizadorID and OperadorGeral=1").FirstOrDefault();
            }
            else if (SIGE.Business.Apps.App.CheckIsAdminUser(username, password))
            {
                return SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DOUtilizador>().InnerJoin<SIGE.Business.Data.DOOperador>("refUtilizador=UtilizadorID and OperadorAdmin=1").FirstOrDefault();
            }
            else
            {
                long cardNumber;

                // A numeric username is treated first as a card number, and the card's owner is
                // used only if a valid card exists. Otherwise, for example for "abc" or an unknown
                // number, the user is looked up by code.
                if (long.TryParse(username.Trim(), out cardNumber))
                {
                    var c = SIGE.Business.Data.DOCartao.GetValidoByCardNumber(cardNumber);
                    if (c != null)
                        user = c.Utilizador;
                }

                if (user == null)
                    user = SIGE.Business.Data.DOUtilizador.GetByCodigo(codigo: username);

                if (user == null)
                    return null;

                if (!user.OperadorUtilizadors.Any())
                {
                    return null;
                }

                // With no Password set and the supplied password equal to the stored Pin as plain
                // text, the Pin is replaced by a salted SHA-512 hash and saved. A salt is
                // generated first if missing, so the check below then matches the new hash.
                if (string.IsNullOrEmpty(user.Password) && !string.IsNullOrEmpty(password) && password == user.Pin)
                {
                    if (string.IsNullOrEmpty(user.Salt))
                        user.Salt = SecurityUtils.GenerateSalt(saltByteSize: 16);
                    user.Pin = SecurityUtils.CalculateSha(SHA.Sha512, password, user.Salt);
                    SIGE.Business.Apps.App.DB2.Save(user);
                }

                // Users without a Password are checked against Pin and all others against
                // Password. In each case either a SHA-1 or a SHA-512 salted hash is accepted, so
                // older SHA-1 values keep working.
                if (string.IsNullOrEmpty(user.Password) && (SecurityUtils.CalculateSha(SHA.Sha1, password, user.Salt) == user.Pin || SecurityUtils.CalculateSha(SHA.Sha512, password, user.Salt) == user.Pin))
                {
                    return user;
                }
                else if (SecurityUtils.CalculateSha(SHA.Sha1, password, user.Salt) == user.Password || SecurityUtils.CalculateSha(SHA.Sha512, password, user.Salt) == user.Password)
                    return user;
                else
                    return null;
            }
        }

    }
}
