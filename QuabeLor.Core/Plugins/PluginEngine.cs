using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace QuabeLor.Core.Plugins
{
    /// <summary>
    /// The plug-in DLLs of the host: the host adds their paths to <see cref="AppendedDlls"/> at start-up, and
    /// <see cref="LoadedAssemblies"/> loads those that exist (a listed file that is not there is skipped).
    /// </summary>
    public static class PluginEngine
    {
        public static readonly List<string> AppendedDlls = new List<string>();

        /// <summary>The assemblies of the listed files that exist, in list order, each once. An assembly that is
        /// already loaded (e.g. from the site's bin) is used as it is, so its types stay the same types.</summary>
        public static IList<Assembly> LoadedAssemblies()
        {
            var result = new List<Assembly>();
            foreach (var path in AppendedDlls.Where(File.Exists).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                var name = AssemblyName.GetAssemblyName(path);
                var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name.Name)
                               ?? LoadByName(name, path);
                if (!result.Contains(assembly)) result.Add(assembly);
            }
            return result;
        }

        private static Assembly LoadByName(AssemblyName name, string path)
        {
            try { return Assembly.Load(name); }
            catch (FileNotFoundException) { return Assembly.LoadFrom(path); }
        }
    }
}
