/*
 * Serves server-side facts to the portal over MVC actions: configured local JSON ports, the
 * database clock, update metadata built from the assembly version, and a clock offset for a
 * caller. SyncTime relies on ConvertToUnixTimestamp to turn the database time into UTC Unix
 * seconds before comparing it with the caller's value. Profiling is switched through a session
 * flag. The two update-notification posts log their inputs and answer with an Ok result.
 */
using QuabeLor.Core.Types;
using QuabeLor.Core.Updates;
using MioResources;
using Newtonsoft.Json;
using NLog;
using SIGE.Business.Apps;
using SIGEPortal.Hubs;
using System;
using System.ComponentModel.Composition;
using System.Web.Configuration;
using System.Web.Mvc;
using QuabeLor.Core.Utils;

namespace SIGEPortal.Controllers
{
    [Export(typeof(IController))]
    public class ServerInfoController : Controller
    {
        Logger Log = LogManager.GetCurrentClassLogger();

        public int HardwareInterfaceLocalJsonPort()
        {
            // ConfigUtils is given 12344 as the default, the same one SIGEServiceLocalJsonPort
            // passes. Since the action returns an int, MVC sends it back as plain text.
            var porta = ConfigUtils.GetValue("HardwareInterfaceLocalJsonPort", 12344);
            return porta;

        }

        public int SIGEServiceLocalJsonPort()
        {
            var porta = ConfigUtils.GetValue("SIGEServiceLocalJsonPort", 12344);
            return porta;
        }

        public DateTime Now()
        {
            // This is the database clock, not the web server's, so it stays consistent with
            // SyncTime.
            return App.DB2.Now;
        }
        public ActionResult GetUpdateInfo()
        {
            var version = GetType().Assembly.GetName().Version;

            var info = new UpdateInfo
            {
                ApplicationID = "00000000-0000-0000-0000-000000000000",
                Folder = Server.MapPath("~"),
                UpdateFolder = "ValnotraSIGE",
                ApplicationName = "Valnotra sige",
                Version = version.ToString(4)
            };
            return Json(info, JsonRequestBehavior.AllowGet);
        }

        public static double DateTimeToUnixTimestamp(DateTime dateTime)
        {
            // The value is used as given, with no UTC conversion, which is unlike
            // ConvertToUnixTimestamp.
            return (dateTime - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        public static double ConvertToUnixTimestamp(DateTime value)
        {
            // The value (local, or UTC) is taken to UTC before the epoch is subtracted.
            TimeSpan span = (value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            return span.TotalSeconds;
        }


        public JsonResult SyncTime(string ct)
        {
            // ct must be whole Unix seconds. long.Parse throws on null or non-numeric text.
            var t1 = long.Parse(ct);
            // The cast drops fractional seconds. Example: the server is at 1000 and ct is 990, so
            // the pair returned is (10, 1000).
            var t2 = (long)ConvertToUnixTimestamp(App.DB2.Now);
            var difTime = t2 - t1;
            var ret = new CompactPair<long, long>(difTime, t2);

            return Json(ret, JsonRequestBehavior.AllowGet);

        }
        public JsonResult GetTime()
        {
            // This uses the web server's local clock, in 24-hour form such as "14:05".
            return Json(DateTime.Now.ToString("HH:mm"), JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetHardwareHubListBrowserConnections()
        {
            var listConected = HardwareHub.GetSignalRClientsConnectedHardwareInterface();
            return Json(listConected, JsonRequestBehavior.AllowGet);
        }

        public ActionResult StartProfile()
        {
            // Add replaces any earlier "profile" value, so start and stop can be called in any
            // order.
            Session.Add("profile", "true");
            return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }

        public ActionResult StopProfile()
        {
            Session.Add("profile", "false");
            return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult StartUpdateNotication(string messageToShow = null, string machineName = null)
        {
            Log.Debug($"ServerInfo/StartUpdateNotication -> messageToShow={messageToShow}, machineName={machineName}");

            // The default text is joined from two resource strings with ". ".
            if (string.IsNullOrEmpty(messageToShow))
                messageToShow = Strings.EmAtualizacao + ". " + Strings.PorFavorAguarde;
            if (string.IsNullOrEmpty(machineName))
            {
            }
            else
            {
            }

            return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult EndUpdateNotication(bool result, string messageToShow = null, string machineName = null)
        {
            Log.Debug($"ServerInfo/EndUpdateNotication -> messageToShow={messageToShow}, machineName={machineName}");

            if (string.IsNullOrEmpty(messageToShow))
                messageToShow = Strings.Concluido;
            if (string.IsNullOrEmpty(machineName))
            {
            }
            else
            {
            }

            return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }
    }
}
