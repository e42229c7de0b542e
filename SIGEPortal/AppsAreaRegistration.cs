using System.Web.Mvc;

namespace SIGEPortal
{
    /// <summary>
    /// The area "Apps": the applications' URLs (/Apps/{controller}/{action}/{id}) that the views link to (area "Apps") and
    /// that the authorization filter recognises (/apps/porteiro, /apps/pos ...); the sign-in form posts to /Apps/Account/Login.
    /// </summary>
    public class AppsAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "Apps"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The applications' controllers live in the plug-ins' namespaces (SIGEPorteiro, SIGERefeitorio ...), not in this one's.
            context.Namespaces.Clear();
            context.MapRoute("Apps_default", "Apps/{controller}/{action}/{id}", new { action = "Index", id = UrlParameter.Optional });
        }
    }
}
