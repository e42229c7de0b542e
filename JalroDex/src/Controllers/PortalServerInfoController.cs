/*
 * Returns the running portal's update details, assembly version and database clock as JSON over
 * GET. GetUpdateInfo fills an UpdateInfo with the site's physical root folder and the four-part
 * assembly version, such as 1.2.0.0. GetVersion and Date answer without login.
 */
using QuabeLor.Core.Updates;
using NLog;
using SIGE.Business.Apps;
using SIGE.Pages;
using System;
using System.Web.Mvc;

namespace JalroDex.Controllers
{
    public class PortalServerInfoController : Controller
    {
        [HttpGet]
        public ActionResult GetUpdateInfo()
        {
            UpdateInfo ui = new UpdateInfo();

            ui.ApplicationID = "00000000-0000-0000-0000-000000000000";
            ui.Folder = Server.MapPath("~");

            ui.UpdateFolder = "ValnotraSIGEPortal";  // nome de diretorio no servidor de updates
            ui.ApplicationName = "Valnotra sige Portal";

            ui.Version = GetType().Assembly.GetName().Version.ToString(4);

            // Ensures the folder ends in a backslash: C:\site becomes C:\site\, and C:\site\ stays
            // unchanged.
            if (!ui.Folder.EndsWith(@"\"))
                ui.Folder += @"\";

            return Json(ui, JsonRequestBehavior.AllowGet);
        }

        [AllowAnonymous]
        [HttpGet]
        public ActionResult GetVersion()
        {
            return Json(GetType().Assembly.GetName().Version.ToString(4), JsonRequestBehavior.AllowGet);
        }

        [AllowAnonymous]
        [HttpGet]
        public ActionResult Date()
        {
            return Json(App.DB2.Now, JsonRequestBehavior.AllowGet);
        }
    }
}
