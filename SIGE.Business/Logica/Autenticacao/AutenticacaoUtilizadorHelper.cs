using Ldap;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Autenticacao
{
    /// <summary>The sign-in check of the users' portal and the mobile app, as the back office's: a card number and PIN or, when
    /// the setting UsaAutenticacaoLDAP is set, a directory user name and password.</summary>
    public static class AutenticacaoUtilizadorHelper
    {
        public class LoginResult
        {
            public long UserId { get; set; }
            /// <summary>The user's kind (tblUtilizador.Tipo).</summary>
            public int Tipo { get; set; }
        }

        public static Result<LoginResult> validaLogin(string login, string pin)
        {
            DOUtilizador utilizador = null;
            if (App.Parametros.Gerais.UsaAutenticacaoLDAP)
            {
                if (LdapAuthentication.Autenticar(login, pin))
                    utilizador = DOUtilizador.GetByCodigo(login);
            }
            else
            {
                long cardNumber;
                var cartao = long.TryParse((login ?? "").Trim(), out cardNumber) ? DOCartao.GetValidoByCardNumber(cardNumber) : null;
                utilizador = cartao == null ? null : cartao.Utilizador;
                if (utilizador != null && !utilizador.ValidaPassword(pin))
                    utilizador = null;
            }
            if (utilizador == null)
                return Result.Error<LoginResult>("Credenciais de acesso inválidas");
            return Result.NewOk(new LoginResult { UserId = utilizador.ID, Tipo = (int)utilizador.Tipo.GetValueOrDefault() });
        }
    }
}
