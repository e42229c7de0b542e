using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using NLog;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Services
{
    /// <summary>
    /// Base of the workstation services: runs in the console when started by a user and under the service host otherwise,
    /// and asks the update server, every hour while running, whether it names the running version (ExistePedido).
    /// </summary>
    public abstract class CServiceBase : ServiceBase
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();
        private readonly System.Timers.Timer _updateTimer = new System.Timers.Timer(3600000);

        public abstract string Name { get; }
        public abstract string FolderName { get; }
        public abstract string UpdateAppID { get; }

        /// <summary>Whether the update server names the given version for this establishment.</summary>
        public Func<Version, bool> ExistePedido { get; set; }

        protected abstract string GetEstabelecimento();
        protected abstract string GetUpdateUrl();

        protected CServiceBase()
        {
            _updateTimer.Elapsed += (s, e) => CheckUpdate();
        }

        /// <summary>Runs the service T: in the console until Enter or Ctrl+C, or under the service host (mono-service).</summary>
        public static void RunOrSelfInstall<T>(string[] args) where T : CServiceBase, new()
        {
            var service = new T();
            service.ServiceName = service.Name;
            if (!IsServiceHost())
            {
                service.OnStart(args);
                Console.WriteLine(service.Name + " a correr; Enter ou Ctrl+C para parar.");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
                service.OnStop();
            }
            else
                ServiceBase.Run(service);
        }

        private static bool IsServiceHost()
        {
            if (Type.GetType("Mono.Runtime") == null)
                return !Environment.UserInteractive;
            return AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "mono-service");
        }

        protected override void OnStart(string[] args)
        {
            BeforeStart();
            DoStart();
        }

        protected override void OnStop()
        {
            DoStop();
        }

        /// <summary>Works from the program's folder, as a service host starts elsewhere.</summary>
        public virtual void BeforeStart()
        {
            Directory.SetCurrentDirectory(IOUtils.GetAppDirectory());
        }

        public virtual void DoStart()
        {
            _updateTimer.Start();
            Log.Info("{0} iniciado", Name);
        }

        public virtual void DoStop()
        {
            _updateTimer.Stop();
            Log.Info("{0} parado", Name);
        }

        private void CheckUpdate()
        {
            Version version = GetType().Assembly.GetName().Version;
            bool pedido = ExistePedido != null && ExistePedido(version);
            Log.Info("ExistePedido({0}) = {1}; atualizações de {2} em {3}{4}", version, pedido, UpdateAppID, GetUpdateUrl(), FolderName);
        }
    }
}
