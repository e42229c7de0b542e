using System;
using NLog;

namespace QuabeLor.Core
{
    public static class Execute
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>Runs action; an exception it throws is logged and goes no further.</summary>
        public static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Execute.Try");
            }
        }
    }
}
