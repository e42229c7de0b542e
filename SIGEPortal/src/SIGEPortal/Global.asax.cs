/*
 * Boots the ASP.NET application and hooks the per-session and per-request pipeline events.
 * Application_Start gives PluginEngine the plugin assembly paths, wires up MVC, Web API, routes,
 * bundles, validators and the model binder, then starts the composite controller factory; any
 * failure is logged rather than passed to the host. On each request, BeginRequest sets the
 * response charset and, for anonymous users, a default culture. AuthenticateRequest rebuilds the
 * principal from the AUTH cookie, AcquireRequestState applies the session's culture and operator,
 * and EndRequest releases the database context and turns AJAX sign-in redirects into 401 answers.
 * Session_Start and Session_End seed per-session data and clear cached scopes, and the file also
 * holds the error filter that raises a health-monitoring event and a SignalR assembly locator.
 */
using QuabeLor.Core;
using QuabeLor.Core.Models;
using QuabeLor.Core.Plugins;
using QuabeLor.Core.Plugins.MVC;
using QuabeLor.Pages.Validation;
using QuabeLor.Pages.MVC;
using SIGE.Business.Apps;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.SessionState;
using CalleNor;
using QuabeLor.Core.Utils;
using SIGE.Business.Data;
using QuabeLor.Pages;
using System.Web.Management;
using NLog;
using SIGE.Pages;
using System.Net.Http.Formatting;
using QuabeLor.Core.Types;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR;
using ExceptionContext = System.Web.Mvc.ExceptionContext;

namespace SIGEPortal
{
    // NOTE: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394802
    public class MvcApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Instance field: ASP.NET creates several HttpApplication objects, and each one fetches
        /// its own NLog logger named after this class.
        /// </summary>
        private NLog.Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Built on the first anonymous request this instance serves, from the Language setting,
        /// and reused for its later anonymous requests.
        /// </summary>
        private SIGECultureInfo DefaultCulture;
        /* Multi-Estabelecimento */
        private bool? MultiEstablecimento;
        /// <summary>
        /// Read together with MultiEstablecimento on the first Session_Start of this instance; it
        /// stays 0 when DOEstablecimento.GetAtual returns null.
        /// </summary>
        private long EstablecimentoID;

        /// <summary>
        /// Init runs once for every HttpApplication instance, so Application_EndRequest is
        /// subscribed on each instance after the base initialisation.
        /// </summary>
        public override void Init()
        {
            base.Init();
            this.EndRequest += Application_EndRequest;
        }

        public static string AppName
        {
            get
            {
                return "Gestor";
            }
        }

        /// <summary>
        /// Set by the first session-aware request, once DOTipoDocumento.InitTiposDeDocumento has
        /// run; being static, it is shared by every application instance in the process.
        /// </summary>
        public static bool AlreadyRunInitTipoDocumento { get; set; }

        private Timer syncDashBoardTimer = null;

