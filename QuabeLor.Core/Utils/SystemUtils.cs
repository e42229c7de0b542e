/*
 * Returns the local machine's host name as the DNS resolver reports it.
 */
using System.Net;

namespace QuabeLor.Core.Utils
{
    public static class SystemUtils
    {
        /// <summary>This machine's host name.</summary>
        public static string GetHostName()
        {
            return Dns.GetHostName();
        }
    }
}
