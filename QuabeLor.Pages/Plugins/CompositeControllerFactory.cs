using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using QuabeLor.Pages.MVC.Views;

namespace QuabeLor.Core.Plugins.MVC
{
    /// <summary>
    /// Controller factory of the plug-in DLLs: <see cref="Start"/> reads the <c>[Export(typeof(IController))]</c>
    /// controllers of <see cref="PluginEngine"/>'s assemblies through MEF, installs itself as the MVC controller
    /// factory and registers the view engine of their precompiled views. A controller name that no plug-in
    /// exports is looked up the default way. Types that cannot be loaded (their dependencies are absent) are left out.
    /// </summary>
    public class CompositeControllerFactory : DefaultControllerFactory
    {
        private readonly ILookup<string, Type> _controllers;
        private PrecompiledViewEngine _views;

        private CompositeControllerFactory(IEnumerable<Type> controllerTypes)
        {
            _controllers = controllerTypes.ToLookup(t => t.Name.EndsWith("Controller") ? t.Name.Substring(0, t.Name.Length - 10) : t.Name,
                                                    StringComparer.OrdinalIgnoreCase);
        }

        public static void Start()
        {
            var assemblies = PluginEngine.LoadedAssemblies();
            var contract = AttributedModelServices.GetContractName(typeof(IController));
            using (var catalog = new TypeCatalog(assemblies.SelectMany(PrecompiledViewEngine.LoadableTypes)))
            {
                var types = catalog.Parts
                    .Where(p => p.ExportDefinitions.Any(e => e.ContractName == contract))
                    .Select(p => ReflectionModelServices.GetPartType(p).Value)
                    .ToList();
                var factory = new CompositeControllerFactory(types);
                ControllerBuilder.Current.SetControllerFactory(factory);
                factory._views = PrecompiledViewEngine.Register(assemblies);
            }
        }

        /// <summary>The plug-ins' views stay first among the view engines, also when the host replaced them after Start (the users' portal does).</summary>
        public override IController CreateController(RequestContext requestContext, string controllerName)
        {
            if (_views != null && !ViewEngines.Engines.Contains(_views))
                lock (ViewEngines.Engines)
                    if (!ViewEngines.Engines.Contains(_views)) ViewEngines.Engines.Insert(0, _views);
            return base.CreateController(requestContext, controllerName);
        }

        /// <summary>
        /// The controller of that name in the route's namespaces: an exported one, else one the default look-up finds there
        /// (the host's own controllers need no export); without namespaces, or none there, an exported one of that name (in an
        /// area, a plug-in's before the host's).
        /// </summary>
        protected override Type GetControllerType(RequestContext requestContext, string controllerName)
        {
            var candidates = _controllers[controllerName ?? ""].ToList();
            var namespaces = (requestContext.RouteData.DataTokens["Namespaces"] as IEnumerable<string> ?? new string[0]).ToList();
            Func<Type, bool> inRoute = t => namespaces.Any(n => t.Namespace != null &&
                (t.Namespace == n.TrimEnd('*', '.') || t.Namespace.StartsWith(n.TrimEnd('*', '.') + ".")));
            if (namespaces.Count > 0)
            {
                var exported = candidates.FirstOrDefault(inRoute);
                if (exported != null) return exported;
                Type found = null;
                try { found = base.GetControllerType(requestContext, controllerName); }
                catch (InvalidOperationException) { }
                if (found != null && inRoute(found)) return found;
            }
            if (candidates.Count > 1 && requestContext.RouteData.DataTokens["area"] != null && requestContext.HttpContext.ApplicationInstance != null)
            {
                // an area of the plug-ins (e.g. /Apps) reaches a plug-in's controller before the host's own of the same name
                var host = requestContext.HttpContext.ApplicationInstance.GetType().BaseType.Assembly;
                candidates = candidates.OrderBy(t => t.Assembly == host).ToList();
            }
            return candidates.FirstOrDefault() ?? base.GetControllerType(requestContext, controllerName);
        }
    }
}
