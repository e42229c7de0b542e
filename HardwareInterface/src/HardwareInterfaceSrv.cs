/*
 * Runs the hardware interface as a CServiceBase service. DoStart brings up a log-cleaning timer,
 * two OWIN web hosts, a browser HSTS bypass, the hardware component and a SignalR client, and
 * DoStop tears them down in roughly reverse order. The constructor installs the ExistePedido
 * check, which asks the update server for its latest version through
 * GetVersionToUpdateApplicationAsync and compares that with a requested version. The timer handler
 * and the stop path share the timer and the lastCleanLog field, and the two host handles are kept
 * in fields so DoStop can dispose them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Timers;
using QuabeLor.Core;
using QuabeLor.Core.Services;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using NLog;
using Microsoft.Owin.Hosting;

namespace HardwareInterface
{
    public class HardwareInterfaceSrv : CServiceBase
    {
        public const string SvrName = "HardwareInterface";
        private static Logger Log = LogManager.GetCurrentClassLogger(); 

        private IDisposable _owinServer = null;
		private IDisposable _owinServerHttp = null;
        HardwareInterfaceComponent HardwareComponent = new HardwareInterfaceComponent();
        /// <summary>
        /// Fires every 60000 ms (one minute), but the handler limits the actual cleanup to once per
        /// calendar day.
        /// </summary>
        System.Timers.Timer timerCleanLogs = new System.Timers.Timer(60000);
        /// <summary>
        /// Starts at a past date so the first timer tick after start always performs a cleanup.
        /// </summary>
        DateTime lastCleanLog = new DateTime(2000, 1, 1);
        public HardwareInterfaceSrv()
        {            
            // Reports true only when the requested version equals the server's latest in every
            // component, and any missing data yields false.
            this.ExistePedido = (ver) =>
            {
                Log.Debug("Versão de pedido de ExistePedido: " + ver.ToString());
                if (this.GetEstabelecimento() == null) {
                    Log.Debug("EstabelecimentoUID é nulo");
                    return false;
                }

                // An empty UID short-circuits to true without contacting the update server.
                if (this.GetEstabelecimento() == "")
                    return true;
                else
                {
                    var latestVersionOnServer = GetVersionToUpdateApplicationAsync(
                                this.GetEstabelecimento(),
                                this.UpdateAppID,
                                "Hardware Interface Service",
                                typeof(HardwareInterfaceSrv).Assembly.GetName().Version.ToString()
                    );

                    // Null covers a bad URL setting, an HTTP failure, a result that is not Ok and
                    // any exception inside the lookup.
                    if (latestVersionOnServer == null)
                        return false;

                    return  ver.Build == latestVersionOnServer.Build &&
                            ver.Major == latestVersionOnServer.Major &&
                            ver.MajorRevision == latestVersionOnServer.MajorRevision &&
                            ver.Minor == latestVersionOnServer.Minor &&
                            ver.MinorRevision == latestVersionOnServer.MinorRevision &&
                            ver.Revision == latestVersionOnServer.Revision;
                }
            };
        }

        

        /// <summary>
        /// Runs synchronously: it blocks on the HTTP request and on reading the body. Every failure
        /// path returns null instead of throwing.
        /// </summary>
        public Version GetVersionToUpdateApplicationAsync(string establishmentUpdateUID,
                                                              string applicationId,
                                                              string applicationName,
                                                              string currentVersion)
        {
            try
            {
                // The config setting overrides the built-in default, and an empty value stops the
                // lookup with null.
                string urlServerUpdates = ConfigUtils.GetValue("ServerQuabeLorUpdatesUrl", "https://updates.valnotra.pt/");
                if (string.IsNullOrEmpty(urlServerUpdates))
                {
                    Log.Debug("GetVersionToUpdateApplicationAsync({0}) -> ServerQuabeLorUpdatesUrl config not valid.", applicationName);
                    return null;
                }

                Log.Debug("URL: " + urlServerUpdates);

                Log.Debug(string.Format("Url Updater params: {0}-{1}-{2}",
                                                          establishmentUpdateUID,
                                                          applicationId,
                                                          currentVersion));

                // The query string carries the UID, the application ID and the current version to
                // the server endpoint.
                QueryStringBuilder querystringParameters = new QueryStringBuilder();
                querystringParameters.Add("eUid", establishmentUpdateUID);
                querystringParameters.Add("applicationId", applicationId);
                querystringParameters.Add("currentVerion", currentVersion);

                string urlWCFUpdaterParameters = "api/WSMain/GetVersionToUpdateByApplication" +
                                                    querystringParameters.ToString();

                Log.Debug("Url Updater: " + urlWCFUpdaterParameters);

                HttpResponseMessage callResult = null;

                using (HttpClient httpClient = new HttpClient())
                {
                    // A five-second timeout keeps the blocking call inside ExistePedido short. A
                    // timeout surfaces as an exception and ends in the catch block, returning
                    // null.
                    httpClient.Timeout = TimeSpan.FromSeconds(5);
                    httpClient.BaseAddress = new Uri(urlServerUpdates);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    Log.Debug("Url Updater HttpClient: " + urlWCFUpdaterParameters);

                    // Blocking on Result inside the using block means the client is disposed only
                    // after the response has arrived.
                    callResult = httpClient.GetAsync(urlWCFUpdaterParameters).Result;
                }

                if (callResult == null)
                    return null;

                if (callResult.IsSuccessStatusCode)
                {
                    // The body is read as a Result wrapper. When Ok is false the server's Message
                    // is only traced and null is returned.
                    Result<Version> updateRes = callResult.Content.ReadAsAsync<Result<Version>>().Result;
                    Log.Debug("ExistePedido - Updater - Result: " + updateRes.ToString());

                    if (!updateRes.Ok)
                    {
                        Log.Trace("GetVersionToUpdateApplicationAsync({0}) -> " + updateRes.Message, applicationName);
                        return null;
                    }

                    if (!string.IsNullOrEmpty(updateRes.Message))
                    {
                        Log.Trace("GetVersionToUpdateApplicationAsync({0}) -> " + updateRes.Message, applicationName);
                    }

                    return updateRes.Value;
                }

                // Non-success status codes are logged with the code and mapped to null.
                Log.Error("GetVersionToUpdateApplicationAsync({0}) -> Error calling CheckNeedForUpdateByApplication: StatusCode={1}",
                            applicationName,
                            callResult.StatusCode.ToString());
                return null;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "GetVersionToUpdateApplicationAsync -> Error GetVersionToUpdateApplicationAsync");
                return null;
            }
        }

        public override void BeforeStart()
        {
            Log.Debug("BeforeStart, AppDirectoryIs: " + IOUtils.GetAppDirectory());
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            base.BeforeStart();
        }

        protected override string GetEstabelecimento()
        {
            return LocalInfoController.UpdateUID;
        }

        protected override string GetUpdateUrl()
        {
            return "https://updates.valnotra.pt/UPDATES/";
        }

        public override string Name
        {
            get { return SvrName; }
        }
    
        public override string FolderName
        {
            get { return "HardwareInterfaceService"; }
        }

        public override string UpdateAppID
        {
            get { return "00000000-0000-0000-0000-000000000000"; }
        }


        /// <summary>
        /// Steps run in a fixed order. If either web host fails to start, the method returns early,
        /// so the HSTS bypass, the hardware component, the SignalR client and base.DoStart are all
        /// skipped.
        /// </summary>
        public override void DoStart()
        {
            Log.Debug("DoStart start");

            // Clear de log files
            if (timerCleanLogs != null)
                timerCleanLogs.Elapsed -= TimerCleanLogs_Elapsed; 

            // Detaching before attaching keeps a restart from registering the handler twice and
            // running each tick twice.
            timerCleanLogs.AutoReset = true;
            timerCleanLogs.Elapsed += TimerCleanLogs_Elapsed;
            timerCleanLogs.Start();
            
            // Start API
            bool useSSL = ConfigUtils.GetValue("UseSSL", true);
            try
            {   
				Log.Debug("DoStart start: CertificateBuilder");
                // The same port is used for the certificate binding and for the main host URL, so
                // both must change together.
                int port = 1234;
                try
                {
                    // With SSL on, a certificate is bound to the port, and with it off any earlier
                    // binding is removed. Failures here are only logged, so the host start below
                    // is still attempted.
                    if (useSSL)
                        CertificateBuilder.Build(port);
                    else
                        CertificateBuilder.Delete(port);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }

				Log.Debug("DoStart start: " + (useSSL ? "https://" : "http://") + "localhost:1234");
                // The + host pattern makes HttpListener accept requests for any host name on the
                // port.
                string baseUrl = (useSSL ? "https://+:" : "http://+:") + port;
                var options = new StartOptions(baseUrl)
                {
                    ServerFactory = "Microsoft.Owin.Host.HttpListener"
                };
                _owinServer = WebApp.Start<OwinSelfHostConfig>(options);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return;
            }

            try
            {
				Log.Debug("DoStart start: http://localhost:12344");
				// A second, plain-HTTP host on port 12344 runs alongside the main one using the
				// same pipeline configuration.
				_owinServerHttp = Microsoft.Owin.Hosting.WebApp.Start<OwinSelfHostConfig>("http://+:12344");

			}
			catch (Exception ex)
			{
				Log.Error(ex);
				return;
			}

            Log.Debug("DoStart start: Localhost HSTS Bypass");
            Helper.AddLocalhostToHSTSBypassList();

            try
            {
				Log.Debug("DoStart start: Hardaware Component");
				// Hardware and SignalR failures are logged at Info level and do not stop the
				// service from starting.
				HardwareComponent.Start();
			}
			catch (Exception ex)
			{
				Log.Info(ex.ToString());
			}

            try
            {
				Log.Debug("DoStart start: Signalr Client");
				// The Starting flag prevents a second start of the client. An empty or blank
				// address leaves the client unstarted.
				if (SignalRClient.Starting == false)
				{
					string signalrBaseAddress = ConfigManager.GetSignalrBaseAddress();
					if (!string.IsNullOrWhiteSpace(signalrBaseAddress))
					{
						SignalRClient.Start(signalrBaseAddress, false);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Info(ex.ToString());
			}

			// The base start runs last, after all local pieces have been attempted.
			base.DoStart();
        }

        private void TimerCleanLogs_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Compares calendar dates so that, with the one-minute timer, cleanup happens at most
            // once per day.
            if (this.lastCleanLog.Date == DateTime.Now.Date)
                return;

            // Apagar ficheiros mais antigos de 15 dias na pasta de logs.
            Log.Debug("Correr o apagar ficheiros antigos do Log: " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"));
            IOUtils.ClearOldFiles(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"),
                                  15,
                                  new List<string> { "Moedeiro", "Noteiro" }); 

            // Updated only after the cleanup call returns, so if that call throws, the date stays
            // unchanged and the next tick retries.
            this.lastCleanLog = DateTime.Now;
        }

        public override void DoStop()
        {
			Log.Debug("DoStop start");

			// Stopping and detaching the timer first prevents a cleanup from starting during
			// shutdown.
			timerCleanLogs.Stop();
			timerCleanLogs.Elapsed -= TimerCleanLogs_Elapsed;

			Execute.Try(() =>
			{
				// Every running process with this name is killed before the hardware component
				// stops.
				var processes = Process.GetProcessesByName("DalraBex_WatchDog");
				processes.ToList().ForEach(p => p.Kill());
			});

			Log.Debug("DoStop: Hardaware Component");
            HardwareComponent.Stop();

			// Each host is disposed only if it was created, because a failed start leaves its
			// field null.
			Execute.Try(() =>
            {
				Log.Debug("DoStop: http(s)://localhost:1234");
                if (_owinServer != null)
                    _owinServer.Dispose();

				Log.Debug("DoStop: http://localhost:12344");
				if (_owinServerHttp != null)
                    _owinServerHttp.Dispose();
                
				Log.Debug("DoStop: Signalr Client");
				SignalRClient.Stop();


			});

			Log.Debug("DoStop: Base DoStop");
			base.DoStop();

			Log.Debug("DoStop end");
		}

    }
}
