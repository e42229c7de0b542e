/*
 * Exposes a static authentication registration entry point that does no work.
 */
using System.Web;

namespace SIGEPortal
{
    public static class AuthConfig
    {
        public static void RegisterAuth()
        {

        }
    }
}
