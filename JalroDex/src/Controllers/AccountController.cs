/*
 * MVC account controller for the portal. It signs users in through the login form, an external SSO
 * token, a stored user token or an OAuth NIF, and also serves PIN changes, profile views,
 * dependant switching, images and QR codes. Every successful sign-in ends in
 * CreateAuthenticationTicket, which stores PortalUserInfo in an encrypted 30-minute forms ticket
 * inside a cookie named with the licence system id. It also registers the user with
 * App.SessionProvider. Later actions read the current user from App.UtilizadorID or GetUserInfo,
 * so they depend on that ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SIGE.Business.Enums;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Utils;
using SIGE;
using SIGE.Business;
using SIGE.Business.Data;
using System.ComponentModel.Composition;
using System.IO;
using System.Web.UI.WebControls;
using QuabeLor.Pages;
using SIGE.Business.Apps;
using RequestContext = System.Web.Routing.RequestContext;
using System.Web.Script.Serialization;
using SIGE.Business.Logica.Autenticacao;
using System.Drawing.Imaging;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Enums;
using NLog;
using QuabeLor.Core.Types;
using JalroDex.Models;
using JalroDex.ViewModels;
using QuabeLor.Core.Utils;
using NLog;
using QuabeLor.Pages.ReCaptcha;
using SIGE.Pages;
using AMA.Services.OAuth;
using QRCoder;

namespace JalroDex.Controllers
{
  [RouteArea(null)]
  [Export(typeof(IController))]
  [Authorize]
  public class AccountController : Controller
  {
    readonly NLog.Logger Log = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Sets a new password for the user of the card numbered login, given the expected apiKey and a
    /// password that passes the normal-user complexity check. login must be a decimal integer,
    /// since int.Parse throws otherwise.
    /// </summary>
    [HttpPost]
    public Result<bool> ChangePassword(string login, string password, string apiKey)
    {
      if (apiKey != "<API_KEY>") return Result.Error<bool>("Bad api key.");

      if (!SecurityUtils.CheckPassComplexityNormalUser(password))
        return Result.Error<bool>("A password não cumpre os requisitos de segurança");
      var opCartao = DOCartao.GetByCardNumber(int.Parse(login));
      if (opCartao.Utilizador == null) return Result.Error<bool>("Erro na password");
      // A user without a salt gets a new 16-length salt first, so this hash and CheckPassword both
      // use the stored salt.
      if (string.IsNullOrEmpty(opCartao.Utilizador.Salt)) opCartao.Utilizador.Salt = SecurityUtils.GenerateSalt(16);

      opCartao.Utilizador.Password = SecurityUtils.GenerateSHAWithSalt(SHA.SHA1, password, opCartao.Utilizador.Salt);
      App.DB2.Save(opCartao.Utilizador);
      return Result.NewOk(true);
    }

    /// <summary>
    /// True only when the key matches and the salted SHA1 of password equals the stored hash of the
    /// card's user.
    /// </summary>
    public bool CheckPassword(string login, string password, string apiKey)
    {
      if (apiKey != "<API_KEY>") return false;

      var opCartao = DOCartao.GetByCardNumber(int.Parse(login));
      if (opCartao.Utilizador == null) return false;
      return opCartao.Utilizador.Password == SecurityUtils.GenerateSHAWithSalt(SHA.SHA1, password, opCartao.Utilizador.Salt);
    }

    /// <summary>
    /// Serves a DOImagem photo as JPEG or a placeholder SVG. Id 0 picks the product placeholder for
    /// Produto and PensaoSocial and the person one otherwise. Id -1 gives the object placeholder. A
    /// missing record or photo gives the product placeholder for Produto only, so PensaoSocial then
    /// gets the person one.
    /// </summary>
    public FileStreamResult GetImagem(long id = 0, ImagemTipos tipo = ImagemTipos.Pessoa)
    {
      var dir = this.Server.MapPath("~/Content/images");

      if (id == 0)
      {
        if (tipo == ImagemTipos.Produto || tipo == ImagemTipos.PensaoSocial)
        {
          var path = Path.Combine(dir, "produto_desconhecido.svg");
          // The open FileStream is handed to FileStreamResult, which writes it to the response and
          // disposes it.
          var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
          return new FileStreamResult(fs, "image/svg+xml");
        }
        else
        {
          var path = Path.Combine(dir, "utilizador_foto_desconhecido.svg");
          var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
          return new FileStreamResult(fs, "image/svg+xml");
        }
      }

      if (id == -1)
      {
        var path = Path.Combine(dir, "objecto_desconhecido.svg");
        var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        return new FileStreamResult(fs, "image/svg+xml");
      }
      var im = App.DB2.FindByKey<DOImagem>(id, true);
      if (im == null || im.Foto == null)
      {
        if (tipo == ImagemTipos.Produto)
        {
          var path = Path.Combine(dir, "produto_desconhecido.svg");
          var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
          return new FileStreamResult(fs, "image/svg+xml");
        }
        else
        {
          var path = Path.Combine(dir, "utilizador_foto_desconhecido.svg");
          var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
          return new FileStreamResult(fs, "image/svg+xml");
        }
      }
      else
      {
        // Position goes back to 0 after Save; otherwise the stream would be read from its end and
        // the response body would be empty.
        var ms = new MemoryStream();
        im.Foto.Save(ms, ImageFormat.Jpeg);
        ms.Position = 0;

        return new FileStreamResult(ms, "image/jpeg");
      }
    }

    /// <summary>
    /// With AutenticacaoShibboleth on, unauthenticated visitors go to Secure/Index first. A token
    /// signs out any current session and signs in through InovarSSO. A signed-in portal user with
    /// no OperadorId is redirected. Everyone else gets the login form.
    /// </summary>
    [AllowAnonymous]
    public ActionResult Login(string returnUrl, string token = "")
    {
      ComunicacaoUpdate.InformaURL(Url.Action("", "", null, Request.Url.Scheme));

      var portalUrl = Request.ApplicationPath.ToLower() + "/apps";
      portalUrl= portalUrl.Replace("//", "/");
      // A returnUrl inside the application's apps path is dropped, so the user lands on Home. For
      // example, ApplicationPath / gives //apps, which is collapsed to /apps, while /sige gives
      // /sige/apps.
      if (returnUrl != null && returnUrl.ToLower().StartsWith(portalUrl)) returnUrl = "";

      // A missing App.Posto only sets a view error and logs it; the login flow carries on.
      if (App.Posto == null)
      {
        ViewBag.Erro = CalleNor.Strings.ErroNaConfiguracaoDoSistema;
        Log.Error($"Erro na configuração do sistema:O posto do servidor web não se encontra configurado no sistema");
      }

      if (App.Parametros.Integracao.AutenticacaoShibboleth && !User.Identity.IsAuthenticated)
      {
        Log.Debug("AutenticacaoShibboleth:" + App.Parametros.Integracao.AutenticacaoShibboleth);
        return RedirectToAction("Index", "Secure");
      }

      ModelState.Clear();

      if (!string.IsNullOrEmpty(token))
      {
        Log.Debug("Login Inovar: Account/Login?token=***");

        // The old forms cookie and session are dropped before the token is checked, so even a
        // rejected token leaves the visitor signed out.
        FormsAuthentication.SignOut();
        Session.Abandon();

        var result = InovarSSO.Valida(token);
        if (!result.Ok) return View();

        Log.Debug("Login Inovar: ok");
        Log.Debug($"Login Inovar: Processo={result.Value.ProcessNumber} cartao={result.Value.CardNumber}");

        // The SSO token travels inside the ticket's user data through the token argument.
        CreateAuthenticationTicket(result.Value, false, token);
        SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.RegistarAcessoPortalValido(result.Value, "InovarConsulta");
        return RedirectToLocal(returnUrl);
      }
      else if (User.Identity.IsAuthenticated && !((SigeWebIdentity)User.Identity).UserInfo.OperadorId.HasValue)
      {
        return RedirectToLocal(returnUrl);
      }
      else
      {
        SetupLoginPageInfo(returnUrl);
        return View();
      }
    }

    /// <summary>
    /// Signs in with a stored DOUtilizadorToken, such as the one GenerateQRCode creates. It builds
    /// a PortalUserInfo with the user's own account selected, no dependants and missing numbers set
    /// to 0. An unknown token or user shows the Login view.
    /// </summary>
    [AllowAnonymous]
    [HttpGet]
    public ActionResult SignIn(string token)
    {
      Log.Debug("SignIn");
      var ut = App.DB2.Query<DOUtilizadorToken>().Where("token = @token")
        .Parameters(new { token = token.Replace(" ", "+") })
        .FirstOrDefault();
      if (ut == null) return View("Login");
      var utz = DOUtilizador.GetById(ut.refutilizador.GetValueOrDefault());
      if (utz == null) return View("Login");

      long? cardNumber = utz.CartaoAtivo?.CardNumber;
      var user = new PortalUserInfo
      {
        AccountType = AuthenticationTypes.Utilizador,
        UserId = utz.ID,
        Name = utz.Nome,
        FullName = utz.NomeCompleto,
        EmailUtilizador = utz.EmailUtilizador,
        ProcessNumber = utz.Processo ?? 0,
        CardNumber = cardNumber ?? 0,
        refImagem = utz.refImagem ?? 0,
        NomeDoEncarregadoDeEducacao = utz.EncEducacao,
        Email = utz.Email,
        ContasSubordinadas = null,
        AccountSelected = utz.ID,
        PerfilID = 0
      };
      if (utz.Tipo != null) user.Tipo = (int)utz.Tipo;

      CreateAuthenticationTicket(user, false);

      // An empty returnUrl is never local, so this always lands on Home/Index.
      return RedirectToLocal("");
    }

    [OutputCache(VaryByParam = "ID")]
    public ActionResult Index()
    {
      return Request.IsAjaxRequest() ? PartialView() : View();
    }

    /// <summary>
    /// Accounts flagged PinInseguro are sent to Home until AlterarSafePin clears the flag;
    /// Dependentes and ChangeUser do the same.
    /// </summary>
    public ActionResult Profile()
    {
      return this.GetUserInfo().PinInseguro ? this.RedirectToAction("Index", "Home") : base.View("~/Views/Account/Profile.cshtml");
    }

    public ActionResult Dependentes()
    {
      return this.GetUserInfo().PinInseguro ? this.RedirectToAction("Index", "Home") : base.View("~/Views/Account/Dependentes.cshtml");
    }

    /// <summary>
    /// ViewBag.userID is set only when userID is one of the signed-in user's subordinate accounts;
    /// otherwise the view renders without it.
    /// </summary>
    public ActionResult _Dependente(long userID)
    {
      if (this.GetUserInfo().ContasSubordinadas.Exists((QuabeLor.Core.Types.NamedItem p) => p.ID == userID))
      {
        this.ViewBag.userID = userID;
      }
      return base.Request.IsAjaxRequest() ? base.PartialView("~/Views/Account/_Dependente.cshtml") : base.View("~/Views/Account/_Dependente.cshtml");
    }

    public ActionResult _UserProfile()
    {
      return Request.IsAjaxRequest() ? PartialView("~/Views/Account/_UserProfile.cshtml") : View("~/Views/Account/_UserProfile.cshtml");
    }
    public ActionResult _ClienteProfile()
    {
      return Request.IsAjaxRequest() ? PartialView("~/Views/Account/_ClienteProfile.cshtml") : View("~/Views/Account/_ClienteProfile.cshtml");
    }

    /// <summary>
    /// Only the model's e-mail is saved, and only on the signed-in user's own record.
    /// </summary>
    [HttpPost]
    public ActionResult AlterarEncEducacao(GuardianAccount model)
    {
      var u = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
      u.Email = model.Email;
      Result<long> result = App.DB2.Save(u);
      // A failed save is rewrapped as a plain error with the same message; a success returns the
      // save Result itself.
      return Json(!result.Ok ? Result.Error(result.Message) : result);
    }

    public ActionResult _Affiliation()
    {
      AffiliationAccount affiliation = App.DB2.Query<DOUtilizadorFiliacao>().Where("refUtilizador = @refUtilizador").Parameters(new { refUtilizador = App.UtilizadorID }).FirstOrDefault<AffiliationAccount>();
      return View("~/Views/Account/_Affiliation.cshtml", affiliation);
    }

    public ActionResult _Configurations()
    {
      return View("~/Views/Account/_Configurations.cshtml");
    }

    /// <summary>
    /// An insecure PIN gets the SafePin view, which asks for identity data instead of the current
    /// PIN.
    /// </summary>
    public ActionResult Pin()
    {
      return this.GetUserInfo().PinInseguro ? base.View("SafePin") : base.View();
    }

    /// <summary>
    /// Utilizador and EncarregadoDeEducacao both load the user record and Terceiro loads the
    /// third-party record. Any other account type passes a null obj to VerificarPin.
    /// </summary>
    [HttpPost]
    public ActionResult VerificarPin(string password)
    {
      var userInfo = this.GetUserInfo();
      dynamic obj = null;
      switch (userInfo.AccountType)
      {
        case AuthenticationTypes.Utilizador:
          obj = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          break;
        case AuthenticationTypes.Terceiro:
          obj = App.DB2.FindByKey<DOTerceiro>(App.UtilizadorID, true);
          break;
        case AuthenticationTypes.EncarregadoDeEducacao:
          obj = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          break;
      }
      var result = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.VerificarPin(userInfo.AccountType, obj, password);
      return Json(result);
    }

    [HttpPost]
    public ActionResult AlterarPin(PasswordChangeModel model)
    {
      if (!base.ModelState.IsValid) return Json(Result.Error(CalleNor.Strings.ErroInterno));
      var userInfo = this.GetUserInfo();
      if (userInfo == null) return Json(Result.Error(CalleNor.Strings.UtilizadorInvalido));
      // Accounts flagged PinInseguro cannot use this action and get an internal error; their path
      // is AlterarSafePin.
      if (userInfo.PinInseguro) return Json(Result.Error(CalleNor.Strings.ErroInterno));
      dynamic obj = null;
      switch (userInfo.AccountType)
      {
        case AuthenticationTypes.Utilizador:
          obj = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          break;
        case AuthenticationTypes.Terceiro:
          obj = App.DB2.FindByKey<DOTerceiro>(App.UtilizadorID, true);
          break;
        case AuthenticationTypes.EncarregadoDeEducacao:
          obj = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          break;
      }
      if (obj == null) return Json(Result.Error(CalleNor.Strings.UtilizadorInvalido));
      var result = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.AlterarPin(userInfo.AccountType, obj, model.PasswordNova1, model.PasswordNova2);
      return Json(result);
    }

    /// <summary>
    /// Identity pre-check for the safe PIN form, which answers Ok or an error and changes nothing.
    /// Users must give their own NIF and a document number whose first eight characters begin the
    /// stored BI, so a ten-character cc is cut to eight. Third parties give their NIF and guardians
    /// the guardian's NIF.
    /// </summary>
    public ActionResult VerificarSafePin(string ncontribuinte, string cc)
    {
      var userInfo = this.GetUserInfo();
      if (userInfo == null) return Json(Result.Error(CalleNor.Strings.UtilizadorInvalido));
      switch (userInfo.AccountType)
      {
        case AuthenticationTypes.Utilizador:
          var u = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          if (u == null) return Json(Result.Error(CalleNor.Strings.UtilizadorInvalido));
          if (string.IsNullOrEmpty(cc) || cc.Length < 8) return Json(Result.Error("Não é possivel alterar o PIN, dados incorretos."));
          var bi = cc.Substring(0, 8);
          if (((u.NContribuinte != ncontribuinte) || string.IsNullOrEmpty(u.BI)) || (!u.BI.StartsWith(bi))) return Json(Result.Error("Não é possivel alterar o PIN, dados incorretos."));
          break;
        case AuthenticationTypes.Terceiro:
          var t = App.DB2.FindByKey<DOTerceiro>(App.UtilizadorID, true);
          if (t.NIF != ncontribuinte) return Json(Result.Error("Não é possivel alterar o PIN, dados incorretos."));
          break;
        case AuthenticationTypes.EncarregadoDeEducacao:
          var eeu = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          if (eeu.EENIF != ncontribuinte) return Json(Result.Error("Não é possivel alterar o PIN, dados incorretos. <br> - O Número de contribuinte pedido é o do encarregado de educação."));
          break;
      }
      return Json(Result.NewOk(""));
    }

    /// <summary>
    /// Repeats the VerificarSafePin checks on the server, then changes the PIN. On success,
    /// PinInseguro is cleared in a newly issued ticket, which unlocks Profile, Dependentes and
    /// ChangeUser.
    /// </summary>
    [HttpPost]
    public ActionResult AlterarSafePin(SafePasswordChangeModel model)
    {
      if (!base.ModelState.IsValid) return Json(Result.Error(CalleNor.Strings.ErroInterno));
      var userInfo = this.GetUserInfo();
      if (userInfo == null) return Json(Result.Error(CalleNor.Strings.UtilizadorInvalido));
      dynamic obj = null;
      switch (userInfo.AccountType)
      {
        case AuthenticationTypes.Utilizador:
          var u = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          if (u == null) return Json(Result.Error(CalleNor.Strings.UtilizadorInvalido));
          if (string.IsNullOrEmpty(model.CC) || model.CC.Length < 8) return Json(Result.Error("Não é possivel alterar o PIN, diriga-se aos serviços adiministrativos."));
          var bi = model.CC.Substring(0, 8);
          if (((u.NContribuinte != model.NContribuinte) || string.IsNullOrEmpty(u.BI)) || !u.BI.StartsWith(bi)) return Json(Result.Error("Não é possivel alterar o PIN, diriga-se aos serviços adiministrativos."));
          obj = u;
          break;
        case AuthenticationTypes.Terceiro:
          var t = App.DB2.FindByKey<DOTerceiro>(App.UtilizadorID, true);
          if (t.NIF != model.NContribuinte) return Json(Result.Error("Não é possivel alterar o PIN, diriga-se aos serviços adiministrativos."));
          obj = t;
          break;
        case AuthenticationTypes.EncarregadoDeEducacao:
          var eeu = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
          if (eeu.EENIF != model.NContribuinte) return Json(Result.Error("Não é possivel alterar o PIN, diriga-se aos serviços adiministrativos."));
          obj = eeu;
          break;
      }
      var result = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.AlterarPin(userInfo.AccountType, obj, model.PasswordNova1, model.PasswordNova2);
      if (!result.Ok) return Json(result);
      userInfo.PinInseguro = false;
      this.CreateAuthenticationTicket(userInfo, false);
      return Json(result);
    }

    /// <summary>
    /// A null token clears any token already on userInfo. The session language comes from the user,
    /// and the culture from the operator or the Language setting with pt-PT as default. The cookie
    /// gets an expiry only for persistent tickets; otherwise it is a browser-session cookie, while
    /// the ticket inside always expires after 30 minutes.
    /// </summary>
    public void CreateAuthenticationTicket(PortalUserInfo userInfo, bool isPersistent, string token = null)
    {
      userInfo.Token = token;

      var idioma = DOLanguage.GetSiglaByUtilizador(userInfo.UserId);
      if ( idioma != null ) this.Session ["Idioma"] = idioma;

      var sigleIdioma = App.DOOperador?.Idioma;
      Session["SIGECultureInfo"] = new SIGECultureInfo( sigleIdioma ?? ConfigUtils.GetValue("Language", "pt-PT") );

      var serializer = new JavaScriptSerializer();
      string userData = serializer.Serialize(userInfo);

      FormsAuthenticationTicket authenticationTicket = new FormsAuthenticationTicket(
          1,
          userInfo.Name,
          DateTime.Now,
          DateTime.Now.AddMinutes(30),
          isPersistent,
          userData);

      var encryptedTicket = FormsAuthentication.Encrypt(authenticationTicket);

      // This suffixed cookie name must match the one ChangeUser rewrites and Logout expires.
      var authenticationCookie = new HttpCookie(FormsAuthentication.FormsCookieName + DOLicenca.SysIDSemEspacos(), encryptedTicket);

      if (authenticationTicket.IsPersistent)
        authenticationCookie.Expires = authenticationTicket.Expiration;

      Response.Cookies.Add(authenticationCookie);

      App.SessionProvider.SetUser(userInfo);

    }

    /// <summary>
    /// Works out the lockout state before checking credentials. A valid login copies operator
    /// profiles and issues the ticket; a failed one is recorded through DOAcessoPortalInvalido, the
    /// same class that supplies the lockout check.
    /// </summary>
    [HttpPost]
    [AllowAnonymous]
    public ActionResult Login(LoginModel model, string returnUrl)
    {
      // Esta loja obriga a passar pelo ecrã das refeições
      if (DOLicenca.IsRalvoVan())
      {
        returnUrl = Url.Action("Index", "Meals");
      }

      var login = SIGE.Business.Data.DOAcessoPortalInvalido.CheckTemLoginBloqueadoComRecaptcha(model.User, Request.UserHostName);
      this.ViewBag.ShowReCaptcha = login.ShowRecaptcha;
      this.ViewBag.ReCaptchaKey = login.ReCaptchaPublicKey;
      // When blocked without captcha, the form is refused with the MinutosBloqueio wait. With
      // captcha enabled, the attempt goes on only when verification succeeds.
      if (login.Bloqueado)
      {
        if (!login.ShowRecaptcha)
        {
          this.ModelState.AddModelError("", string.Format(CalleNor.Strings.PassErradaDemasidasVezes_minutos, login.MinutosBloqueio));
          this.SetupLoginPageInfo(returnUrl);
          return View(model);
        }
        else
        {
          var validate = ReCaptcha.Verify(login.ReCaptchaSecretKey, "");
          if (!validate.IsValid)
          {
            this.ModelState.AddModelError("ReCaptcha", validate.GetErrorMessage());
            this.SetupLoginPageInfo(returnUrl);
            return View(model);
          }
        }
      }

      var isValid = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(model.User, model.Password, model.Type);

      if (isValid.Ok)
      {
        // Operator profiles are copied before the ticket is created; see CriarOperador.
        this.CriarOperador(isValid.Value.UserId);
        this.CreateAuthenticationTicket(isValid.Value, false);
        return RedirectToLocal(returnUrl);

      }
      else
      {
        DOAcessoPortalInvalido.AddAcessoPortalInvalidoWithLog(model.User, this.ControllerContext.HttpContext.Request.UserHostName, model.Type, MvcApplication.AppName);
        this.ModelState.AddModelError("", isValid.Message);
        this.SetupLoginPageInfo(returnUrl);
        return View();
      }
    }

    /// <summary>
    /// Switches the active account to a listed dependant, or with 0 back to the third-party account
    /// in TerceiroId. Any other id redirects Home. The ticket is rewritten first, then the session
    /// user, HttpContext.User and the thread principal are replaced, so the current request already
    /// sees the new identity.
    /// </summary>
    public ActionResult ChangeUser(long utilizadorID)
    {
      if (this.GetUserInfo().PinInseguro) return this.RedirectToAction("Index", "Home");
      var user = (SigeWebIdentity)User.Identity;
      var portalUserInfo = (PortalUserInfo)user.UserInfo;
      // For example, with subordinate ids 5 and 7: 7 switches to Utilizador 7, 0 switches to
      // Terceiro, and 9 goes Home.
      if (portalUserInfo.ContasSubordinadas == null || (!portalUserInfo.ContasSubordinadas.Exists((QuabeLor.Core.Types.NamedItem p) => p.ID == utilizadorID) && utilizadorID != 0)) return this.RedirectToAction("Index", "Home");

      portalUserInfo.AccountSelected = utilizadorID;

      if (utilizadorID == 0)
      {
        user.UserInfo.UserId = portalUserInfo.TerceiroId;
        portalUserInfo.AccountType = AuthenticationTypes.Terceiro;
      }
      else
      {
        user.UserInfo.UserId = utilizadorID;
        portalUserInfo.AccountType = AuthenticationTypes.Utilizador;
      }

      App.SessionProvider.SetUser(user.UserInfo);

      var serializer = new JavaScriptSerializer();
      string userData = serializer.Serialize(user.UserInfo as PortalUserInfo);
      // Unlike CreateAuthenticationTicket, this ticket is named by the e-mail, is never
      // persistent, and leaves language and culture untouched.
      FormsAuthenticationTicket authenticationTicket = new FormsAuthenticationTicket(
          1,
          user.UserInfo.Email,
          DateTime.Now,
          DateTime.Now.AddMinutes(30),
          false,
          userData);

      var encryptedTicket = FormsAuthentication.Encrypt(authenticationTicket);
      var authenticationCookie = new HttpCookie(FormsAuthentication.FormsCookieName + DOLicenca.SysIDSemEspacos(), encryptedTicket);

      if (authenticationTicket.IsPersistent)
        authenticationCookie.Expires = authenticationTicket.Expiration;

      Response.Cookies.Add(authenticationCookie);

      App.Operador = user.UserInfo;
      // update threadPrincipal
      App.SessionProvider.SetUser(user.UserInfo);
      var threadPrincipal = new SigeWebPrincipal(user);
      HttpContext.User = threadPrincipal;
      System.Threading.Thread.CurrentPrincipal = threadPrincipal;
      Log.Debug("ChangeUser: " + utilizadorID);
      return RedirectToAction("Index", "Home", new { utilizadorID });
    }

    private void SetupLoginPageInfo(string returnUrl)
    {
      ViewBag.ReturnUrl = returnUrl;
    }

    /// <summary>
    /// Marks the alert read with the database time; an unknown id returns an error instead.
    /// </summary>
    [HttpPost]
    public ActionResult DismissAlerta(long id)
    {
      var a = App.DB2.FindByKey<DOUtilizadorAlerta>(id, true);
      if (a == null) return Json(Result.Error("Alert null"));

      a.DataLida = App.DB2.Now;
      a.Lida = true;
      App.DB2.Save(a);
      return Json(Result.NewOk("Alert Dismissed"));
    }

    /// <summary>
    /// Ends forms authentication and the session, then expires the suffixed cookie by resending it
    /// dated one day back. The redirect goes to a local return query value first, then the
    /// Shibboleth logout path when that setting is on, else the login page.
    /// </summary>
    [AllowAnonymous]
    public ActionResult Logout()
    {
      var returnUrl = Request.QueryString["return"];
      Log.Debug("Logout->returnUrl:" + returnUrl);
      FormsAuthentication.SignOut();

      if (Session != null)
        Session.Abandon();

      if (Request.Cookies[FormsAuthentication.FormsCookieName + SIGE.Business.Data.DOLicenca.SysIDSemEspacos()] != null)
      {
        var myCookie = new HttpCookie(FormsAuthentication.FormsCookieName + SIGE.Business.Data.DOLicenca.SysIDSemEspacos());
        myCookie.Expires = DateTime.Now.AddDays(-1d);
        Response.Cookies.Add(myCookie);
      }
      if (!string.IsNullOrEmpty(returnUrl) && Url.IsLocalUrl(returnUrl))
      {
        Log.Debug("Logout->redirect to :" + returnUrl);
        return Redirect(returnUrl);
      }
      else if (App.Parametros.Integracao.AutenticacaoShibboleth)
      {
        Log.Debug("Logout->redirect to :~/secure/Shibboleth.sso/Logout");
        return Redirect("~/secure/Shibboleth.sso/Logout");
      }
      return RedirectToAction("Login", "Account");
    }

    /// <summary>
    /// A third party acting as itself, with AccountSelected 0, always updates its own record.
    /// Otherwise accountType picks the field: Email for users, EEEmail for guardians, Email for
    /// third parties. An unlisted type updates nothing and keeps the Ok result. Each change is
    /// logged as a DODadosUtilizador row of Tipo Email.
    /// </summary>
    [HttpPost]
    public ActionResult AlterarEmail(string novoEmail, AuthenticationTypes accountType)
    {
      var userInfo = App.Operador as PortalUserInfo;
      Result result=Result.NewOk("");

      if (accountType == AuthenticationTypes.Terceiro && userInfo.AccountSelected == 0)
      {
        result = App.DB2.UpdateProperties<DOTerceiro>(new { Email = novoEmail }, App.UtilizadorID);
      }
      else
      {
        switch (accountType)
        {
          case AuthenticationTypes.Utilizador:
            result = App.DB2.UpdateProperties<DOUtilizador>(new { Email = novoEmail }, App.UtilizadorID);
            break;
          case AuthenticationTypes.EncarregadoDeEducacao:
            result = App.DB2.UpdateProperties<DOUtilizador>(new { EEEmail = novoEmail }, App.UtilizadorID);
            break;
          case AuthenticationTypes.Terceiro:
            result = App.DB2.UpdateProperties<DOTerceiro>(new { Email = novoEmail }, App.UtilizadorID);
            break;
        }
      }

      if(!result.Ok) return Json(result);

      DODadosUtilizador l = new DODadosUtilizador { Tipo = "Email", Valor = novoEmail, Data = App.DB2.Now, refUtilizador = App.UtilizadorID };
      Result<long> resultLog = App.DB2.Save<DODadosUtilizador>(l);
      if (!resultLog.Ok) return Json(Result.Error(result.Message));
      return Json(result);
    }

    /// <summary>
    /// Allowed for the signed-in user's own id or one of its subordinate accounts; any other id
    /// gets the not-found error. The logged value uses the format #.##, so 12.5 becomes 12.5 and 10
    /// becomes 10. The change is also written to DOUtilizadorLog.
    /// </summary>
    [HttpPost]
    public ActionResult AlterarLimiteDiario(long userId, decimal novoLimiteDiario)
    {
      Result<long> resultUser;
      var userInfo = this.GetUserInfo();
      bool contaPermitida = userId == App.UtilizadorID
        || (userInfo != null && userInfo.ContasSubordinadas != null && userInfo.ContasSubordinadas.Exists((QuabeLor.Core.Types.NamedItem p) => p.ID == userId));
      DOUtilizador user = contaPermitida ? DOUtilizador.GetById(userId) : null;
      if (user == null) resultUser = Result.Error<long>(CalleNor.Strings.UtilizadorNaoEncontrado);
      else
      {
        resultUser = DOUtilizador.UpdateLimiteDiario(user, novoLimiteDiario);
        if (!resultUser.Ok) return Json(resultUser);
        DODadosUtilizador l = new DODadosUtilizador { Tipo = "LimiteDiario", Valor = novoLimiteDiario.ToString("#.##"), Data = App.DB2.Now, refUtilizador = App.UtilizadorID };
        Result<long> result = App.DB2.Save<DODadosUtilizador>(l);
        if (!result.Ok) return Json(Result.Error(resultUser.Message));
        DOUtilizadorLog.SaveAlteracaoLimiteDiario(user.LimiteDiario, novoLimiteDiario, userId);
      }
      return Json(resultUser);
    }

    /// <summary>
    /// Prepends an Eu entry with ID 0, which ChangeUser reads as the third-party account itself.
    /// </summary>
    public JsonResult GetContasDependentes()
    {
      var pUserInfo = (((SigeWebIdentity)User.Identity).UserInfo) as PortalUserInfo;

      var users = pUserInfo.ContasSubordinadas;

      users.Insert(0, new QuabeLor.Core.Types.NamedItem { ID = 0, Name = "Eu" });

      return Json(users, JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// Gives an operator its first security profiles by copying its web-model profile names into
    /// DOSecurityOperatorProfile. This happens only when at least one is Administrador, Gestor
    /// financeiro or Gestor produtos. Then every name with a same-named security profile is copied,
    /// so web profiles Administrador and X both copy, while X alone copies nothing.
    /// </summary>
    private void CriarOperador(long utilizadorID)
    {
      var op = DOOperador.GetOperador(utilizadorID);
      if (op == null) return;
      // Any existing profile stops the copy, so repeated logins add no duplicate rows.
      if (App.DB2.Query<DOSecurityOperatorProfile>().Where("refOperador = @OperadorID").Parameters(new { OperadorID = op.ID }).Any()) return;
      // Obter perfis do modelo web do operador
      var sePerfisModeloWeb = App.DB2.Query<DOsecProfile>().InnerJoin<DOsecOperadorProfile>("secOperadorProfile.refSecurityProfile = secProfile.ID").Where("secOperadorProfile.refOperador = @OperadorID").Parameters(new { OperadorID = op.ID }).ToList();
      List<string> pModwebID = new List<string>() { "Administrador", "Gestor financeiro", "Gestor produtos" };
      // verificar se modelo web tem algum valido
      if (!sePerfisModeloWeb.Exists(o => pModwebID.Contains(o.Nome))) return;
      foreach (var pModWeb in sePerfisModeloWeb)
      {
        var sePerfilModWeb = DOSecurityProfile.GetByName(pModWeb.Nome);
        if (sePerfilModWeb == null) continue;
        App.DB2.Save(new DOSecurityOperatorProfile { refSecurityProfile = sePerfilModWeb.ID, refOperador = op.ID });
      }
    }


    /// <summary>
    /// POST: /Account/VerificaAMA
    /// </summary>

    [HttpPost]
    [AllowAnonymous]
    public ActionResult VerificaAMA(string dados, string returnUrl, int role = 1)
    {
      // dados is read as key=value pairs joined by ampersands; pieces without an equals sign are
      // skipped and a repeated key keeps its last value. An error key is returned as the error.
      // Otherwise access_token is exchanged for a NIF, which is validated for role, 1 by default.
      if (string.IsNullOrWhiteSpace(dados))
        return Json(Result.Error("Token vazio"));

      var tokenItems = new Dictionary<string, string>();
      string[] items = dados.Split('&');
      foreach (var item in items)
      {
        string[] values = item.Split('=');
        if (values.Length > 1)
        {
          tokenItems[values[0]] = values[1];
        }
      }

      if (tokenItems.ContainsKey("error"))
      {
        return Json(Result.Error(tokenItems["error"]));
      }
      else
      {
        var result = OAuthService.GetNIF(tokenItems["access_token"]);
        if (result.Ok)
        {
          var isValid = SIGE.Business.Logica.Autenticacao.AutenticacaoUtilizadorHelper.validaLogin(result.Value, (SIGE.Business.Enums.AuthenticationTypes)role);
          if (isValid.Ok)
          {
            CreateAuthenticationTicket(isValid.Value, false);

            return Json(Result.NewOk(""));
          }else
          {
            return Json(isValid);
          }

        }
        else
          return Json(result);
      }
    }

    /// <summary>
    /// Renders the current user's access payload from QRCodeAccess as a QR image with
    /// error-correction level Q, 20 pixels per module and a quiet zone.
    /// </summary>
    public ActionResult CartaoQRCode()
    {
      var data = SIGE.Business.QRCode.QRCodeAccess.Generate(DOUtilizador.GetById(App.UtilizadorID));

      var generator = new QRCodeGenerator();
      var qrCodeData = generator.CreateQrCode(data, QRCodeGenerator.ECCLevel.Q);
      var qrCode = new QRCode(qrCodeData);

      var img = qrCode.GetGraphic(20, System.Drawing.Color.Black, System.Drawing.Color.White, true);
      var byteArray = ConvertToByteArray(img);

      return File(byteArray, "image/jpeg");
    }

    /// <summary>
    /// Looks up a DOUtilizadorToken by App.UtilizadorID and creates one only when missing. The
    /// token is a new GUID's 16 bytes in Base64, 24 characters ending in two equals signs, which
    /// SignIn later accepts. The QR holds JSON with the trimmed url and the token, with the logo at
    /// 15 percent size and a 6-pixel border.
    /// </summary>
    public ActionResult GenerateQRCode(string url)
    {
      var up = App.DB2.FindByKey<DOUtilizadorToken>(App.UtilizadorID, true);
      if (up == null)
      {
        byte[] bytes = Guid.NewGuid().ToByteArray();
        string guid = Convert.ToBase64String(bytes.ToArray());
        up = new DOUtilizadorToken { refutilizador = App.UtilizadorID, token = guid, created = App.DB2.Now, cartaoAtivo = false };
        App.DB2.Save(up);
      }

      url = string.IsNullOrWhiteSpace(url) ? "" : url.Trim();
      var data = Newtonsoft.Json.JsonConvert.SerializeObject(new { url, token = up.token });
      var generator = new QRCodeGenerator();
      var qrCodeData = generator.CreateQrCode(data, QRCodeGenerator.ECCLevel.Q);
      var qrCode = new QRCode(qrCodeData);

      var img = qrCode.GetGraphic(20, System.Drawing.Color.Black, System.Drawing.Color.White, (System.Drawing.Bitmap)System.Drawing.Image.FromFile(Server.MapPath("~/Content/images/Quabelor_logo_sem_texto_bw.png")), 15, 6, true);
      var byteArray = ConvertToByteArray(img);

      return File(byteArray, "image/jpeg");
    }

    /// <summary>
    /// Writes the image as PNG into a memory buffer and returns a copy of its bytes; the using
    /// block disposes the stream afterwards.
    /// </summary>
    public static byte[] ConvertToByteArray(System.Drawing.Image img)
    {
      using (var stream = new MemoryStream())
      {
        img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Only local URLs are followed. A null or empty value, or an absolute URL to another host,
    /// goes to Home/Index.
    /// </summary>
    private ActionResult RedirectToLocal(string returnUrl)
    {
      if (Url != null && Url.IsLocalUrl(returnUrl))
      {
        return Redirect(returnUrl);
      }
      else
      {
        return RedirectToAction("Index", "Home");
      }
    }

  }
}
