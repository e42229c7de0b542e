using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace QuabeLor.Pages.MVC.Views
{
    /// <summary>
    /// Renders the precompiled view classes (<c>[PageVirtualPath("~/Views/...")]</c>) of the plug-in assemblies.
    /// It answers MVC's view look-ups by path, and, as a virtual path factory, the look-ups of layouts,
    /// _ViewStart pages and of the other view engines.
    /// </summary>
    public class PrecompiledViewEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly Dictionary<string, Type> _views = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public PrecompiledViewEngine(IEnumerable<Assembly> assemblies)
        {
            foreach (var type in assemblies.SelectMany(LoadableTypes))
            {
                var path = type.GetCustomAttribute<PageVirtualPathAttribute>();
                if (path != null && !type.IsAbstract && typeof(WebPageRenderingBase).IsAssignableFrom(type))
                    _views[path.VirtualPath] = type;
            }
            AreaViewLocationFormats = AreaMasterLocationFormats = AreaPartialViewLocationFormats =
                new[] { "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml" };
            ViewLocationFormats = MasterLocationFormats = PartialViewLocationFormats =
                new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            FileExtensions = new[] { "cshtml" };
        }

        /// <summary>Puts an engine for these assemblies first among the view engines and the virtual path factories.</summary>
        public static PrecompiledViewEngine Register(IEnumerable<Assembly> assemblies)
        {
            var engine = new PrecompiledViewEngine(assemblies);
            ViewEngines.Engines.Insert(0, engine);
            VirtualPathFactoryManager.RegisterVirtualPathFactory(engine);
            return engine;
        }

        internal static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); }
        }

        /// <summary>Also a plug-in controller's own view where the host has a file of that path (the users' portal's
        /// Account/Login beside the back office's, whose AccountController it hosts on /Apps).</summary>
        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            Type type;
            return Exists(virtualPath) || (_views.TryGetValue(virtualPath, out type) && controllerContext.Controller != null &&
                                           type.Assembly == controllerContext.Controller.GetType().Assembly);
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return new PrecompiledView(controllerContext, viewPath, masterPath, true, FileExtensions, this);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return new PrecompiledView(controllerContext, partialPath, null, false, FileExtensions, this);
        }

        /// <summary>Whether a plug-in has a view of the path; a file of the site at that path wins (the host's own view).</summary>
        public bool Exists(string virtualPath)
        {
            return _views.ContainsKey(virtualPath) && !(System.Web.Hosting.HostingEnvironment.IsHosted && System.Web.Hosting.HostingEnvironment.VirtualPathProvider.FileExists(virtualPath));
        }

        public object CreateInstance(string virtualPath)
        {
            Type type;
            return _views.TryGetValue(virtualPath, out type) ? Activator.CreateInstance(type) : null;
        }

        /// <summary>A Razor view whose page comes from the class map instead of a compiled file.</summary>
        private class PrecompiledView : RazorView
        {
            private readonly PrecompiledViewEngine _engine;

            public PrecompiledView(ControllerContext context, string viewPath, string layoutPath, bool runViewStartPages,
                                   IEnumerable<string> viewStartFileExtensions, PrecompiledViewEngine engine)
                : base(context, viewPath, layoutPath, runViewStartPages, viewStartFileExtensions)
            {
                _engine = engine;
            }

            public override void Render(ViewContext viewContext, TextWriter writer)
            {
                RenderView(viewContext, writer, _engine.CreateInstance(ViewPath));
            }
        }
    }
}
