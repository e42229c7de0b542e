// Stand-in for the client of the AMA sign-in service (autenticacao.gov), an outside server that is not part of this code.
// It cannot check an access token, so it refuses every one.
using QuabeLor.Core.Types;

namespace AMA.Services.OAuth
{
    public static class OAuthService
    {
        /// <summary>The tax number (NIF) of the citizen an access token belongs to: always refused here.</summary>
        public static Result<string> GetNIF(string accessToken)
        {
            return Result.Error<string>("Autenticação AMA indisponível nesta instalação.");
        }
    }
}
