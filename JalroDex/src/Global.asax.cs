/*
 * Configures the web application at start-up and sets up identity, culture and responses for each
 * request. Application_Start registers plugin assemblies, routes, bundles, model binders,
 * validators and the Razor view engine. When the executing assembly's version differs from the
 * stored VersaoSite parameter, it also refreshes the system and runs version-gated data
 * migrations. It then starts a one-minute timer for deferred stock updates. Per request,
 * Application_AuthenticateRequest builds a SigeWebPrincipal from a cookie whose name depends on
 * whether the URL is under /apps or /reportviewer. Application_AcquireRequestState then pushes
 * that user into the session provider and sets the thread culture. Application_EndRequest disposes
 * the request's DB context and turns AJAX redirects into status codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using System.Web.Routing;
using System.Diagnostics;
using System.Net;
using System.Web.Optimization;
using System.Web.Mvc.Html;
using System.Web.Http;
using System.Web.Http.Routing;
using System.Web.Http.Dispatcher;
using System.Reflection;
using System.IO;

using QuabeLor.Pages.MVC;
using QuabeLor.Pages;
using QuabeLor.Core.Plugins.MVC;
using MioResources;
using QuabeLor.Core.Plugins;

using SIGE.Business;
using SIGE.Business.Data;

using custom = System.Configuration;
using System.Web.Hosting;
using System.Web.Security;

using System.Web.SessionState;
using System.Timers;
using SIGE.Business.Apps;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Models;

namespace JalroDex
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Kept in a field so the Elapsed handler can stop and restart the same timer instance.
        /// </summary>
        private System.Timers.Timer timerMinuto;

        public static string AppName
        {
            get
            {
                return "Valnotra sige - Portal";
            }
        }

        /// <summary>
        /// MVC matches routes top-down, so the ignore rules and the specific Logout and vcard
        /// routes must stay ahead of the catch-all Default route.
        /// </summary>
        public static void RegisterRoutes(RouteCollection routes, System.Web.Http.HttpConfiguration apiRoutes)
        {
            // Requests for .axd handlers and the SSO handler path are left to their own handlers
            // instead of being routed to controllers.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("Shibboleth.sso/{*pathInfo}");

            routes.MapRoute(
                "Shibboleth",
                "Secure/Shibboleth.sso/Logout",
                new { controller = "Secure", action = "ShibbolethSso" }
            );

            // Example: vcard/ana.vcf goes to VCard/Read with file = "ana"; the [\w\W]+ constraint
            // accepts any non-empty file name.
            routes.MapRoute("vcard", "vcard/{file}.vcf",
                new { controller = "VCard", action = "Read" },
                new { file = @"[\w\W]+" }
            );

            // A request with no path lands on Account/Login. Controller types are searched first
            // in the listed namespaces, which spans this assembly and the plugin assemblies.
            routes.MapRoute(
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Account", action = "Login", id = UrlParameter.Optional },
                new string[] { "JalroDex.Controllers", "JalroDex.Views", "QuabeLor.Pages.Controllers", "QuabeLor.Pages.Views", "QuabeLor.Reports.Views", "QuabeLor.Reports.Scripts", "QuabeLor.Reports.Controllers", "AMA.Controllers", "AMA.Views" }
            );
        }

        protected void Application_Error()
        {
            // The error is only logged; Server.ClearError is not called, so ASP.NET's normal error
            // response still follows.
            Exception exc = Server.GetLastError();
            Log.Error(exc);
        }

        protected void Application_Start()
        {
            // All start-up steps share this try, so an exception at any step is logged by the
            // outer catch and every later step is skipped for this application instance.
            try
            {
                // Web API controllers are resolved through AreaHttpControllerSelector instead of
                // the default selector.
                GlobalConfiguration.Configuration.Services.Replace(typeof(IHttpControllerSelector), new AreaHttpControllerSelector(GlobalConfiguration.Configuration));

                // App's per-request state goes through HttpSessionProvider; AcquireRequestState
                // and EndRequest call into it on every request.
                SIGE.Business.Apps.App.SessionProvider = new HttpSessionProvider();

                QuabeLor.Core.CommonServices.CheckPermission = true;
                // Absolute paths of extra assemblies for the plugin engine. They are all added
                // before CompositeControllerFactory.Start is called further down.
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/QuabeLor.Pages.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGE.Pages.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGE.Business.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/JalroDex.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/MagicAPI.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/VendingAPI.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/API.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEPortal.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEGestor.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEPorteiro.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEQuiosque.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEPos.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGERefeitorio.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/IntegracoesDeDados.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/ChamadaAcompanhada.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/QuabeLor.Reports.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGE.TaskScheduler.dll"));
                QuabeLor.Core.Plugins.PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/AMA.dll"));

                // Model metadata comes from ConventionalModelMetadataProvider typed on the Strings
                // resource class.
                ModelMetadataProviders.Current = new ConventionalModelMetadataProvider<Strings>();
                AreaRegistration.RegisterAllAreas();

                // Areas are registered first, so their routes precede the Default route added here
                // and win when both match.
                RegisterRoutes(RouteTable.Routes, GlobalConfiguration.Configuration);
                // Registers the Telerik Reporting Web API routes on the same HttpConfiguration.
                Telerik.Reporting.Services.WebApi.ReportsControllerConfiguration.RegisterRoutes(GlobalConfiguration.Configuration);

                SIGE.Business.Apps.App.IsPortal = true;
                // The back office's sign-in (SIGEPortal's /Apps/Account) writes the cookie read on /apps below.
                SIGE.Pages.FormsAuthenticationTicketFactory.CookieName = "AUTH" + SIGE.Business.Data.DOLicenca.SysIDSemEspacos();
                // The same CustomModelBinder is assigned again further down, so the later
                // assignment is the one in effect.
                ModelBinders.Binders.DefaultBinder = new CustomModelBinder();

                // the back office's pages it hosts (/Apps: the kiosk's) name the back office's bundles; the portal's own
                // bundles of the same names stay the portal's
                SIGEPortal.BundleConfigEscola.RegisterBundles(BundleTable.Bundles);
                BundleConfig.RegisterBundles(BundleTable.Bundles);
                // 29-07-2011: Caso surja algum erro no TryStart, está a ser tratado. Apenas loga o erro num ficheiro de log
                try
                {
                    // Only a ReflectionTypeLoadException is caught here, so start-up continues
                    // past it; any other exception reaches the outer catch and stops the remaining
                    // steps.
                    CompositeControllerFactory.Start();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    Log.Error("Application_Start", ex);
                }


                // retirar 'validacao por atributos' para nao duplicar mensagens de erro ao lado e por baixo dos controlos
                // é escusado remover se estivesse a ser usado o KendoValidacao (usando a diretiva 'kendo-validator')
                ModelValidatorProviders.Providers.Clear();


                #region "Less Compiler"

                /* Comente as linhas abaixo se quiser usar o LESS compilado pelo node.js 
                 * ATENÇÃO: se não fizer isso então o ficheiro 'sige.css' irá ficar com funcionamento incorreto e o layout ficará errado */

                //preload the default configuration - alows you to modify it if necessary
                dotless.Core.configuration.DotlessConfiguration config = dotless.Core.configuration.DotlessConfiguration.GetDefault();

                /* The UtilPlugins fix the dynamic variables bug in MONO. 
                 */
                config.Plugins.Add(new dotless.Core.Plugins.GenericPluginConfigurator<UtilPlugins>());

                #endregion


                // Removing all engines leaves Razor as the only view engine. Only the partial-view
                // locations are overridden, adding WidgetItemTemplates; full views use
                // RazorViewEngine's default locations.
                ViewEngines.Engines.Clear();

                ViewEngineCollection viewEngines = ViewEngines.Engines;
                RazorViewEngine rve = new RazorViewEngine();
                rve.PartialViewLocationFormats = new string[] {
                    "~/Views/{1}/{0}.cshtml",
                    "~/Views/Shared/{0}.cshtml",
                    "~/Views/Shared/WidgetItemTemplates/{0}.cshtml"
                };
                viewEngines.Add(rve);

                // Global MVC filters come from SIGEPortal's FilterConfig rather than being
                // declared here.
                SIGEPortal.FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);

                //turn off expect 100-continue
                ServicePointManager.Expect100Continue = false;

                // Clearing again and adding only the DataAnnotations provider leaves that single
                // provider as the final validator set. The adapters registered below apply to it.
                ModelValidatorProviders.Providers.Clear();
                ModelValidatorProviders.Providers.Add(new DataAnnotationsModelValidatorProvider());
                // The Web API JSON formatter also claims text/html, so content negotiation returns
                // JSON to clients such as browsers that accept text/html.
                System.Web.Http.GlobalConfiguration.Configuration.Formatters.JsonFormatter.SupportedMediaTypes.Add(new System.Net.Http.Headers.MediaTypeHeaderValue("text/html"));

                ModelBinders.Binders.DefaultBinder = new CustomModelBinder();

                // Business-layer extension properties for a type are looked up through
                // DOExtensionProperties.GetFromType.
                TableExtensionsProvider.TableExtensionsGetter = SIGE.Business.Data.DOExtensionProperties.GetFromType;

                // The custom attributes reuse MVC's built-in adapters, so they get the same
                // client-side rules as regular-expression and required attributes.
                System.Web.Mvc.DataAnnotationsModelValidatorProvider.RegisterAdapter(
                    typeof(QuabeLor.Pages.Validation.IPv4Attribute),
                    typeof(System.Web.Mvc.RegularExpressionAttributeAdapter)
                );

                System.Web.Mvc.DataAnnotationsModelValidatorProvider.RegisterAdapter(
                    typeof(QuabeLor.Pages.Validation.RequiredIfTrueAttribute),
                    typeof(System.Web.Mvc.RequiredAttributeAdapter)
                );

                System.Web.Mvc.DataAnnotationsModelValidatorProvider.RegisterAdapter(
                    typeof(QuabeLor.Pages.Validation.RequiredIfEqualAttribute),
                    typeof(System.Web.Mvc.RequiredAttributeAdapter)
                );
                // Both App.IsIIS and App.IsPortal are process-wide flags set once here at
                // start-up.
                SIGE.Business.Apps.App.IsIIS = true;

                QuabeLor.Core.CommonServices.InstanceReportDB = new SIGE.Business.ReportDB();

                #region Controller para actualização da ultima versão

                // The stored version is compared with the executing assembly's version on every
                // start. On a mismatch, the system is initialized or refreshed, the new version is
                // saved, and then the migrations run. Because the save happens before them, a
                // migration that throws is logged by the outer catch and is not retried on the
                // next start. Each migration acts only for one exact version string.
                string key = "VersaoSite";
                var version = DOConfigParam.GetStringValue(key, null, "");
                string versionNow = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                if (versionNow != version)
                {
                    InitSystemManager.InitSystemOrRefresh();
                    DOConfigParam.SaveParam(key, versionNow); //guarda versao atual
                                                              //execução dos métodos de migração aqui de acordo com a actualização
                    PostosUpdateParameterEntradaManual(versionNow);
                    MigrateNumerarioMacau(versionNow);
                    MigrateEncomendasSchedule(versionNow);
                    SIGE.Business.Logica.RGPD.RGPDHelper.TryMigrate();
                }

                #endregion


                #region Tls 1.1 e Tls 1.2

                try
                {
                    // Sets the protocols used for outgoing ServicePointManager connections; an
                    // exception here is discarded and the previous setting stays.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3
                                                                    | System.Net.SecurityProtocolType.Tls
                                                                    | System.Net.SecurityProtocolType.Tls11
                                                                    | System.Net.SecurityProtocolType.Tls12;
                }
                catch (Exception) { }

                #endregion


                #region Atualizar Stock com Lançamento Deferido

                // The timer is created once per application instance, and its handler restarts it
                // after every run.
                timerMinuto = new System.Timers.Timer();
                timerMinuto.Interval = 60000; // 60seg
                timerMinuto.Elapsed += TimerMinuto_Elapsed;
                timerMinuto.Start();

                #endregion
            }
            catch (Exception ex)
            {
                Log.ErrorException("Application_Start", ex);
            }
        }

        // A cada 1 minuto, atualiza stock de produtos com Lançamento Deferido
        private void TimerMinuto_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first prevents overlapping runs when an update takes longer than the
            // 60-second interval. The finally restarts the timer even when the update throws, so
            // the next run is about a minute after this one ends.
            timerMinuto.Stop();

            try
            {
                Log.Debug("AtualizarStockComLancamentoDeferido");
                SIGE.Business.Data.DOProduto.AtualizarStockComLancamentoDeferido();
            }
            finally
            {
                timerMinuto.Start();
            }
        }

        /// <summary>
        /// Removes duplicate DOEncomendaScheduleProduto rows, keeping for each (refProduto,
        /// refEncomendaSchedule) pair the row with the lowest ID. Example: IDs 5 and 9 share
        /// product 1 and schedule 2, so 5 is kept, the first escalao pointing at 9 is repointed to
        /// 5, and 9 is soft-deleted.
        /// </summary>
        protected void MigrateEncomendasSchedule(String versao)
        {
            if (versao != "3.6.1.468") return;

            // todos os registos válidos
            var result = SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DOEncomendaScheduleProduto>()
            .Columns("MIN(ID) AS ID", "refProduto", "refEncomendaSchedule")
            .GroupBy("refProduto", "refEncomendaSchedule")
            .ToList();

            // No rows at all means nothing to deduplicate; the second query would also have an
            // empty NotIn list.
            if (!result.Any()) return;

            // todos os servidos, com um id inexistente no result
            List<DOEncomendaScheduleProduto> listaDatesInvalidas = SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DOEncomendaScheduleProduto>()
                .NotIn("ID", result.Select(x => x.ID))
                .ToList();

            // Every row was already the minimum ID of its pair, so no duplicates exist.
            if (!listaDatesInvalidas.Any()) return;

            foreach (var dateInvalida in listaDatesInvalidas)
            {
                var escalaoDoDateInvalido = SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DOEncomendaScheduleEscalao>()
                    .Where("refEncomendaScheduleProduto = @id")
                    .Parameters(new { id = dateInvalida.ID })
                    .FirstOrDefault();

                // Only the first escalao found per duplicate is repointed, via FirstOrDefault; a
                // duplicate without one is skipped but still soft-deleted below.
                if (escalaoDoDateInvalido == null) continue;

                var validDate = result.FirstOrDefault(x => x.refProduto == dateInvalida.refProduto && x.refEncomendaSchedule == dateInvalida.refEncomendaSchedule);
                if (validDate == null) continue;

                escalaoDoDateInvalido.refEncomendaScheduleProduto = validDate.ID;
                SIGE.Business.Apps.App.DB2.Save(escalaoDoDateInvalido);
            }

            // All duplicates are soft-deleted, including those whose escalao was not repointed.
            SIGE.Business.Apps.App.DB2.SoftDeleteRange(listaDatesInvalidas);
        }


        /// <summary>
        /// Runs only for one version string and only when DOLicenca.GetRegiao() is MacauEChina. In
        /// order, it adds one note, soft-deletes coins valued under 0.10 and notes valued 200, and
        /// turns every record valued 5 or 10 into a coin. The 10-valued note is added only after
        /// that loop, so the retyping does not touch it.
        /// </summary>
        protected void MigrateNumerarioMacau(String versao)
        {
            int CINQUENTA_CENTIMOS = 1000; //Nota
            int DEZ = 10; //Nota

            //Apenas se aplica na versão 3.6.1.458
            if (versao != "3.6.1.458") return;

            //Apenas se aplica para Macau
            if (DOLicenca.GetRegiao() != SIGE.Business.Enums.RegiaoEnum.MacauEChina)
                return;

            // 0.10 já não são andamento e 200 pataca já não são vigentes
            SIGE.Business.Apps.App.DB2.Save(new DONumerario() { Valor = CINQUENTA_CENTIMOS.ToString(), ValorNumerico = CINQUENTA_CENTIMOS, Tipo = QuabeLor.Core.Enums.NumerarioTipos.Nota, FechoCaixaNumerarioTipo = SIGE.Business.Enums.FechoCaixaNumerarioTipos.Credito });

            // The soft-delete runs before the full reload below, so the loop does not retype
            // records just soft-deleted.
            var listaComErro = SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DONumerario>()
                .Where("(ValorNumerico < 0.10 AND Tipo = @tipoMoeda) OR (ValorNumerico = 200 AND Tipo = @tipoNota)")
                .Parameters(new { tipoMoeda = QuabeLor.Core.Enums.NumerarioTipos.Moeda, tipoNota = QuabeLor.Core.Enums.NumerarioTipos.Nota })
                .ToList();

            //Faz delete lógico dos registos
            SIGE.Business.Apps.App.DB2.SoftDeleteRange(listaComErro);

            List<DONumerario> listaNumerarios = SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DONumerario>().ToList();

            foreach (var numerario in listaNumerarios)
            {
                // A null ValorNumerico becomes 0 through GetValueOrDefault and is never retyped.
                if (new decimal[] { 5, 10 }.Contains(numerario.ValorNumerico.GetValueOrDefault()))
                {
                    numerario.Tipo = QuabeLor.Core.Enums.NumerarioTipos.Moeda;
                    SIGE.Business.Apps.App.DB2.Save(numerario);
                }
            }

            //Nota 10 Patacas
            SIGE.Business.Apps.App.DB2.Save(new DONumerario() { Valor = DEZ.ToString(), ValorNumerico = DEZ, Tipo = QuabeLor.Core.Enums.NumerarioTipos.Nota, FechoCaixaNumerarioTipo = SIGE.Business.Enums.FechoCaixaNumerarioTipos.Credito });
        }

        protected void PostosUpdateParameterEntradaManual(String versao)
        {
            // The licence check runs before the version check, so both must pass for any DOPosto
            // to change.
            if (!DOLicenca.IsValnotra())
                return;

            if (versao != "3.6.1.269") return;

            // Each DOPosto returned by GetByAplicacao(4) gets its own QuiosqueEntradaManual
            // parameter set to "True", keyed by the posto's ID.
            List<DOPosto> lista = DOPosto.GetByAplicacao(4).ToList();
            foreach (DOPosto posto in lista)
            {
                string key = "QuiosqueEntradaManual";
                DOConfigParam.SaveParam(key, "True", posto.ID);
            }
        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {
            // The DB context is disposed at the end of every request, so nothing may use it after
            // EndRequest.
            if (App.SessionProvider != null)
            {
                App.SessionProvider.DisposeDBContext();
            }

            var httpContext = new System.Web.HttpContextWrapper(Context);

            // AJAX callers would otherwise silently follow a 302 and receive a login page as HTML.
            // Example: a redirect to /Account/Login?ReturnUrl=… lowercases to /account/login… and
            // becomes 401 with an empty body. Any other redirect of an AJAX request becomes 500.
            if (FormsAuthentication.IsEnabled && httpContext.Response.StatusCode == 302
                && httpContext.Request.IsAjaxRequest())
            {
                if (httpContext.Response.RedirectLocation.ToLower().StartsWith("/account/login"))
                {
                    httpContext.Response.Clear();
                    httpContext.Response.StatusCode = 401; //Not Authorized
                }
                else
                {
                    httpContext.Response.Clear();
                    httpContext.Response.StatusCode = 500; //Internal error
                }


            }
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            // Cookies under the plain AUTH and forms-authentication names are removed from the
            // request collection. Only the names suffixed with SysIDSemEspacos below are ever
            // read.
            System.Web.HttpCookie authCookie = Request.Cookies["AUTH"];

            if (authCookie != null)
                Request.Cookies.Remove("AUTH");

            authCookie = Request.Cookies[FormsAuthentication.FormsCookieName];
            if (authCookie != null)
                Request.Cookies.Remove(FormsAuthentication.FormsCookieName);

            System.Web.HttpCookie uiCookie = null;
            SIGE.Business.Apps.SigeWebIdentity ouLogin = null;
            SIGE.Business.Apps.SigeWebPrincipal cptUtilizador = null;


            // Paths are built from the application root, and the "//" replace handles an
            // application at the site root. Example: ApplicationPath "/" gives "//apps", which
            // becomes "/apps"; "/portal" gives "/portal/apps".
            string pathApps = Request.ApplicationPath.ToLower() + "/apps";
            string pathMagic = Request.ApplicationPath.ToLower() + "/magic";
            string pathApi = Request.ApplicationPath.ToLower() + "/api";
            string pathViewer = Request.ApplicationPath.ToLower() + "/reportviewer";

            pathApps = pathApps.Replace("//", "/");
            pathMagic = pathMagic.Replace("//", "/");
            pathApi = pathApi.Replace("//", "/");
            pathViewer = pathViewer.Replace("//", "/");

            string pathCurrentRequest = Request.RawUrl.ToLower();
            // Requests under /magic and /api return here without any principal being set by this
            // handler.
            if (pathCurrentRequest.StartsWith(pathMagic) || pathCurrentRequest.StartsWith(pathApi))
                return;

            if (pathCurrentRequest.StartsWith(pathApps) || pathCurrentRequest.StartsWith(pathViewer))
            {
                // Example: a bare "/apps" or "/apps/" is redirected to /apps/account/login, while
                // /apps/home/index is excluded. Response.Redirect(string) ends the response, so no
                // further code runs for that request.
                if ((pathCurrentRequest.EndsWith(pathApps) || pathCurrentRequest.EndsWith(pathApps + "/") || pathCurrentRequest.EndsWith("apps/home/index")) && !pathCurrentRequest.StartsWith(pathApps + "/home/index"))
                    // Apenas se vier de um endereço incompleto piorar-lhe o trajeto para evitar ciclo
                    // Se tudo tenha acontecido bem, será tratado d'avante
                    Response.Redirect(pathApps + "/account/login");

                // The same AUTH-plus-SysIDSemEspacos name that Application_Start assigned to
                // FormsAuthenticationTicketFactory.CookieName.
                uiCookie = Request.Cookies["AUTH" + SIGE.Business.Data.DOLicenca.SysIDSemEspacos()];
                if (uiCookie != null)
                {
                    System.Web.Security.FormsAuthenticationTicket authTicket = SIGE.Pages.FormsAuthenticationTicketFactory.Create(uiCookie.Value);

                    //2011 10 06//faltava a serialização para o ficheiro de preferências
                    System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // An OAuth ticket returns without setting a principal, leaving no
                    // SigeWebPrincipal for this request.
                    if (authTicket.UserData == "OAuth") return;

                    QuabeLor.Core.Models.UserInfo siteUserInfo = serializer.Deserialize<QuabeLor.Core.Models.UserInfo>(authTicket.UserData);

                    ouLogin = new SIGE.Business.Apps.SigeWebIdentity(authTicket.Name, siteUserInfo);
                    cptUtilizador = new SIGE.Business.Apps.SigeWebPrincipal(ouLogin);
                    // The principal goes on both the HttpContext and the thread, so code using
                    // either Thread.CurrentPrincipal or User sees the same SigeWebPrincipal.
                    System.Web.HttpContext.Current.User = cptUtilizador;
                    System.Threading.Thread.CurrentPrincipal = cptUtilizador;

                    System.Threading.Thread.CurrentPrincipal = System.Web.HttpContext.Current.User;

                    if (System.Web.HttpContext.Current.Request.Cookies["hostname"] != null)
                    {
                        siteUserInfo.HostName = System.Web.HttpContext.Current.Request.Cookies["hostname"].Value;
                    }

                    // Data filters use the operator's id, or 0 when OperadorId is null.
                    SIGE.Business.Apps.App.DB2.SetDataFilters(ouLogin.UserInfo.OperadorId.GetValueOrDefault());


                    return;
                }
            }
            else
            {

                //Aqui tudo o que é diferente do backoffice

                try
                {
                    // Outside /apps and /reportviewer, the standard encrypted forms ticket is read
                    // under the forms cookie name suffixed with SysIDSemEspacos.
                    uiCookie = Request.Cookies[FormsAuthentication.FormsCookieName + SIGE.Business.Data.DOLicenca.SysIDSemEspacos()];

                    if (uiCookie != null)
                    {
                        Log.Debug("Cookie casa");

                        FormsAuthenticationTicket authTicket = FormsAuthentication.Decrypt(uiCookie.Value);
                        // An unreadable or expired ticket drops the cookie from the request
                        // collection and returns without a principal.
                        if (authTicket == null || authTicket.Expired)
                        {
                            Request.Cookies.Remove(FormsAuthentication.FormsCookieName + SIGE.Business.Data.DOLicenca.SysIDSemEspacos());
                            return;
                        }

                        //2011 10 06//faltava a serialização para o ficheiro de preferências
                        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        if (authTicket.UserData == "OAuth")//não implementei nada do Portal quando autenticado pelo OAuth. acredito que é Shibboleth
                        {
                            Log.Debug("authTicket.UserData OAuth");
                            return;
                        }

                        // UserData here deserializes to PortalUserInfo, and the same object is
                        // also given to the session provider.
                        var siteUserInfo = serializer.Deserialize<SIGE.Business.Logica.Autenticacao.PortalUserInfo>(authTicket.UserData);

                        ouLogin = new SIGE.Business.Apps.SigeWebIdentity("", siteUserInfo);
                        cptUtilizador = new SIGE.Business.Apps.SigeWebPrincipal(ouLogin);

                        System.Web.HttpContext.Current.User = cptUtilizador;
                        System.Threading.Thread.CurrentPrincipal = cptUtilizador;
                        SIGE.Business.Apps.App.SessionProvider.SetUser(siteUserInfo);

                        Log.Debug("Application_AuthenticateRequest->App.Operador:" + (SIGE.Business.Apps.App.Operador == null).ToString());


                        return;
                    }
                }
                catch (Exception ex)
                {
                    // After a logged exception, control falls through to the anonymous principal
                    // below.
                    Log.Error(ex);
                }
            }

            // Reached when no matching cookie exists in either branch, or after an exception in
            // the portal branch. The request gets a SigeWebPrincipal whose identity has null
            // UserInfo.
            ouLogin = new SIGE.Business.Apps.SigeWebIdentity("", null);
            cptUtilizador = new SIGE.Business.Apps.SigeWebPrincipal(ouLogin);
            System.Web.HttpContext.Current.User = cptUtilizador;
            System.Threading.Thread.CurrentPrincipal = cptUtilizador;

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Session and user-dependent culture are handled only when the current handler uses
        /// session state. Otherwise, the culture comes from the configured Language setting. The
        /// outer catch discards any exception, leaving whatever culture was already set.
        /// </summary>
        protected void Application_AcquireRequestState(Object sender, EventArgs e)
        {
            try
            {
                #region idioma
                SIGECultureInfo cultureInfo = null;

                if (this.Context.Handler is IRequiresSessionState
                    || this.Context.Handler is IReadOnlySessionState)
                {
                    if (System.Web.HttpContext.Current.User is SIGE.Business.Apps.SigeWebPrincipal
                        && (System.Web.HttpContext.Current.User as SIGE.Business.Apps.SigeWebPrincipal).Identity is SIGE.Business.Apps.SigeWebIdentity)
                    {
                        QuabeLor.Core.Models.UserInfo user = ((System.Web.HttpContext.Current.User as SIGE.Business.Apps.SigeWebPrincipal).Identity as SIGE.Business.Apps.SigeWebIdentity).UserInfo;
                        if (user != null)
                        {
                            string pathApps = Request.ApplicationPath.ToLower() + "/apps";
                            string pathViewer = Request.ApplicationPath.ToLower() + "/reportviewer";
                            pathApps = pathApps.Replace("//", "/");
                            pathViewer = pathViewer.Replace("//", "/");

                            string pathCurrentRequest = Request.RawUrl.ToLower();

                            // The same /apps and /reportviewer split as in AuthenticateRequest
                            // decides whether the user is set as the back-office operator or as
                            // the portal user.
                            if (pathCurrentRequest.StartsWith(pathApps) || pathCurrentRequest.StartsWith(pathViewer))
                            {
                                App.SessionProvider.SetOperador(user);
                            }
                            else
                            {
                                App.SessionProvider.SetUser(user);
                            }

                        }

                        // Idioma is set once per session: "pt-PT" when there is no operator,
                        // otherwise the user's language sigla, and the configured Language
                        // (default "pt-PT") when that lookup yields null.
                        if (Session["Idioma"] == null)
                        {
                            if (App.Operador == null)
                                Session["Idioma"] = "pt-PT";
                            else
                                //Alterado para não usas o OperadorId
                                Session["Idioma"] = DOLanguage.GetSiglaByUtilizador(App.Operador.UserId);

                            if (Session["Idioma"] == null)
                                Session["Idioma"] = ConfigUtils.GetValue<string>("Language", "pt-PT");


                        }

                        string idioma = Session["Idioma"].ToString();

                        // The SIGECultureInfo cached in session is built from the configured
                        // Language, not from Idioma, and is reused on later requests of the same
                        // session.
                        if (Session["SIGECultureInfo"] != null)
                        {
                            cultureInfo = (SIGECultureInfo)Session["SIGECultureInfo"];
                            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
                        }
                        else
                        {
                            Session["SIGECultureInfo"] = new SIGECultureInfo(ConfigUtils.GetValue<string>("Language"));
                            cultureInfo = (SIGECultureInfo)Session["SIGECultureInfo"];
                            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
                        }

                        // A short "pt" or "PT" is normalized after the culture is applied, so it
                        // affects only later readers of Idioma.
                        if ((string)Session["Idioma"] == "pt" || (string)Session["Idioma"] == "PT")
                        {
                            Session["Idioma"] = "pt-PT";
                        }


                    }
                    else
                    {
                        cultureInfo = new SIGECultureInfo(ConfigUtils.GetValue<string>("Language"));
                        System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                        System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    }


                }
                else
                {
                    cultureInfo = new SIGECultureInfo(ConfigUtils.GetValue<string>("Language"));
                    System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
                }
                #endregion


                #region Muda Cultura do Portal a partir do LoginController

                // por causa dos fundos
                string portalCulture = HttpContext.Current.Request.Cookies["portal-culture"]?.Value;
                // The portal-culture cookie overrides both the session language and the thread
                // culture on every request. A non-numeric value, or a number not defined in
                // PortalCultures, is ignored.
                if (!string.IsNullOrWhiteSpace(portalCulture))
                {
                    if (int.TryParse(portalCulture, out var i)
                        && Enum.IsDefined(typeof(SIGE.Business.Enums.PortalCultures), i))
                    {
                        switch ((SIGE.Business.Enums.PortalCultures)i)
                        {
                            case SIGE.Business.Enums.PortalCultures.PT:
                                this.Session["Idioma"] = "pt-PT";
                                System.Threading.Thread.CurrentThread.CurrentCulture = new SIGE.Business.Apps.SIGECultureInfo("pt-PT");
                                System.Threading.Thread.CurrentThread.CurrentUICulture = new SIGE.Business.Apps.SIGECultureInfo("pt-PT");
                                break;
                            case SIGE.Business.Enums.PortalCultures.EN:
                                this.Session["Idioma"] = "en-US";
                                System.Threading.Thread.CurrentThread.CurrentCulture = new SIGE.Business.Apps.SIGECultureInfo("en-US");
                                System.Threading.Thread.CurrentThread.CurrentUICulture = new SIGE.Business.Apps.SIGECultureInfo("en-US");
                                break;
                            default: break;
                        }

                    }
                }

                #endregion
            }
            catch (Exception) { }
        }
    }
}
