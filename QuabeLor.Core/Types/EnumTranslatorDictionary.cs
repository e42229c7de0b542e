/*
 * Collects enum members with translated labels and renders them as one JavaScript snippet that
 * fills the quabelor.enums object. Add stores each enum under the prefix plus its type name,
 * replacing any earlier Add of the same name, and Render emits every stored enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace QuabeLor.Core.Types
{
    /// <summary>The values of enums and their translations, as a script (quabelor.enums.{Enum} = {Name: {value, text}, ...}).</summary>
    public class EnumTranslatorDictionary
    {
        readonly string _prefix;
        readonly string _language;
        readonly Dictionary<string, Dictionary<string, object>> _enums = new Dictionary<string, Dictionary<string, object>>();

        public EnumTranslatorDictionary(string prefix, string language)
        {
            _prefix = prefix ?? "";
            _language = language;
        }

        public void Add<TEnum>(Func<Enum, string> translate) where TEnum : struct
        {
            // Aliases that share a value print the same name, so grouping by name keeps one of
            // them and ToDictionary never sees a duplicate key; each value is written as a long.
            _enums[_prefix + typeof(TEnum).Name] = Enum.GetValues(typeof(TEnum)).Cast<Enum>()
                .GroupBy(v => v.ToString()).Select(g => g.First())
                .ToDictionary(v => v.ToString(), v => (object)new { value = Convert.ToInt64(v), text = translate(v) });
        }

        public string Render()
        {
            // The || guards keep objects already set by earlier scripts.
            var js = new StringBuilder("var quabelor = quabelor || {};quabelor.enums = quabelor.enums || {};");
            foreach (var e in _enums)
                js.Append("quabelor.enums.").Append(e.Key).Append(" = ").Append(JsonConvert.SerializeObject(e.Value)).Append(";");
            return js.ToString();
        }
    }
}
