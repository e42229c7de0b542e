/*
 * Registers the Gestor area's one route under Apps/Gestor and then moves that route to the front
 * of the route table. Its default action is Dashboard, and its default controller is read once, at
 * registration, from the application's main action.
 */
using System.Web.Mvc;

namespace SIGEGestor.Areas.Gestor
{
    public class GestorAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Gestor";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            //Recuper a AppMainAction
            var MainAction = SIGE.Pages.AppManager.GetAppMainAction();

            // Because namespaces are given, controller lookup for this route searches only these
            // namespaces.
            var route = context.MapRoute(
                "Gestor",
                "Apps/Gestor/{controller}/{action}/{id}",
                new { controller = MainAction, action = "Dashboard", id = UrlParameter.Optional },
                new[] { "SIGEPortal.Controllers", "SIGEPortal.Views", "SIGE.Pages.Controllers", "SIGE.Pages.Views", "SIGEGestor.Controllers", "SIGEGestor.Views", "QuabeLor.Pages.Controllers", "QuabeLor.Pages.Views", "SIGEGestor.Areas.Gestor.Controllers", "SIGEGestor.Areas.Gestor.Views", "QuabeLor.Reports.Views", "QuabeLor.Reports.Controllers", "QuabeLor.Reports.Scripts", "IntegracoesDeDados.Controllers", "IntegracoesDeDados.Views", "AMA.Controllers", "AMA.Views" }
            );
            // First, whatever the order of the areas' registration: the host's "Apps/{controller}/{action}/{id}" matches these URLs too.
            context.Routes.Remove(route);
            // The route must be removed first, because the route collection refuses to insert a
            // route object it already holds.
            context.Routes.Insert(0, route);
        }
    }
}
