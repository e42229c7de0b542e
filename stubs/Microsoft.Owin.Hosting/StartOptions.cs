// Stand-in for Microsoft.Owin.Hosting (not served): the addresses to listen on; the one server is the HttpListener one.
using System.Collections.Generic;

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions(string url)
        {
            Urls = new List<string> { url };
        }

        public IList<string> Urls { get; private set; }

        public string ServerFactory { get; set; }
    }
}
