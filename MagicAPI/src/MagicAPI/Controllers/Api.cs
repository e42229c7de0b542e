/*
 * Exposes two Web API controllers and a byte-signature helper. SistemaController returns school
 * configuration, version, currency and the menu list. Its IniciarSessao decodes a base64 JSON QR
 * payload and, by payload type, checks the school prefix, the user, the active card and the target
 * station before forwarding a session start, login or meal consumption to the hardware hub.
 * UtilizadorController reads balances, accounts, QR codes, photos and card-holder details by user
 * ID or card serial. Most actions carry Magic.ApiSecurity, so a request must pass its token check
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Http;
using MagicAPI.Models;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using QuabeLor.Pages;
using QuabeLor.Pages.Enums;
using Microsoft.IdentityModel.Tokens;
using MioResources;
using NLog;
using SIGE.Business;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.QRCode;
using SIGE.Business.SignalR;
using Newtonsoft.Json;
using Menu = Magic.Menu;

namespace MagicAPI.Controllers
{
    public class SistemaController : ApiController
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Returns an error result when no school record exists; otherwise it reports the running
        /// assembly version, the school name and contacts, and LoginNumeroCartao is true exactly
        /// when LDAP authentication is off.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public Result<ApiConfiguracao> Configuracao()
        {
            var escola = DOEscola.Get();
            if (escola == null)
                return Result.Error<ApiConfiguracao>("Erro de configuração!");

            var contacto = new ApiContactoEscola
            {
                Email = escola.Email,
                Telefone = escola.Telefone
            };
            return Result.NewOk(new ApiConfiguracao
            {
                Versao = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                Escola = escola.Nome,
                Contacto = contacto,
                LoginNumeroCartao = !App.Parametros.Gerais.UsaAutenticacaoLDAP
            });
        }

        /// <summary>
        /// Picks SIGA when that integration is active and SIGE otherwise; a nonzero
        /// RefeicaoVendaDinheiro then overrides either choice with VendaDinheiro. The enum is
        /// returned as its int value, so clients depend on the enum's numeric values.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public Result<int> ConfiguracaoTipoRefeicoes()
        {
            TipoRefeicoes tipoRefeicoes = App.Parametros.Integracao.IntegracaoSIGAActiva ? TipoRefeicoes.SIGA : TipoRefeicoes.SIGE;

            if (App.Parametros.Refeitorio.RefeicaoVendaDinheiro != 0)
                tipoRefeicoes = TipoRefeicoes.VendaDinheiro;

            return Result.NewOk((int)tipoRefeicoes);
        }

        //LOGIN / SESSAO ================================================================================

        [Magic.ApiSecurity]
        [HttpPost]
        public Result IniciarSessao(string chavePosto, long utilizadorID)
        {
            // chavePosto must be base64 of UTF-8 JSON for QRCodeLoginApp, and its Tipo field
            // selects a branch. Each check failure returns an error result, but malformed base64
            // or a non-numeric station part makes Convert raise a FormatException instead.
            Log.Debug("iniciar sessão pela APP: " + utilizadorID);
            string chavePosto64 = Encoding.UTF8.GetString(Convert.FromBase64String(chavePosto));

            QRCodeLoginApp qrcode = JsonConvert.DeserializeObject<QRCodeLoginApp>(chavePosto64);

            // Posto keys have the form school_station. For example, with "ABC_42", "ABC" must
            // match the licence system ID and 42 is the station key; when there are more than two
            // parts, the middle ones are ignored.
            if (qrcode.Tipo == QRCodeTipos.Posto)
            {
                string[] args;
                // A key with fewer than two parts, such as one with no underscore, cannot carry
                // both a school and a station, so it is rejected.
                if ((args = qrcode.Chave.Split('_')).Count() < 2)
                    return Result.Error("QRCode inválido...");

                string idescola = args.FirstOrDefault();
                // Both sides are trimmed, so surrounding spaces in either ID do not cause a
                // mismatch.
                if (idescola.Trim() != DOLicenca.SysID().Trim())
                    return Result.Error("QRCode inválido...");

                // The user must exist and hold an active card before the station is resolved.
                DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
                if (utilizador == null)
                    return Result.Error("Dados de acesso inválidos");

                var cartao = utilizador.CartaoAtivo;
                if (cartao == null)
                    return Result.Error("Dados de acesso inválidos");

                string idposto = args.LastOrDefault();

                // The station is found by the numeric key taken from the QR code, and its PostoID,
                // not that key, is passed to the hub with the QR code's Aplicacao.
                DOPosto dOPosto = App.DB2.FindByKey<DOPosto>(Convert.ToInt64(idposto), true);
                if (dOPosto == null)
                    return Result.Error("Falha na identificação do posto");

                HardwareHubInvoker.Instance.IniciarSessaoByApp(utilizadorID, dOPosto.PostoID, qrcode.Aplicacao);
                return Result.NewOk("");
            }
            else if (qrcode.Tipo == QRCodeTipos.Carregamento)
            {
                // Carregamento keys name a vending machine directly, with no school prefix check.
                DOVending maquina = DOVending.GetMaquina(qrcode.Chave);
                if (maquina == null)
                    return Result.Error("QRCode inválido...");

                // The request is stored under a fresh GUID in a static store shared across
                // requests, and this thread then polls it 25 times at 100 ms, so the caller waits
                // at most about 2.5 seconds.
                Guid requestGuid = Guid.NewGuid();
                AppStaticData.IniciarSessaoPelaApp.Add(requestGuid, new IniciarSessaoPelaApp() { UtilizadorID = utilizadorID, VendingID = maquina.ID });
                for (int i = 0; i < 25; i++)
                {
                    Thread.Sleep(100);
                    Result<string> erri = AppStaticData.IniciarSessaoPelaApp.CheckStarted(requestGuid);
                    // An Ok check ends the wait with success and removes the entry; a non-empty
                    // message ends it with that message as the error; otherwise polling continues.
                    if (erri.Ok)
                    {
                        AppStaticData.IniciarSessaoPelaApp.Remove(requestGuid);
                        return Result.NewOk("");
                    }
                    else if (!string.IsNullOrWhiteSpace(erri.Message))
                        return Result.Error(erri.Message);
                }

                // After all 25 polls pass with no outcome, the entry is removed and a
                // communication error is returned.
                AppStaticData.IniciarSessaoPelaApp.Remove(requestGuid);
                return Result.Error("Erro na comunicação com a máquina");

            }
            else if (qrcode.Tipo == QRCodeTipos.CartaoApp)
            {
                // CartaoApp uses the same school_station key shape and checks as Posto, but passes
                // the station part as the raw string, together with the active card, to the hub
                // login call without any database lookup.
                string[] args;
                if ((args = qrcode.Chave.Split('_')).Count() < 2)
                    return Result.Error("QRCode inválido...");

                string idescola = args.FirstOrDefault();
                if (idescola.Trim() != DOLicenca.SysID().Trim())
                    return Result.Error("QRCode inválido...");

                DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
                if (utilizador == null)
                    return Result.Error("Dados de acesso inválidos");

                var cartao = utilizador.CartaoAtivo;
                if (cartao == null)
                    return Result.Error("Dados de acesso inválidos");

                string idposto = args.LastOrDefault();

                HardwareHubInvoker.Instance.LoginByApp(cartao, idposto);
                return Result.NewOk("");
            }



            else if (qrcode.Tipo == QRCodeTipos.CartaoExtra)
            {
                // CartaoExtra keys are matched, through a bound parameter, against the
                // Identificador of an extra hardware record, whose refPostoHardware then gives the
                // hardware station.
                DOPostoHardwareExtra postoHardware = App.DB2
                        .Query<DOPostoHardwareExtra>()
                        .Where("Identificador = @Chave")
                        .Parameters(new { Chave = qrcode.Chave })
                        .FirstOrDefault();

                if (postoHardware == null)
                    return Result.Error("QRCode inválido...");

                DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
                if (utilizador == null)
                    return Result.Error("Dados de acesso inválidos");

                var cartao = utilizador.CartaoAtivo;
                if (cartao == null)
                    return Result.Error("Dados de acesso inválidos");

                DOPostoHardware dOPosto = App.DB2.FindByKey<DOPostoHardware>(postoHardware.refPostoHardware);
                if (dOPosto == null)
                    return Result.Error("Falha na identificação do posto");

                // The hub client is started against the base URL built from this request's URI and
                // virtual path, then NewCard is invoked with the hardware station ID, the active
                // card number and false.
                HardwareHubClient.Start(NetworkUtils.GetBaseUrl(Request.RequestUri, HttpRuntime.AppDomainAppVirtualPath));
                HardwareHubClient.Invoke("NewCard", dOPosto.ID, cartao.CardNumber, false);
                return Result.NewOk("");

            }
            else if (qrcode.Tipo == QRCodeTipos.PostoDadosExtra)
            {
                // PostoDadosExtra keys are likewise matched against an Identificador column, and
                // the matching record's refPosto gives the station where the session is started.
                DOPostoDadosExtra postoDadosExtra = App.DB2
                    .Query<DOPostoDadosExtra>()
                    .Where("Identificador = @Chave")
                    .Parameters(new { Chave = qrcode.Chave })
                    .FirstOrDefault();

                if (postoDadosExtra == null)
                    return Result.Error("QRCode inválido...");

                DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
                if (utilizador == null)
                    return Result.Error("Dados de acesso inválidos");

                var cartao = utilizador.CartaoAtivo;
                if (cartao == null)
                    return Result.Error("Dados de acesso inválidos");

                DOPosto dOPosto = App.DB2.FindByKey<DOPosto>(postoDadosExtra.refPosto);
                if (dOPosto == null)
                    return Result.Error("Falha na identificação do posto");

                HardwareHubInvoker.Instance.IniciarSessaoByApp(utilizadorID, dOPosto.PostoID, qrcode.Aplicacao);
                return Result.NewOk("");
            }
            else if (qrcode.Tipo == QRCodeTipos.Refeicao)
            {
                // Refeicao repeats the Posto key, user and card checks, but asks the hub to
                // consume a meal by QR code at the station instead of starting a session.
                string[] args;
                if ((args = qrcode.Chave.Split('_')).Count() < 2)
                    return Result.Error("QRCode inválido...");

                string idescola = args.FirstOrDefault();
                if (idescola.Trim() != DOLicenca.SysID().Trim())
                    return Result.Error("QRCode inválido...");

                DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
                if (utilizador == null)
                    return Result.Error("Dados de acesso inválidos");

                var cartao = utilizador.CartaoAtivo;
                if (cartao == null)
                    return Result.Error("Dados de acesso inválidos");

                string idposto = args.LastOrDefault();

                DOPosto dOPosto = App.DB2.FindByKey<DOPosto>(Convert.ToInt64(idposto), true);
                if (dOPosto == null)
                    return Result.Error("Falha na identificação do posto");

                HardwareHubInvoker.Instance.ConsumirRefeicaoQRCode(utilizadorID, dOPosto.PostoID, qrcode.Aplicacao);
                return Result.NewOk("");
            }
            else
                return Result.Error("Qrcode não é válido");

        }

        /// <summary>
        /// Returns only the executing assembly version string, the same value Configuracao
        /// includes.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public string Versao()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Returns the school name, or an empty string when no school record exists.
        /// </summary>
        [HttpGet]
        public string Entidade()
        {
            var escola = DOEscola.Get();
            if (escola != null)
                return escola.Nome;
            return "";
        }

        /// <summary>
        /// Returns the same value as Entidade: the school name or an empty string.
        /// </summary>
        [HttpGet]
        public string Escola()
        {
            var escola = DOEscola.Get();
            if (escola != null)
                return escola.Nome;
            return "";
        }

        /// <summary>
        /// Returns an empty contact object, not null, when there is no school record.
        /// </summary>
        [HttpGet]
        public ApiContactoEscola Contactos()
        {
            var escola = DOEscola.Get();
            if (escola == null)
                return new ApiContactoEscola();

            var contacto = new ApiContactoEscola
            {
                Email = escola.Email,
                Telefone = escola.Telefone
            };
            return contacto;
        }

        [HttpGet]
        public string GetMoedaUtilizada()
        {
            // The Language setting defaults to "pt-PT" when absent, and the currency symbol comes
            // from the regional record for that language.
            string language = ConfigUtils.GetValue("Language", "pt-PT");

            DOLanguageRegional lRegional = DOLanguageRegional.GetFromLanguage(language);
            return lRegional.MoneySymbol;
        }

        /// <summary>
        /// Builds the menu list from web parameters in a fixed order: UsarCartao first,
        /// Prolongamentos always, and Saldo always last. When WebMenuMovimentos is on, Saldo is
        /// also added in the middle, so it appears twice.
        /// </summary>
        [HttpGet]
        public Result<List<Menu>> GetMenusMostrar()
        {
            List<Menu> menus = new List<Menu>();
            menus.Add(Menu.UsarCartao);
            if (App.Parametros.Web.WebMenuRefeicoes)
                menus.Add(Menu.Refeicoes);

            if (App.Parametros.Web.WebMenuMovimentos)
            {
                menus.Add(Menu.SaldoMovimentos);
                menus.Add(Menu.ContaCorrente);
                menus.Add(Menu.Saldo);
            }

            if (App.Parametros.Web.WebMenuAcessos)
                menus.Add(Menu.ConsultarAcesso);

            menus.Add(Menu.Prolongamentos);

            // When the web top-up menu and multibanco are both visible, CarregarCartao is shown,
            // plus DadosMultibanco unless SIGA integration is active and products are sold through
            // the SIGA account.
            if (App.Parametros.Web.WebMenuCarregamento && App.Parametros.Multibanco.MultibancoVisivel)
            {
                menus.Add(Menu.CarregarCartao);
                if (App.Parametros.Integracao.IntegracaoSIGAActiva && App.Parametros.Integracao.VendeProdutosPelaContaSIGA)
                {
                    //DADOS PAYPAL, MB, MBW eh menu de redirect
                }
                else
                {
                    menus.Add(Menu.DadosMultibanco);
                }
            }
            else
            {
                // When those two flags are not both set, CarregarCartao still appears whenever
                // SIGA integration is active.
                if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                {
                    menus.Add(Menu.CarregarCartao);
                }
            }

            menus.Add(Menu.Saldo);
            return Result.NewOk(menus);
        }
    }

    public class UtilizadorController : ApiController
    {

        /// <summary>
        /// Returns 0 for an unknown user, for an account type listed as hidden from the portal, or
        /// for any type other than 1, 3 or 101; each of those three reads a different balance
        /// getter on the user. The int tipoConta is widened to long for the hidden-list lookup.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public decimal GetSaldoByUtilizadorID(long utilizadorID, int tipoConta)
        {
            DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
            if (utilizador == null)
                return 0;

            List<long> nomesTipoContaEsconder = DOPlano.GetTiposContaOcultarPortal();

            if (nomesTipoContaEsconder.Contains( tipoConta))
                return 0;

            if (tipoConta == 1)
                return utilizador.GetSaldoNormal();
            if (tipoConta == 3)
                return utilizador.GetSaldoSubsidiado();
            if (tipoConta == 101)
                return utilizador.GetSaldoPaperCut();
            else
                return 0;
        }

        /// <summary>
        /// Has no verb attribute, so Web API's convention for action names starting with Get makes
        /// it a GET action; it returns the Value of the accounts result.
        /// </summary>
        [Magic.ApiSecurity]
        public List<SIGE.Business.Logica.Inovar.Utilizadores.ApiUtilizadorConta> GetContasByUtilizadorID(long utilizadorID)
        {
            return SIGE.Business.Logica.Inovar.Utilizadores.GetUtilizadorContas(utilizadorID).Value;
        }

        /// <summary>
        /// Builds the access QR code string for the user found by ID.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public string CartaoQRCode(long utilizadorID)
        {
            return QRCodeAccess.Generate(DOUtilizador.GetById(utilizadorID));
        }

        /// <summary>
        /// Returns an Ok result with null data when the user has no image reference. Otherwise the
        /// stored picture is re-encoded as JPEG in memory and its bytes are returned, whatever
        /// format it was saved in.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public Result<byte[]> GetFotografia(long utilizadorID)
        {
            DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);

            if (!utilizador.refImagem.HasValue)
            {
                return Result.NewOk<byte[]>(null);
            }

            DOImagem imagem = App.DB2.FindByKey<DOImagem>(utilizador.refImagem);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                imagem.Foto.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                memoryStream.Position = 0;

                return Result.NewOk<byte[]>(memoryStream.ToArray());
            }
        }


        /// <summary>
        /// Does the same lookup and JPEG encoding as GetFotografia, but returns the raw bytes, or
        /// null, instead of a Result wrapper.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public byte[] GetFotografiaUser(long utilizadorID)
        {
            DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);

            if (!utilizador.refImagem.HasValue)
            {
                return null;
            }

            DOImagem imagem = App.DB2.FindByKey<DOImagem>(utilizador.refImagem);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                imagem.Foto.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                memoryStream.Position = 0;

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Returns null when the user has no image; otherwise it serves the JPEG bytes as a
        /// download attachment named after the image record.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public HttpResponseMessage GetFotografiaUsers(long utilizadorID)
        {
            // Obtém a imagem do utilizador
            DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);

            if (!utilizador.refImagem.HasValue)
            {
                return null;
            }

            DOImagem imagem = App.DB2.FindByKey<DOImagem>(utilizador.refImagem);
            // These bytes come from GetFotografiaUser, which repeats the user and image lookups
            // and always encodes as JPEG, so the detector normally reports image/jpeg.
            byte[] fotografia = GetFotografiaUser(utilizadorID);

            // Determinar o tipo MIME dos dados da imagem
            string mimeType  = MimeTypeDetector.GetMimeType(fotografia);
            string[] imageType = mimeType.Split('/');
            // The extension is the MIME subtype: for example, "image/jpeg" gives "jpeg" and
            // "application/octet-stream" gives "octet-stream". The "jpeg" fallback applies only to
            // a type with no slash.
            string extensao = imageType.Length > 1 ? imageType[1] : "jpeg"; // Valor padrão

            // Cria uma resposta HTTP com os dados da imagem
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            // The response content wraps a new stream over the byte array, so it reads from the
            // start.
            response.Content = new StreamContent(new MemoryStream(fotografia));
            response.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
            // Content-Disposition "attachment" with a file name makes clients treat the reply as a
            // download; for example, an image named "foto" becomes "foto.jpeg".
            response.Content.Headers.ContentDisposition.FileName = imagem.Nome + "." + extensao;
            response.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);

            return response;
        }


        /// <summary>
        /// Finds the card by serial and fails when the card or its user is missing. The vCard mixes
        /// user data with the card's NorlaRioCargo, which fills TipoUtilizador.
        /// </summary>
        [Magic.ApiSecurity]
        [HttpGet]
        public Result<ApiUtilizadorVCard> GetVCard(string serial)
        {
            DOCartao cartao = DOCartao.GetBySerial(serial);
            if (cartao == null || cartao.Utilizador == null)
                return Result.Error<ApiUtilizadorVCard>("utilizador não encontrado");

            DOUtilizador utilizador = cartao.Utilizador;

            ApiUtilizadorVCard apiUtilizador = new ApiUtilizadorVCard()
            {
                Nome = utilizador.NomeCompleto,
                TipoUtilizador = cartao.NorlaRioCargo,
                Telefone = utilizador.Telemovel,
                Email = utilizador.EmailUtilizador
            };

            return Result.NewOk<ApiUtilizadorVCard>( apiUtilizador);
        }
    }

    // MIME type detector
    public class MimeTypeDetector
    {
        /// <summary>
        /// Maps each MIME type to the leading bytes that identify it, and GetMimeType returns the
        /// first entry whose bytes open the input.
        /// </summary>
        private static readonly Dictionary<string, byte[]> MimeTypes = new Dictionary<string, byte[]>
            {
                { "image/jpeg", new byte[] { 0xFF, 0xD8, 0xFF } },
                { "image/png", new byte[] { 0x89, 0x50, 0x4E, 0x47 } },
                { "image/gif", new byte[] { 0x47, 0x49, 0x46, 0x38 } },
                { "application/pdf", new byte[] { 0x25, 0x50, 0x44, 0x46 } }
            };

        /// <summary>
        /// Returns "application/octet-stream" when no signature matches, including for empty or
        /// very short input.
        /// </summary>
        public static string GetMimeType(byte[] fileBytes)
        {
            foreach (var kvp in MimeTypes)
            {
                if (StartsWith(fileBytes, kvp.Value))
                {
                    return kvp.Key;
                }
            }
            return "application/octet-stream"; // Tipo padrão se não for encontrado
        }

        private static bool StartsWith(byte[] fileBytes, byte[] signature)
        {
            // Input shorter than the signature cannot match, and this check also keeps the loop
            // inside fileBytes.
            if (fileBytes.Length < signature.Length) return false;
            for (int i = 0; i < signature.Length; i++)
            {
                if (fileBytes[i] != signature[i]) return false;
            }
            return true;
        }
    }
}
