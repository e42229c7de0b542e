// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization is not served here).
// Own code with only the members this project calls: bundles are lists of site files (wildcards,
// "{version}" and IncludeDirectory resolved against the site folder, the ignore list applied),
// transforms run over the file list, and Scripts.Render / Styles.Render write one tag per file of the
// bundle (the unoptimised mode; no minifying, no bundle handler), a file that several bundles of one
// Render call hold only once. A path that names no bundle is written as it is.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public enum OptimizationMode { Always, WhenEnabled, WhenDisabled }

    public interface IBundleTransform
    {
        void Process(BundleContext context, BundleResponse response);
    }

    public class BundleFile
    {
        public BundleFile(string includedVirtualPath) { IncludedVirtualPath = includedVirtualPath; }
        /// <summary>The URL written for the file; transforms may change it (e.g. append a version).</summary>
        public string IncludedVirtualPath { get; set; }
    }

    public class BundleContext
    {
        public BundleContext(BundleCollection bundles)
        {
            BundleCollection = bundles;
        }
        public BundleCollection BundleCollection { get; private set; }
    }

    public class BundleResponse
    {
        public BundleResponse(IEnumerable<BundleFile> files) { Files = files.ToList(); }
        public IList<BundleFile> Files { get; private set; }
    }

    public class Bundle
    {
        private readonly List<Func<IEnumerable<string>>> _items = new List<Func<IEnumerable<string>>>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Transforms = new List<IBundleTransform>();
        }

        public string Path { get; private set; }
        public IList<IBundleTransform> Transforms { get; private set; }

        public virtual Bundle Include(params string[] virtualPaths)
        {
            foreach (var p in virtualPaths)
            {
                var path = p;
                _items.Add(() => Expand(path));
            }
            return this;
        }

        public virtual Bundle IncludeDirectory(string directoryVirtualPath, string searchPattern)
        {
            _items.Add(() =>
            {
                var dir = MapPath(directoryVirtualPath);
                if (dir == null || !Directory.Exists(dir)) return Enumerable.Empty<string>();
                return Directory.GetFiles(dir, searchPattern).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => directoryVirtualPath.TrimEnd('/') + "/" + IO.Path.GetFileName(f));
            });
            return this;
        }

        /// <summary>The virtual paths of the files that exist, in include order, without repeats or ignored names.</summary>
        public IEnumerable<string> EnumerateFiles(BundleContext context)
        {
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in _items)
                foreach (var f in item())
                    if (!context.BundleCollection.IgnoreList.IsIgnored(f) && seen.Add(f))
                        yield return f;
        }

        internal BundleResponse GenerateBundleResponse(BundleContext context)
        {
            var response = new BundleResponse(EnumerateFiles(context).Select(f => new BundleFile(f)));
            foreach (var t in Transforms) t.Process(context, response);
            return response;
        }

        // "~/Scripts/jquery-{version}.js" and "~/Scripts/*.js": the matching files of the folder.
        private static IEnumerable<string> Expand(string virtualPath)
        {
            var file = MapPath(virtualPath);
            if (file == null) yield break;
            var name = IO.Path.GetFileName(virtualPath);
            if (name.IndexOf('*') < 0 && name.IndexOf("{version}", StringComparison.Ordinal) < 0)
            {
                if (File.Exists(file)) yield return virtualPath;
                yield break;
            }
            var dir = IO.Path.GetDirectoryName(file);
            if (!Directory.Exists(dir)) yield break;
            var pattern = new Regex("^" + Regex.Escape(name).Replace(@"\*", ".*").Replace(@"\{version}", @"\d+(\.\d+)*") + "$", RegexOptions.IgnoreCase);
            var dirVirtual = virtualPath.Substring(0, virtualPath.Length - name.Length);
            foreach (var f in Directory.GetFiles(dir).Select(IO.Path.GetFileName).Where(n => pattern.IsMatch(n)).OrderBy(n => n, StringComparer.Ordinal))
                yield return dirVirtual + f;
        }

        internal static string MapPath(string virtualPath)
        {
            if (!HostingEnvironment.IsHosted) return null;
            var slash = virtualPath.LastIndexOf('/');
            return IO.Path.Combine(HostingEnvironment.MapPath(virtualPath.Substring(0, slash + 1)), virtualPath.Substring(slash + 1));
        }
    }

    public class ScriptBundle : Bundle
    {
        /// <summary>
        /// This constructor adds no transform, so scripts are never minified.
        /// System.Web.Optimization's ScriptBundle adds a JsMinify transform.
        /// </summary>
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        /// <summary>
        /// This constructor adds no transform, so styles are never minified.
        /// System.Web.Optimization's StyleBundle adds a CssMinify transform.
        /// </summary>
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class IgnoreList
    {
        private readonly List<KeyValuePair<Regex, OptimizationMode>> _patterns = new List<KeyValuePair<Regex, OptimizationMode>>();

        public void Clear() { _patterns.Clear(); }

        public void Ignore(string item) { Ignore(item, OptimizationMode.Always); }

        public void Ignore(string item, OptimizationMode mode)
        {
            var re = new Regex("^" + Regex.Escape(item).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase);
            _patterns.Add(new KeyValuePair<Regex, OptimizationMode>(re, mode));
        }

        public bool IsIgnored(string virtualPath)
        {
            var name = IO.Path.GetFileName(virtualPath);
            return _patterns.Any(p => p.Key.IsMatch(name) &&
                (p.Value == OptimizationMode.Always
                 || (p.Value == OptimizationMode.WhenEnabled) == BundleTable.EnableOptimizations));
        }
    }

    public class BundleCollection : IEnumerable<Bundle>
    {
        private readonly List<Bundle> _bundles = new List<Bundle>();

        public BundleCollection() { IgnoreList = new IgnoreList(); }

        public IgnoreList IgnoreList { get; private set; }

        /// <summary>A bundle added under a path already used replaces the earlier one.</summary>
        public void Add(Bundle bundle)
        {
            _bundles.RemoveAll(b => string.Equals(b.Path, bundle.Path, StringComparison.OrdinalIgnoreCase));
            _bundles.Add(bundle);
        }

        public Bundle GetBundleFor(string virtualPath)
        {
            return _bundles.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<Bundle> GetEnumerator() { return _bundles.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class BundleTable
    {
        private static readonly BundleCollection _bundles = new BundleCollection();
        public static BundleCollection Bundles { get { return _bundles; } }
        /// <summary>
        /// This defaults to false whatever the compilation debug setting is.
        /// System.Web.Optimization takes its value from that setting while it is not set. Here it
        /// only decides which ignore-list entries apply.
        /// </summary>
        public static bool EnableOptimizations { get; set; }
    }

    internal static class TagWriter
    {
        /// <summary>
        /// The output is the same whether or not BundleTable.EnableOptimizations is set: one tag
        /// per file. System.Web.Optimization writes a single tag with the bundle's URL and a
        /// version query when optimizations are enabled.
        /// </summary>
        internal static IHtmlString Render(string format, string[] paths)
        {
            var sb = new StringBuilder();
            var written = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var path in paths)
            {
                var bundle = BundleTable.Bundles.GetBundleFor(path);
                var urls = bundle == null
                    ? new[] { path }
                    : bundle.GenerateBundleResponse(new BundleContext(BundleTable.Bundles)).Files.Select(f => f.IncludedVirtualPath).ToArray();
                foreach (var url in urls.Where(written.Add))
                    sb.AppendFormat(format, HttpUtility.HtmlAttributeEncode(ToAbsolute(url))).Append("\r\n");
            }
            return new HtmlString(sb.ToString());
        }

        private static string ToAbsolute(string url)
        {
            return url.StartsWith("~/", StringComparison.Ordinal) && HostingEnvironment.IsHosted
                ? VirtualPathUtility.ToAbsolute(url.Split('?')[0]) + url.Substring(url.Split('?')[0].Length) : url;
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths) { return TagWriter.Render("<script src=\"{0}\"></script>", paths); }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths) { return TagWriter.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths); }
    }
}
