/*
 * Collects name/value pairs in insertion order, repeated names included, and renders them as an
 * escaped query string. E.g. q = "a b" and n = null give ?q=a%20b&n=, and no pairs give an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.Utils
{
    /// <summary>Builds a query string ("?a=1&amp;b=2", values escaped) to append to a path.</summary>
    public class QueryStringBuilder
    {
        private readonly List<KeyValuePair<string, string>> _parameters = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value)
        {
            _parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        public override string ToString()
        {
            if (_parameters.Count == 0)
                return "";
            return "?" + string.Join("&", _parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }
    }
}
