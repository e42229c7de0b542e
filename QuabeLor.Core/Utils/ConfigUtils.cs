using System.ComponentModel;
using System.Configuration;

namespace QuabeLor.Core.Utils
{
    /// <summary>Reads the application's settings (appSettings of the .config file beside the program).</summary>
    public static class ConfigUtils
    {
        /// <summary>The setting named key converted to T, or defaultValue when it is absent or empty.</summary>
        public static T GetValue<T>(string key, T defaultValue = default(T))
        {
            string value = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }
    }
}
