using System.Collections.Generic;
using System.Globalization;

namespace QuabeLor.Pages
{
    /// <summary>UI strings (MioResources) by key in a language, for the scripts (serialised as an object).</summary>
    public class PropertyDictionary : Dictionary<string, string>
    {
        readonly CultureInfo _culture;

        public PropertyDictionary(string language)
        {
            try { _culture = string.IsNullOrEmpty(language) ? null : new CultureInfo(language); }
            catch (CultureNotFoundException) { _culture = null; }
        }

        /// <summary>Adds the string of the key (the key itself when there is none).</summary>
        public void Add(string key)
        {
            this[key] = MioResources.Strings.ResourceManager.GetString(key, _culture) ?? key;
        }
    }
}
