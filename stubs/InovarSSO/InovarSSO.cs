// Stand-in for the check of a sign-in token that Inovar (the school-management system) issues for the users' portal
// (Account/Login?token=). Inovar's server is not part of this installation: every token is refused.
using QuabeLor.Core.Types;

namespace SIGE.Business.Logica.Autenticacao
{
    public static class InovarSSO
    {
        public static Result<PortalUserInfo> Valida(string token)
        {
            return Result.Error<PortalUserInfo>("Token inválido");
        }
    }
}
