using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Pages
{
    /// <summary>The application the user works in (kept per session) and where each one starts.</summary>
    public static class AppManager
    {
        public static AppIDs GetAppID()
        {
            return App.SessionProvider == null ? AppIDs.Nenhuma : (AppIDs)App.SessionProvider.GetAppID();
        }

        public static void SetAppSelected(AppIDs app)
        {
            if (App.SessionProvider != null) App.SessionProvider.SetAppID((int)app);
        }

        /// <summary>The start page of the selected application: the back office's main page, else the apps menu.</summary>
        public static string GetAppMainController()
        {
            return GetAppID() == AppIDs.Gestor || GetAppID() == AppIDs.SIGE ? "Main" : "Home";
        }

        public static string GetAppMainAction()
        {
            return GetAppID() == AppIDs.Gestor || GetAppID() == AppIDs.SIGE ? "Index" : "MenuPrincipal";
        }

        /// <summary>The name of the client the installation is licensed to.</summary>
        public static string NomeCliente()
        {
            return DOLicenca.getNome();
        }
    }
}
