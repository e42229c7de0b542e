/*
 * Registers MVC filters globally so they run for every controller action: the framework's error
 * handler plus three filters from the application and its libraries.
 */
using QuabeLor.Pages.MVC.Attributes;
using SIGE.Pages;
using System.Web.Mvc;
using SIGEPortal.Filters;

namespace SIGEPortal
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            // HandleErrorAttribute shows the Error view for unhandled exceptions only when custom
            // errors are enabled in web configuration.
            filters.Add(new HandleErrorAttribute());

            filters.Add(new AuthorizationFilter());
            filters.Add(new EnableCorsAttributesForHardwareInterfaceAttribute());
            filters.Add(new CheckLicenseAttribute());
        }
    }
}
