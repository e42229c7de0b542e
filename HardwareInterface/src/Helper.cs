/*
 * Writes machine-wide registry settings: a localhost entry in two browser HSTS bypass policy
 * lists, and TLS 1.2 enabled for client and server on matching OS versions. Both methods catch
 * every exception and report it to the Windows event log instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace HardwareInterface
{
    class Helper
    {

        /// <summary>
        /// Called from HardwareInterfaceSrv.DoStart after both web hosts have started.
        /// </summary>
        internal static void AddLocalhostToHSTSBypassList()
        {
            List<string> subKeys = new List<string>
            {
                @"Software\Policies\Google\Chrome\HSTSPolicyBypassList",
                @"Software\Policies\Microsoft\Edge\HSTSPolicyBypassList"
            };

            try
            {
                foreach (string subKeyName in subKeys)
                {
                    RegistryKey subKey = Registry.LocalMachine.OpenSubKey(subKeyName);
                    // A key that already exists is left untouched, so entries already in a list
                    // are never changed.
                    if (subKey != null)
                    {
                    }
                    else {
                        // Writing under HKLM needs administrative rights, and without them the
                        // exception is caught and logged below.
                        subKey = Registry.LocalMachine.CreateSubKey(subKeyName);
                        // The new list gets one entry, with value name "100" holding localhost.
                        subKey.SetValue("100", "localhost", RegistryValueKind.String);
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine("HttpsNoStrict.cs - AddLocalhostToHSTSBypassList error:" + ex.ToString());
                EventLog.WriteEntry("Hardware interface", "AddLocalhostToHSTSBypassList error:" + ex.ToString());
            }
        }

        internal static void SetupTLS12()
        {
            try
            {
                // Proceeds only when the OS version is 6.0 or 6.1. For example, 6.2 or 10.0
                // returns at once.
                if (Environment.OSVersion.Version.Major != 6 || (Environment.OSVersion.Version.Minor !=0 && Environment.OSVersion.Version.Minor != 1 ))
                    return;

				// CreateSubKey opens the key if it already exists, so repeated calls just rewrite
				// the same values.
				var key = Registry.LocalMachine.CreateSubKey(
					@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2");
				
				var subkey = key.CreateSubKey("Client");
				// Client and Server each get DisabledByDefault 0 and Enabled 1, stored as DWORD
				// values.
				subkey.SetValue("DisabledByDefault", 0);
				subkey.SetValue("Enabled", 1);
				
				subkey = key.CreateSubKey("Server");
				subkey.SetValue("DisabledByDefault", 0);
				subkey.SetValue("Enabled", 1);
			}
            catch (Exception ex)
            {
                EventLog.WriteEntry("Hardware interface", "Set tls 1.2 error:" + ex.ToString());
            }
        }
    }
}
