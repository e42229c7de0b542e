/*
 * Selects Web API controllers by area as well as by name, so controllers with the same class name
 * in different assemblies can coexist. Routes registered through the AreaRegistrationContext
 * extensions below carry an "area" data token. At request time the selector reads that token and
 * the controller route value, then filters a list of (area, class name, type) entries gathered
 * from a fixed set of assemblies. The list is built on the first selection and reused by every
 * later request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Web.Http.Routing;

namespace JalroDex
{
    public class AreaHttpControllerSelector : DefaultHttpControllerSelector
    {
        private const string AreaRouteVariableName = "area";
        private readonly HttpConfiguration _configuration;
        /// <summary>
        /// Entries are (area key, controller class name, type); GetControllerTypes fills the list
        /// once, on the first access to Value.
        /// </summary>
        private readonly Lazy<List<Tuple<string, string, Type>>> _apiControllerTypes;

        public AreaHttpControllerSelector(HttpConfiguration configuration)
            : base(configuration)
        {
            _configuration = configuration;
            _apiControllerTypes = new Lazy<List<Tuple<string, string, Type>>>(GetControllerTypes);
        }

        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
        {
            return GetApiController(request);
        }

        private static string GetAreaName(HttpRequestMessage request)
        {
            var routeData = request.GetRouteData();
            if (routeData.Route.DataTokens == null) return null;
            object areaName;
            // The token's value is turned into a string such as "Magic"; a route without the token
            // yields null.
            return routeData.Route.DataTokens.TryGetValue(AreaRouteVariableName, out areaName) ? areaName.ToString() : null;
        }

        private static List<Tuple<string, string, Type>> GetControllerTypes()
        {
            var areaAssemblies = new Dictionary<string, Assembly>();

            // Each area key is paired with the assembly holding one known controller type, and
            // every qualifying controller in that assembly is attributed to that key.
            areaAssemblies.Add("Api", typeof(API.Controllers.AcessosController).Assembly);
            areaAssemblies.Add("Magic", typeof(MagicAPI.Controllers.AcessosController).Assembly);
            areaAssemblies.Add("Vending", typeof(Vending.Controllers.AutenticacaoController).Assembly);
            areaAssemblies.Add("ElteTec", typeof(ElteTec.Controllers.UtilizadoresController).Assembly);
            areaAssemblies.Add("FaturacaoAPI", typeof(FaturacaoAPI.Controllers.DocumentosController).Assembly);

            // Keeps concrete types whose name ends with "Controller" in any case and that
            // implement IHttpController, then flattens them into one entry per type.
            var types = areaAssemblies.Select(a => new { area = a.Key, types = a.Value.GetTypes().Where(t => !t.IsAbstract && t.Name.EndsWith(ControllerSuffix, StringComparison.OrdinalIgnoreCase) && typeof(IHttpController).IsAssignableFrom(t)).ToList() })
                                      .SelectMany(t => t.types.Select(v => new Tuple<string, string, Type>(t.area, v.Name, v))).ToList();

            return types;
        }

        private HttpControllerDescriptor GetApiController(HttpRequestMessage request)
        {
            // Get Areas Base routes
            var areaName = GetAreaName(request);

            // Get Controller basename
            var controllerName = GetControllerName(request);

            // Resolve controller type
            var controllerType = GetControllerType(areaName, controllerName);

            // Return descriptor
            return new HttpControllerDescriptor(_configuration, controllerName, controllerType);
        }

        /// <summary>
        /// Example: area token "Magic" and controller value "Acessos" keep only entries whose
        /// upper-cased area is MAGIC and class name is ACESSOSCONTROLLER, so the Magic assembly's
        /// AcessosController is chosen over the Api one.
        /// </summary>
        private Type GetControllerType(string areaName, string controllerName)
        {
            var query = _apiControllerTypes.Value.AsEnumerable();

            query = query.ByAreaName(areaName);

            var controllerTypes = query.ToList();

            var types = controllerTypes.ByControllerName(controllerName).Select(x => x.Item3).ToList();

            // Single throws InvalidOperationException unless exactly one type matches, so an
            // unknown name, or the same class name twice within one area, fails the request.
            var selectedType = types.Single();
            return selectedType;
        }
    }

    public static class ControllerTypeSpecifications
    {
        public static IEnumerable<Tuple<string, string, Type>> ByAreaName(this IEnumerable<Tuple<string, string, Type>> query, string areaName)
        {
            // Compares case-insensitively by upper-casing both sides; areaName must be non-null
            // because ToUpper is called on it.
            return query.Where(x => x.Item1.ToUpper() == areaName.ToUpper());
        }

        public static IEnumerable<Tuple<string, string, Type>> ByControllerName(this IEnumerable<Tuple<string, string, Type>> query, string controllerName)
        {
            // The suffix is appended before comparing, so the route value is the class name
            // without "Controller".
            return query.Where(x => x.Item2.ToUpper() == (controllerName + "controller").ToUpper());
        }
    }

    public static class AreaRegistrationContextExtensions
    {
        public static System.Web.Routing.Route MapHttpRoute(this System.Web.Mvc.AreaRegistrationContext context, string name, string routeTemplate)
        {
            return MapHttpRoute(context, name, routeTemplate, null, null);
        }

        public static System.Web.Routing.Route MapHttpRoute(this System.Web.Mvc.AreaRegistrationContext context, string name, string routeTemplate, object defaults)
        {
            return MapHttpRoute(context, name, routeTemplate, defaults, null);
        }

        /// <summary>
        /// Registers the route on the area context's route table and tags it with the area name
        /// that GetAreaName reads back; Add throws if an "area" token is already present.
        /// </summary>
        public static System.Web.Routing.Route MapHttpRoute(this System.Web.Mvc.AreaRegistrationContext context, string name, string routeTemplate, object defaults, object constraints)
        {
            var route = context.Routes.MapHttpRoute(name, routeTemplate, defaults, constraints);
            if (route.DataTokens == null) route.DataTokens = new System.Web.Routing.RouteValueDictionary();
            route.DataTokens.Add("area", context.AreaName);
            return route;
        }
    }
}
