using System.Net;
using System.Web.Http;

namespace HardwareInterface
{
    /// <summary>
    /// The local JSON(P) API that the portal and kiosk pages read as "LocalInfo" (route LocalInfo/{action}/{id}).
    /// </summary>
    public class LocalInfoController : ApiController
    {
        /// <summary>The establishment's update UID, as the school server's HardwareHub gives it; null until then.</summary>
        public static string UpdateUID { get; set; }

        /// <summary>GET LocalInfo/Info: this workstation ("posto") by its machine name.</summary>
        [HttpGet]
        public object Info()
        {
            return new { postoName = Dns.GetHostName() };
        }
    }
}
