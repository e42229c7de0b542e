using System.Web;
using SIGE.Business.Enums;

namespace SIGE.Pages
{
    /// <summary>The module of the Gestor the user works in, kept per session (as AppManager keeps the application).</summary>
    public static class GestorModuloManager
    {
        private const string ModuloKey = "SIGE.GestorModuloID";

        /// <summary>The selected module; the users' management until one is selected.</summary>
        public static GestorModuloIDs GetModuloID()
        {
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            return session != null && session[ModuloKey] is GestorModuloIDs ? (GestorModuloIDs)session[ModuloKey] : GestorModuloIDs.GestaoDeUtilizadores;
        }

        public static void SetModuloSelected(GestorModuloIDs modulo)
        {
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            if (session != null) session[ModuloKey] = modulo;
        }
    }
}
