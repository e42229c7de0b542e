// Stand-in for the directory (LDAP) server that the sign-in asks when UsaAutenticacaoLDAP is set. No directory server is
// part of this code, so no user name and password can be checked: every one is refused.
namespace Ldap
{
    public static class LdapAuthentication
    {
        /// <summary>Whether the directory accepts the user name and password: never here.</summary>
        public static bool Autenticar(string userName, string password)
        {
            return false;
        }
    }
}
