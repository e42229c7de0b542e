using System.Web.Optimization;

namespace QuabeLor.Pages.MVC
{
    /// <summary>A style bundle of .less and .css files.</summary>
    public class LessBundle : Bundle
    {
        public LessBundle(string virtualPath) : base(virtualPath) { }
    }

    /// <summary>Adds "?v=version" to each file URL of a bundle, so browsers fetch the files again after an update.</summary>
    public class VersionTransform : IBundleTransform
    {
        private readonly string _version;

        public VersionTransform(string version) { _version = version; }

        public void Process(BundleContext context, BundleResponse response)
        {
            foreach (var file in response.Files)
                file.IncludedVirtualPath += (file.IncludedVirtualPath.Contains("?") ? "&v=" : "?v=") + _version;
        }
    }
}
