/*
 * Signs a user into the portal from identity attributes that a Shibboleth front end places in the
 * server variables, when that integration is enabled. Index chooses the attribute and lookup by
 * licence: GetByExternalID, GetByProcesso or GetByWindowsUserName. A missing attribute or an
 * unknown user yields an empty response. A found user gets language settings in the session, a
 * forms-authentication cookie holding the serialized user, a session-provider entry and a logged
 * access, then is redirected to Home.
 */
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Autenticacao;
using QuabeLor.Pages;
using QuabeLor.Pages.Resources;
using NLog;
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.Security;
using SIGE.Pages;
using QuabeLor.Core.Models;
using QuabeLor.Core.Utils;

namespace JalroDex.Controllers
{
    public class SecureController : Controller
    {
        private Logger Log = LogManager.GetCurrentClassLogger();
        //
        // GET: /Secure/


        public ActionResult Index()
        {
            if (App.Parametros.Integracao.AutenticacaoShibboleth)
            {
                Log.Debug("Request.ServerVariables");
                Log.Debug(Newtonsoft.Json.JsonConvert.SerializeObject(Request.ServerVariables));

                Log.Debug(Request.ServerVariables["uid"]);
                DOUtilizador utilizador = null;
                if (DOLicenca.SysID().ToUpper() == "UASASOCI")
                {

                    var spiupi = Request.ServerVariables["HTTP_SPIUPI"];
                    if (string.IsNullOrEmpty(spiupi))
                        return new EmptyResult();
                    utilizador = DOUtilizador.GetByExternalID(spiupi);

                }
                else if (DOLicenca.IsSASUP())
                {
                    var nMec = Request.ServerVariables["UPortoNMec"];
                    if (string.IsNullOrEmpty(nMec))
                        return new EmptyResult();
                    // long.Parse throws if the variable is not a whole number that fits a long,
                    // for example a value containing letters.
                    utilizador = DOUtilizador.GetByProcesso(long.Parse(nMec));

                }
                else
                {
                    var username = Request.ServerVariables["uid"];
                    if (string.IsNullOrEmpty(username))
                        return new EmptyResult();
                    utilizador = DOUtilizador.GetByWindowsUserName(username);
                }

                if (utilizador == null)
                    return new EmptyResult();

                var user = new PortalUserInfo(utilizador);
                // The token is cleared before the user is serialized into the ticket data below,
                // so it is not carried in the cookie.
                user.Token = null;
                //--------------------------------------- Culture

                string language = DOLanguage.GetSiglaByUtilizador(user.UserId);

                if (language != null)
                    Session["Idioma"] = language;

                // Uses the operator's language when App.DOOperador and its Idioma are set.
                // Otherwise it uses the Language config value, which defaults to pt-PT.
                Session["SIGECultureInfo"] = new SIGECultureInfo(App.DOOperador?.Idioma ?? ConfigUtils.GetValue<string>("Language", "pt-PT"));

                //--------------------------------------- Authentication
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string userData = serializer.Serialize(user);
                //Cria o Ticket que será reservado em cookies
                FormsAuthenticationTicket authTicket = new FormsAuthenticationTicket(1, user.Name, DateTime.Now, DateTime.Now.AddMinutes(30),
                                                                                                      false, userData);
                //encripta o Ticket
                string hash = FormsAuthentication.Encrypt(authTicket);
                // The cookie name is the forms cookie name with the licence's system ID, without
                // spaces, appended.
                HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName + DOLicenca.SysIDSemEspacos(), hash);

                // The ticket is built non-persistent, so Expires stays unset. The cookie lasts for
                // the browser session, while the ticket inside it expires after 30 minutes.
                if (authTicket.IsPersistent)
                    cookie.Expires = authTicket.Expiration;

                //Dispara o ticket no cookie para iniciar o processo de Autenticação
                Response.Cookies.Add(cookie);

                App.SessionProvider.SetUser(user);

                AutenticacaoUtilizadorHelper.RegistarAcessoPortalValido(user, "Shibboleth");

                return RedirectToAction("Index", "Home");
            }
            return new EmptyResult();
        }

        public ActionResult ShibbolethSso()
        {
            return RedirectToAction("Index", "Home");
        }
    }
}
