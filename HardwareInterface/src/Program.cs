/*
 * Runs HardwareInterfaceSrv through CServiceBase.RunOrSelfInstall with the command-line arguments,
 * and logs any exception that escapes it.
 */
using System;
using System.Runtime.ExceptionServices;
using QuabeLor.Core.Services;
using NLog;

namespace HardwareInterface
{
    static class Program
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Lets the catch below also receive corrupted-state exceptions, such as access violations,
        /// which the .NET Framework otherwise keeps from managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        static void Main(string[] args)
        {
            try
            {
                Log.Debug("Hardware interface : iniciar...");

                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Hooked before the service runs, so exceptions on other threads are logged too.
                // The handler only logs them.
                currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                CServiceBase.RunOrSelfInstall<HardwareInterfaceSrv>(args);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Hardware interface - Main");
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Error(e.ToString());
        }
    }
}
