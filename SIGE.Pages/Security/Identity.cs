using System;
using System.Globalization;
using System.Security.Principal;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using QuabeLor.Core.Models;

namespace SIGE.Business.Apps
{
    /// <summary>The identity of a user signed in through the AUTH cookie, with the user's data.</summary>
    public class SigeWebIdentity : IIdentity
    {
        public SigeWebIdentity(string name, UserInfo userInfo)
        {
            Name = name;
            UserInfo = userInfo;
        }

        public string Name { get; private set; }
        public UserInfo UserInfo { get; private set; }
        public string AuthenticationType { get { return "Forms"; } }
        /// <summary>Signed in when it carries a user (the users' portal gives an anonymous request an identity without one).</summary>
        public bool IsAuthenticated { get { return UserInfo != null; } }
    }

    public class SigeWebPrincipal : IPrincipal
    {
        public SigeWebPrincipal(SigeWebIdentity identity) { Identity = identity; }

        public IIdentity Identity { get; private set; }

        /// <summary>The roles of an operator are its security keys.</summary>
        public bool IsInRole(string role) { return SIGE.Business.Apps.App.CheckSecurity(role); }
    }

    /// <summary>The culture a session works in (the setting Language, or the user's choice).</summary>
    public class SIGECultureInfo : CultureInfo
    {
        public SIGECultureInfo(string name) : base(name) { }
    }

    public static class PrincipalExtensions
    {
        /// <summary>The signed-in user's data (a SigeWebIdentity's), or null.</summary>
        public static UserInfo GetUserInfo(this IPrincipal principal)
        {
            var identity = principal == null ? null : principal.Identity as SigeWebIdentity;
            return identity == null ? null : identity.UserInfo;
        }
    }
}

namespace SIGE.Pages
{
    /// <summary>The forms-authentication ticket of the AUTH cookie (encrypted with the site's machine key), whose data is the
    /// signed-in user's <see cref="UserInfo"/> as JSON.</summary>
    public static class FormsAuthenticationTicketFactory
    {
        /// <summary>The cookie's name: AUTH, or the name the host reads the back office's sign-in from (the users' portal,
        /// which keeps it apart from its own users' cookie, names it AUTH and the installation's SysID).</summary>
        public static string CookieName { get; set; } = "AUTH";

        public static FormsAuthenticationTicket Create(string cookieValue)
        {
            return FormsAuthentication.Decrypt(cookieValue);
        }

        /// <summary>The AUTH cookie of a sign-in: a session cookie whose ticket lasts the forms timeout.</summary>
        public static HttpCookie CreateCookie(UserInfo userInfo)
        {
            var ticket = new FormsAuthenticationTicket(1, userInfo.Name ?? "", DateTime.Now, DateTime.Now.Add(FormsAuthentication.Timeout), false,
                                                       new JavaScriptSerializer().Serialize(userInfo));
            return new HttpCookie(CookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true };
        }
    }

}
