/*
 * Registers the global MVC filters applied to every action, covering session time-out, error
 * handling, authorization, CORS for the hardware interface and the licence check. Only the two
 * error handlers are given explicit orders.
 */
using SIGE.Pages;
using JalroDex.Filters;
using SIGEPortal.Filters;
using System.Web;
using System.Web.Mvc;

namespace SIGEPortal
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new SessionTimeOutFilter());
            // This handler renders the Error view too, because that is HandleErrorAttribute's
            // default view name.
            filters.Add(new HandleErrorAttribute(), 2);
            filters.Add(new HandleErrorAttribute { View = "Error" }, 1);
            filters.Add(new AuthorizationFilter());
            filters.Add(new QuabeLor.Pages.MVC.Attributes.EnableCorsAttributesForHardwareInterfaceAttribute());
            filters.Add(new CheckLicenseAttribute());
        }
    }
}
