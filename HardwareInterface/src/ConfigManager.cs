using QuabeLor.Core.Utils;

namespace HardwareInterface
{
    public static class ConfigManager
    {
        /// <summary>The school server whose SignalR HardwareHub this service joins (setting SignalrBaseAddress).</summary>
        public static string GetSignalrBaseAddress()
        {
            return ConfigUtils.GetValue("SignalrBaseAddress", "");
        }
    }
}