        /// <summary>
        /// Adds the filter that keeps HandleErrorAttribute's error view and also raises a
        /// health-monitoring event for each unhandled controller exception.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttributeWithHealthMonitoring());
        }

        /// <summary>
        /// Runs once per application domain. All steps sit in one try, so a failure is only logged
        /// and every step after it is skipped.
        /// </summary>
        protected void Application_Start()
        {
            try
            {
                // Assigned first because the later request handlers, EndRequest and
                // AcquireRequestState, go through App.SessionProvider.
                App.SessionProvider = new HttpSessionProvider();
                // Mono reads the forms settings only when forms authentication is first used; until then IsEnabled is false
                // and Application_EndRequest would let an AJAX redirect to the sign-in page through
                FormsAuthentication.Initialize();

                // Full disk paths under ~/bin of the assemblies appended to PluginEngine; all of
                // them are added before CompositeControllerFactory.Start runs further down.
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/QuabeLor.Pages.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGE.Pages.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEPortal.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEGestor.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEPorteiro.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEQuiosque.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGEPos.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGERefeitorio.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGE.Business.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/IntegracoesDeDados.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/ChamadaAcompanhada.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/QuabeLor.Reports.dll"));
                PluginEngine.AppendedDlls.Add(Server.MapPath("~/bin/SIGE.TaskScheduler.exe"));

                // Replaces MVC's metadata provider with a conventional provider parameterised by
                // the CalleNor.Strings type.
                ModelMetadataProviders.Current = new ConventionalModelMetadataProvider<CalleNor.Strings>();
                Log.Debug("Application Started");
                AreaRegistration.RegisterAllAreas();
                WebApiConfig.Register(GlobalConfiguration.Configuration);
                FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
                RouteConfig.RegisterRoutes(RouteTable.Routes);
                BundleConfig.RegisterBundles(BundleTable.Bundles);
                AuthConfig.RegisterAuth();

                #region MVC Controllers Plugins
                // A type-load failure is reduced to its first loader exception, which is logged
                // and rethrown; the outer catch logs it again, so the remaining setup is skipped
                // without the host crashing.
                try
                {
                    CompositeControllerFactory.Start();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    Log.ErrorException(" CompositeControllerFactory.Start()", ex.LoaderExceptions[0]);
                    throw ex.LoaderExceptions[0];
                }
                #endregion

                // Leaves only the data-annotations provider and drops MVC's other default
                // validator providers.
                ModelValidatorProviders.Providers.Clear();
                ModelValidatorProviders.Providers.Add(new DataAnnotationsModelValidatorProvider());

                // Lets Web API's JSON formatter answer requests whose Accept header asks for
                // text/html, as a browser's does, so they get JSON rather than XML.
                GlobalConfiguration.Configuration.Formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/html"));
                ModelBinders.Binders.DefaultBinder = new CustomModelBinder();

                // Plugs DOExtensionProperties.GetFromType in as the function
                // TableExtensionsProvider calls to get a type's list of TableExtensions.
                TableExtensionsProvider.TableExtensionsGetter = new Func<Type, List<TableExtensions>>(DOExtensionProperties.GetFromType);

                // Maps the custom attributes to built-in adapters so they produce client-side
                // rules: IPv4Attribute is handled as a regular expression, and
                // RequiredIfTrueAttribute and RequiredIfEqualAttribute as RequiredAttribute.
                DataAnnotationsModelValidatorProvider.RegisterAdapter(
                    typeof(IPv4Attribute),
                    typeof(RegularExpressionAttributeAdapter)
                  );

                DataAnnotationsModelValidatorProvider.RegisterAdapter(
                    typeof(RequiredIfTrueAttribute),
                    typeof(RequiredAttributeAdapter)
                  );

                DataAnnotationsModelValidatorProvider.RegisterAdapter(
                    typeof(RequiredIfEqualAttribute),
                    typeof(RequiredAttributeAdapter)
                  );
                App.IsIIS = true;

                QuabeLor.Core.CommonServices.InstanceReportDB = new SIGE.Business.ReportDB();

                StartDashBoardSync();
            }
            catch (Exception ex)
            {
                // Only logs the exception, so the application still serves requests even when part
                // of the setup above was skipped.
                Log.ErrorException("Application_Start", ex);
            }
        }

        private void StartDashBoardSync()
        {
        }

        /// <summary>
        /// On the first new session in this instance, counts the establishments once and keeps the
        /// current one's ID; the count is not read again for later sessions on the same instance.
        /// In multi-establishment installs, each new session then gets Session["estabelecimento"]
        /// set to that ID unless it is already set.
        /// </summary>
        private void Session_Start(Object sender, EventArgs e)
        {
            if (!this.MultiEstablecimento.HasValue)
            {
                this.MultiEstablecimento = (DOEstablecimento.Count() > 1);
                if (DOEstablecimento.GetAtual() != null) { this.EstablecimentoID = DOEstablecimento.GetAtual().ID; }
            }

            // Storing any value keeps the session; ASP.NET otherwise hands out a new session ID on
            // every request while the session stays empty.
            HttpContext.Current.Session.Add("__MyAppSession", String.Empty);
            if (this.MultiEstablecimento.HasValue && this.MultiEstablecimento.Value && this.Session["estabelecimento"] == null)
                this.Session["estabelecimento"] = this.EstablecimentoID;
        }

        /// <summary>
        /// Rebuilds the user from the AUTH cookie on every request: the ticket's UserData holds
        /// UserInfo as JSON, which is wrapped in a SigeWebIdentity and a SigeWebPrincipal and set
        /// on both the HTTP context and the thread. Without the cookie, or when UserData is exactly
        /// "OAuth", no principal is set here.
        /// </summary>
        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
            HttpCookie authCookie = Request.Cookies["AUTH"];
            if (authCookie != null)
            {
                FormsAuthenticationTicket authTicket = FormsAuthenticationTicketFactory.Create(authCookie.Value); /* Instancia Object ou Linear */
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                if (authTicket.UserData == "OAuth") { return; } // returning prevent OAuth to be executed
                UserInfo userInfo = serializer.Deserialize<UserInfo>(authTicket.UserData);

                SigeWebIdentity userIdentity = new SigeWebIdentity(authTicket.Name, userInfo);
                SigeWebPrincipal websitePrincipal = new SigeWebPrincipal(userIdentity);

                HttpContext.Current.User = websitePrincipal;
                Thread.CurrentPrincipal = websitePrincipal;
                Thread.CurrentPrincipal = HttpContext.Current.User;

                // Copies the hostname cookie into UserInfo.HostName after the principal has been
                // set.
                if (HttpContext.Current.Request.Cookies["hostname"] != null)
                    userInfo.HostName = HttpContext.Current.Request.Cookies["hostname"].Value;
                /* Loading DataFilters */
                 App.DB2.SetDataFilters(userIdentity.UserInfo.OperadorId.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Clears cached scopes by prefix. For operator 42 it removes every scope starting with
        /// "DataFilter42" or "Security42", then the parameter scopes of the current PostoID.
        /// Session_End fires only with in-process session state, outside any request.
        /// </summary>
        protected void Session_End(object sender, EventArgs e)
        {
            
            if (App.Operador != null) {
                CacheLogic.Cache.DeleteScopeStartWith("DataFilter" + App.Operador.OperadorId.GetValueOrDefault().ToString());
                CacheLogic.Cache.DeleteScopeStartWith("Security" + App.Operador.OperadorId.ToString());
            }
            CacheLogic.Cache.DeleteScopeStartWith("Parameters" + App.PostoID.ToString());
        }

        /// <summary>
        /// Runs after Application_AuthenticateRequest, so the principal it reads is the one built
        /// from the AUTH cookie. It acts only for handlers that use session state: the session's
        /// culture replaces the default set in BeginRequest, the UserInfo becomes the session
        /// provider's operator, and document types are set up once per process.
        /// </summary>
        protected void Application_AcquireRequestState(object sender, EventArgs e)
        {
            if (Context.Handler is IRequiresSessionState || Context.Handler is IReadOnlySessionState)
            {
                if (Session == null)
                    return;
                if (Session["SIGECultureInfo"] != null)
                {
                    SIGECultureInfo sigeCultureInfo = (SIGECultureInfo)Session["SIGECultureInfo"];
                    Thread.CurrentThread.CurrentCulture = sigeCultureInfo;
                    Thread.CurrentThread.CurrentUICulture = sigeCultureInfo;
                }

                if (HttpContext.Current.User is SigeWebPrincipal && (HttpContext.Current.User as SigeWebPrincipal).Identity is SigeWebIdentity)
                    App.SessionProvider.SetOperador(((HttpContext.Current.User as SigeWebPrincipal).Identity as SigeWebIdentity).UserInfo);

                if (!AlreadyRunInitTipoDocumento)
                {
                    DOTipoDocumento.InitTiposDeDocumento();
                    AlreadyRunInitTipoDocumento = true;
                }
            }
        }

        /// <summary>
        /// Runs after the handler has written its output, so the DB context held by the session
        /// provider is released once per request.
        /// </summary>
        protected void Application_EndRequest(object sender, EventArgs e)
        {
            try
            {
                if (App.SessionProvider != null)
                {
                    App.SessionProvider.DisposeDBContext();
                }

                // The wrapper supplies the MVC IsAjaxRequest extension. Example: an AJAX call to a
                // protected action gets a 302 to /Account/Login?ReturnUrl=...; the lower-cased
                // location matches, so the body is cleared and the client receives 401 instead of
                // following the redirect.
                HttpContextWrapper wrapper = new HttpContextWrapper(Context);
                // The ASNETMVC.FormsAuthentication module send redirects with a 302 status and we need the Client (browser) to receive a 401 
                if (FormsAuthentication.IsEnabled && wrapper.Response.StatusCode == 302 && wrapper.Request.IsAjaxRequest() && wrapper.Response.RedirectLocation.ToLower().StartsWith("/account/login"))
                {
                    wrapper.Response.Clear();
                    wrapper.Response.StatusCode = (int)System.Net.HttpStatusCode.Unauthorized;
                }
            }
            catch (Exception) { } // we dont want to see errors caused before the view is rendered and the user takes the initial action
        }

        /// <summary>
        /// Anonymous requests get the culture named by the Language setting, or pt-PT when it is
        /// absent; authenticated requests keep theirs here and get the session's culture later in
        /// AcquireRequestState.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // Mono names the answer's charset (Web.config's responseEncoding) only when it is set
            Response.Charset = Response.ContentEncoding.WebName;
            #region Default Language
            if (!Request.IsAuthenticated)
            {
                if (this.DefaultCulture == null)
                    this.DefaultCulture = new SIGECultureInfo(ConfigUtils.GetValue<string>("Language", "pt-PT"));
                Thread.CurrentThread.CurrentCulture = this.DefaultCulture;
                Thread.CurrentThread.CurrentUICulture = this.DefaultCulture;
            }
            #endregion
        }
    }

    // In web.config: 
    // <healthMonitoring> 
    //  <rules> 
    //    <add name="myWebRequestErrors" 
    //       eventName="MyWebRequestError" 
    //       provider="EventLogProvider" 
    //       profile="Default" />
    //  </rules>
    // </healthMonitoring> 
    public class HandleErrorAttributeWithHealthMonitoring : HandleErrorAttribute
    {
        /// <summary>
        /// Runs the base handling first, which may choose the error view and mark the exception
        /// handled, then raises the health-monitoring event even when the base filter leaves the
        /// exception unhandled.
        /// </summary>
        public override void OnException(ExceptionContext context)
        {
            base.OnException(context);
            new MyRequestErrorWebEvent(
                "An unhandled request exception has occurred",
                context.Exception).Raise();
        }
    }

    public class MyRequestErrorWebEvent : WebRequestErrorEvent
    {
        public const int CustomEventCode = 100801;

        /// <summary>
        /// The event has no source object (null) and always carries CustomEventCode, so
        /// health-monitoring rules can match it by that code or by its type.
        /// </summary>
        public MyRequestErrorWebEvent(string msg, Exception e)
          : base(msg, null, CustomEventCode, e)
        { }
    }

    /// <summary>
    /// Gives SignalR a fixed list of assemblies to search for hubs. Callers add each assembly by
    /// naming a type inside it, and GetAssemblies returns the same list instance; two types from
    /// one assembly list that assembly twice.
    /// </summary>
    public class SignalRAssemblyLocator : IAssemblyLocator
    {
        List<Assembly> assemblys = new List<Assembly>();

        public IList<Assembly> GetAssemblies()
        {
            return assemblys;
        }

        public void AddAssemblyFromType<T>()
        {
            assemblys.Add(typeof(T).Assembly);
        }
    }
}
