using QuabeLor.Pages.Enums;

namespace QuabeLor.Pages
{
    /// <summary>
    /// Tokens (the "token" header) that outside systems use on an API instead of a user's JWT. Nothing in this installation
    /// issues or stores such tokens, so none is valid.
    /// </summary>
    public static class APIAuthenticationManager
    {
        public static bool IsTokenValid(string token, APITipos tipo)
        {
            return false;
        }
    }
}
