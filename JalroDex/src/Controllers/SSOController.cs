/*
 * Sends signed-in users of the Inovar group to an external system and lets that system resolve
 * them afterwards. RedirecToExternalSystem creates a GUID token, stores it in a DOSessionToken row
 * and redirects the browser by script to the configured SSO address with the token in the URL. The
 * external system then calls Login with the API key and that token, and gets back the Tipo and
 * Processo of the matching user. The token rows are the only state linking the two calls, so the
 * redirect must come first. LogOut, behind the same key, ends the forms sign-in and the session.
 */
using NLog;
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Controllers;
using SIGE.Business.Apps;
using JalroDex.Models;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace JalroDex.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class SSOController : JsonpController
    {
        private Logger Log = LogManager.GetCurrentClassLogger();


        public ActionResult RedirecToExternalSystem()
        {
            // For any other group the user goes back to the home page and no token is written.
            PortalUserInfo userInfo = App.Operador as PortalUserInfo;
            if (userInfo.Tipo != (int)UtilizadorGrupoTipos.Inovar )
            {
                string _pendingRequestUrl = Url.Action("Index", "Home");
                return Content("<script>window.location = '" + _pendingRequestUrl.ToString() + "';</script>");
            }
            else
            {
                string logintoken = Guid.NewGuid().ToString();

                // Deleting the earlier row for the same user and type (1 for Utilizador accounts,
                // 2 otherwise) means an older token no longer resolves in Login.
                App.DB2.Delete<DOSessionToken>("Tipo=@tipo and refUtilizador=@processo", new { tipo = userInfo.AccountType == AuthenticationTypes.Utilizador ? 1 : 2, processo = userInfo.UserId});

                App.DB2.Save<DOSessionToken>(new DOSessionToken()
                {
                    Tipo = userInfo.AccountType == AuthenticationTypes.Utilizador ? 1 : 2,
                    refUtilizador = userInfo.UserId,
                    SessionToken = logintoken
                });

                string siteCanonicalUrl = App.Parametros.Gerais.UrlSistemaSSO.Trim();

                // The relative Uri constructor replaces the last path segment of a base without a
                // trailing slash. A base ending in /sso would give /app/index.html, while /sso/
                // gives /sso/app/index.html.
                if (!siteCanonicalUrl.EndsWith("/"))
                    siteCanonicalUrl += "/";

                Uri _siteUri = new Uri(siteCanonicalUrl);

                Uri _targetUri = new Uri(_siteUri, "app/index.html#/homesige/" + logintoken + "?tokenInovar=" + userInfo.Token);

                Log.Debug(_siteUri.ToString());

                string _pendingRequestUrl = _targetUri.ToString();

                return Content("<script>window.location = '" + _pendingRequestUrl.ToString() + "';</script>");
            }

        }

        /// <summary>
        /// Called by the external system without a session. Access is controlled only by the API
        /// key (setting ApiKeySSO; none refuses every call).
        /// </summary>
        [AllowAnonymous]
        public ActionResult Login(string ApiKey, string Token)
        {
            Log.Debug("Login");
            // An empty ApiKeySSO setting refuses every call, even when ApiKey is also empty.
            if (string.IsNullOrEmpty(App.Parametros.Integracao.ApiKeySSO) || ApiKey != App.Parametros.Integracao.ApiKeySSO)
            {
                Log.Debug("ApiKey invalid");

                return Json("");
            }

            Log.Debug("ApiKey=Ok");
            SSOLogin user = null;

            try
            {
                // Joins the token row to its user and reads only Tipo and Processo. An unknown
                // token, or a query that throws, leaves user null, and null is what gets returned
                // as JSON.
                user = App.DB2.Query<DOSessionToken>()
                    .InnerJoin<DOUtilizador>("tblSessionToken.refUtilizador=UtilizadorID", "", true, true)
                        .Where("tblSessionToken.SessionToken=@Token")
                        .Parameters(new { Token = Token })
                        .Columns(new string[]
                        {
                            "tblSessionToken.Tipo",
                            "tblUtilizador.Processo"
                        })
                        .FirstOrDefault<SSOLogin>();
            }
            catch (Exception ex)
            {
                Log.DebugException("SSO: GetUser", ex);
            }

            if (user == null)
                Log.Debug("SSO: User is NULL");
            else
            {
                Log.Debug("SSO: User not NULL");

                Log.Debug(user.Tipo);
                Log.Debug(user.Processo);

                Log.Debug("SSO Response: tipo=" + user.Tipo + " Processo=" + user.Processo);
            }

            return Json(user, JsonRequestBehavior.AllowGet);
        }

        [AllowAnonymous]
        public void LogOut(string ApiKey)
        {
            Log.Debug("LogOut");

            // A wrong key returns with no body and leaves the session in place.
            if (string.IsNullOrEmpty(App.Parametros.Integracao.ApiKeySSO) || ApiKey != App.Parametros.Integracao.ApiKeySSO)
                return;

            Log.Debug("LogOut .... ");

            FormsAuthentication.SignOut();
            Session.Abandon();

            Response.Headers.Add("Access-Control-Allow-Origin", "*");

            Jsonp(Result.NewOk(""));

        }



    }
}
