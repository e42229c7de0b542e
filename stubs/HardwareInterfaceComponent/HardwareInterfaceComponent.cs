// Stand-in for the device layer of HardwareInterface (card readers, coin and note acceptors): devices are not part of
// this build, so Start and Stop only log, and no device is opened.
using NLog;

namespace HardwareInterface
{
    public class HardwareInterfaceComponent
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();

        public void Start()
        {
            Log.Info("HardwareInterfaceComponent: iniciado (sem dispositivos)");
        }

        public void Stop()
        {
            Log.Info("HardwareInterfaceComponent: parado");
        }
    }
}
