using System;

namespace QuabeLor.Core.Utils
{
    public static class NetworkUtils
    {
        /// <summary>The site's base address: scheme, host and port of the request and the application's virtual path, ending in "/".</summary>
        public static string GetBaseUrl(Uri requestUri, string applicationPath)
        {
            var path = (applicationPath ?? "/").TrimEnd('/') + "/";
            return requestUri.GetLeftPart(UriPartial.Authority) + path;
        }
    }
}
