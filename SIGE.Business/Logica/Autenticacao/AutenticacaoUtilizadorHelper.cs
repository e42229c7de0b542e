using System;
using System.Linq;
using Ldap;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Logica.Autenticacao
{
    /// <summary>
    /// The sign-in of the users' portal and the mobile app. A user signs in with its card number and PIN (or, when the setting
    /// UsaAutenticacaoLDAP is set, a directory user name and password), as the back office; a guardian with the pupil's card
    /// number and the guardian's PIN (EEPin); a customer (third party) with its tax number and PIN. Secrets are salted SHA-1 or
    /// SHA-512 hashes; a PIN still kept as plain text is stored hashed at the first sign-in.
    /// </summary>
    public static class AutenticacaoUtilizadorHelper
    {
        const string PinInseguro = "1234";

        static bool Confere(string segredo, string salt, string password)
        {
            return !string.IsNullOrEmpty(segredo) && (SecurityUtils.CalculateSha(SHA.Sha1, password, salt) == segredo || SecurityUtils.CalculateSha(SHA.Sha512, password, salt) == segredo);
        }

        static DOUtilizador PorCartao(string login)
        {
            long cardNumber;
            var cartao = long.TryParse((login ?? "").Trim(), out cardNumber) ? DOCartao.GetValidoByCardNumber(cardNumber) : null;
            return cartao == null ? null : cartao.Utilizador;
        }

        /// <summary>A user's sign-in (card and PIN, or directory).</summary>
        public static Result<PortalUserInfo> validaLogin(string login, string password)
        {
            return validaLogin(login, password, AuthenticationTypes.Utilizador);
        }

        public static Result<PortalUserInfo> validaLogin(string login, string password, AuthenticationTypes tipo)
        {
            PortalUserInfo user = null;
            switch (tipo)
            {
                case AuthenticationTypes.EncarregadoDeEducacao:
                    var educando = PorCartao(login);
                    if (educando != null && !string.IsNullOrEmpty(educando.EEPin))
                    {
                        if (educando.EEPin == password)
                        {
                            educando.EEPin = SecurityUtils.CalculateSha(SHA.Sha512, password, educando.Salt = educando.Salt ?? SecurityUtils.GenerateSalt(16));
                            App.DB2.UpdateProperties<DOUtilizador>(new { educando.EEPin, educando.Salt }, educando.ID);
                        }
                        if (Confere(educando.EEPin, educando.Salt, password))
                            user = new PortalUserInfo(educando) { AccountType = AuthenticationTypes.EncarregadoDeEducacao, Email = educando.EEEmail };
                    }
                    break;
                case AuthenticationTypes.Terceiro:
                case AuthenticationTypes.CustomerAccount:
                    var terceiro = DOTerceiro.GetClienteByNIF(login);
                    if (terceiro != null && Confere(terceiro.Pin, terceiro.Salt, password))
                        user = Cliente(terceiro);
                    break;
                default:
                    DOUtilizador utilizador = null;
                    if (App.Parametros.Gerais.UsaAutenticacaoLDAP)
                        utilizador = LdapAuthentication.Autenticar(login, password) ? DOUtilizador.GetByCodigo(login) : null;
                    else
                    {
                        utilizador = PorCartao(login);
                        if (utilizador != null && !utilizador.ValidaPassword(password)) utilizador = null;
                    }
                    if (utilizador != null) user = new PortalUserInfo(utilizador);
                    break;
            }
            if (user == null)
                return Result.Error<PortalUserInfo>(MensagemRecusa());
            user.PinInseguro = password == PinInseguro;
            return Result.NewOk(user);
        }

        /// <summary>The sign-in of a user, guardian or customer whose tax number an outside identity service (AMA) confirmed.</summary>
        public static Result<PortalUserInfo> validaLogin(string nif, AuthenticationTypes tipo)
        {
            if (string.IsNullOrWhiteSpace(nif)) return Result.Error<PortalUserInfo>(MensagemRecusa());
            PortalUserInfo user = null;
            switch (tipo)
            {
                case AuthenticationTypes.EncarregadoDeEducacao:
                    var educando = App.DB2.Query<DOUtilizador>().Where("EENIF = @NIF").Parameters(new { NIF = nif.Trim() }).FirstOrDefault();
                    if (educando != null) user = new PortalUserInfo(educando) { AccountType = AuthenticationTypes.EncarregadoDeEducacao, Email = educando.EEEmail };
                    break;
                case AuthenticationTypes.Terceiro:
                case AuthenticationTypes.CustomerAccount:
                    var terceiro = DOTerceiro.GetClienteByNIF(nif);
                    if (terceiro != null) user = Cliente(terceiro);
                    break;
                default:
                    var utilizador = DOUtilizador.GetByNIF(nif);
                    if (utilizador != null) user = new PortalUserInfo(utilizador);
                    break;
            }
            return user == null ? Result.Error<PortalUserInfo>(MensagemRecusa()) : Result.NewOk(user);
        }

        static string MensagemRecusa()
        {
            return App.Parametros.Gerais.UsaAutenticacaoLDAP ? "Credenciais de acesso inválidas" : "Número de cartão ou PIN errado";
        }

        /// <summary>A customer: its own account (none selected) and its dependants' (users whose refTerceiro is it).</summary>
        static PortalUserInfo Cliente(DOTerceiro terceiro)
        {
            var dependentes = App.DB2.Query<DOUtilizador>().Where("refTerceiro = @Terceiro").Parameters(new { Terceiro = terceiro.ID }).ToNamedItemList();
            return new PortalUserInfo
            {
                AccountType = dependentes.Any() ? AuthenticationTypes.CustomerAccount : AuthenticationTypes.Terceiro,
                UserId = terceiro.ID, TerceiroId = terceiro.ID, Name = terceiro.Nome, FullName = terceiro.Nome, Email = terceiro.Email,
                ContasSubordinadas = dependentes, AccountSelected = 0
            };
        }

        /// <summary>Whether the password is the PIN of the account (user, guardian or customer).</summary>
        public static Result VerificarPin(AuthenticationTypes tipo, object conta, string password)
        {
            var utilizador = conta as DOUtilizador;
            var terceiro = conta as DOTerceiro;
            bool ok = tipo == AuthenticationTypes.EncarregadoDeEducacao ? utilizador != null && Confere(utilizador.EEPin, utilizador.Salt, password)
                    : terceiro != null ? Confere(terceiro.Pin, terceiro.Salt, password)
                    : utilizador != null && utilizador.ValidaPassword(password);
            return ok ? Result.NewOk("") : Result.Error("PIN errado");
        }

        /// <summary>Stores a new PIN (both entries must match, of the configured number of digits) for the account.</summary>
        public static Result AlterarPin(AuthenticationTypes tipo, object conta, string nova1, string nova2)
        {
            if (string.IsNullOrEmpty(nova1) || nova1 != nova2) return Result.Error("Os PINs não coincidem");
            var digitos = App.Parametros.Gerais.NumeroDeAlgarismosDoPin;
            if (nova1.Length != digitos || !nova1.All(char.IsDigit)) return Result.Error("O PIN tem de ter " + digitos + " algarismos");
            if (nova1 == PinInseguro) return Result.Error("PIN inseguro");
            var utilizador = conta as DOUtilizador;
            var terceiro = conta as DOTerceiro;
            if (tipo == AuthenticationTypes.EncarregadoDeEducacao && utilizador != null)
            {
                var salt = utilizador.Salt ?? SecurityUtils.GenerateSalt(16);
                return App.DB2.UpdateProperties<DOUtilizador>(new { EEPin = SecurityUtils.CalculateSha(SHA.Sha512, nova1, salt), Salt = salt }, utilizador.ID);
            }
            if (terceiro != null)
            {
                var salt = terceiro.Salt ?? SecurityUtils.GenerateSalt(16);
                return App.DB2.UpdateProperties<DOTerceiro>(new { Pin = SecurityUtils.CalculateSha(SHA.Sha512, nova1, salt), Salt = salt }, terceiro.ID);
            }
            return utilizador == null ? Result.Error("Utilizador inválido") : utilizador.DefinePassword(nova1);
        }

        /// <summary>Records a sign-in that an outside system vouched for (e.g. Inovar).</summary>
        public static void RegistarAcessoPortalValido(PortalUserInfo user, string origem)
        {
            App.DB2.Insert(new DOAcessoPortalValido { Tipo = user.AccountType, Data = DateTime.Now });
        }
    }
}
