// Stand-in for Microsoft.Owin.Security (not served): the data protection SignalR's start asks the host for
// (app.GetDataProtectionProvider(), else a DpapiDataProtectionProvider, which SignalR leaves unused on Mono).
using System.Security.Cryptography;
using System.Text;
using Owin;

namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtector
    {
        byte[] Protect(byte[] userData);

        byte[] Unprotect(byte[] protectedData);
    }

    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }

    public static class AppBuilderExtensions
    {
        /// <summary>The provider the host put in the application's properties (security.DataProtectionProvider), or null:
        /// the host of this build (stubs/Microsoft.Owin.Host.SystemWeb) puts none, and SignalR on Mono then protects its
        /// tokens itself.</summary>
        public static IDataProtectionProvider GetDataProtectionProvider(this IAppBuilder app)
        {
            object value;
            app.Properties.TryGetValue("security.DataProtectionProvider", out value);
            return value as IDataProtectionProvider;
        }
    }

    /// <summary>Protection with the machine's data protection (ProtectedData), the purposes as entropy.</summary>
    public class DpapiDataProtectionProvider : IDataProtectionProvider
    {
        readonly string _appName;

        public DpapiDataProtectionProvider(string appName)
        {
            _appName = appName;
        }

        public IDataProtector Create(params string[] purposes)
        {
            return new DpapiDataProtector(Encoding.UTF8.GetBytes(_appName + "." + string.Join(".", purposes)));
        }

        class DpapiDataProtector : IDataProtector
        {
            readonly byte[] _entropy;

            public DpapiDataProtector(byte[] entropy) { _entropy = entropy; }

            public byte[] Protect(byte[] userData) { return ProtectedData.Protect(userData, _entropy, DataProtectionScope.CurrentUser); }

            public byte[] Unprotect(byte[] protectedData) { return ProtectedData.Unprotect(protectedData, _entropy, DataProtectionScope.CurrentUser); }
        }
    }
}
