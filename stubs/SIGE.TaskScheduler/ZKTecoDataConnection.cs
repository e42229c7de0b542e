// Stand-in for the SIGE.TaskScheduler task that downloads the records of ZKTeco time clocks (devices). Neither the task
// program nor the devices are part of this code: Execute connects to no device, logs that, and reads nothing.
namespace SIGE.TaskScheduler.Tasks.ZKteco
{
    public class ZKTecoDataConnection
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public void Execute()
        {
            Log.Info("ZKTecoDataConnection: no ZKTeco time clock connection in this installation; nothing read.");
        }
    }
}
