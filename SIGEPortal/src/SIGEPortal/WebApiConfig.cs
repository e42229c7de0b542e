/*
 * Sets up Web API routing with a conventional api/{controller}/{id} route, then adds the routes
 * that the Telerik Reporting REST service needs.
 */
using System.Web.Http;

namespace SIGEPortal
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );

            Telerik.Reporting.Services.WebApi.ReportsControllerConfiguration.RegisterRoutes(config);
        }
    }
}
