using SIGE.Business.Logica.Autenticacao;
using System.Web.Mvc;

namespace JalroDex.Controllers
{
    public static class ControllerExtension
    {
        public static PortalUserInfo GetUserInfo(this Controller controller)
        {
            // Assumes the identity is a SigeWebIdentity holding a PortalUserInfo; any other type
            // gives a NullReferenceException.
            return (controller.User.Identity as SIGE.Business.Apps.SigeWebIdentity).UserInfo as PortalUserInfo;
        }

        /// <summary>
        /// Returns the selected account when one is set, otherwise the signed-in user's own ID;
        /// zero means no account selected.
        /// On the kiosk (its operator's page, /Apps): the user signed in at the kiosk (QuiosqueUserID).
        /// </summary>
        public static long UserID(this Controller controller)
        {
            PortalUserInfo userInfo = (controller.User.Identity as SIGE.Business.Apps.SigeWebIdentity).UserInfo as PortalUserInfo;
            if (userInfo == null)
                return System.Convert.ToInt64(controller.Session["QuiosqueUserID"] ?? 0L);
            return userInfo.AccountSelected != 0 ? userInfo.AccountSelected : userInfo.UserId;
        }

        public static SIGE.Business.Enums.AuthenticationTypes AccountType(this Controller controller)
        {
            PortalUserInfo userInfo = (controller.User.Identity as SIGE.Business.Apps.SigeWebIdentity).UserInfo as PortalUserInfo;
            return userInfo.AccountType;
        }
    }
}
