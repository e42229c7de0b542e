/*
 * Registers the MVC URL routes; routes are tried in the order added and the first pattern that
 * matches wins, so the specific patterns come before the generic Default.
 */
using SIGE.Business.Data;
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using SIGE.Pages;

namespace SIGEPortal
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handler resources skip MVC routing and go straight to their
            // handlers.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("elmah.axd");

            // Added before Default so that the last segment binds to name rather than id.
            routes.MapRoute(
                name: "Templates",
                url: "Templates/GetTemplateByFileName/{name}",
                defaults: new { controller = "Templates", action = "GetTemplateByFileName", id = UrlParameter.Optional }
            );

            routes.MapRoute("SemPostoConfigurado", "Account/SemPostoConfigurado", new { controller = "Account", action = "SemPostoConfigurado" });

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );

            routes.MapRoute(
                name: "api",
                url: "api/{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
