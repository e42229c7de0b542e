namespace SIGEPortal.Views.Shared
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.ReCaptcha;
    using SIGEPortal.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_LoginFormNoRegistrationBusiness.cshtml")]
    public class _LoginFormNoRegistrationBusiness : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPortal.Models.LoginModel>
    {
        public _LoginFormNoRegistrationBusiness()
        {
        }
        public override void Execute()
        {
            string actionName;
            if (ViewData["actionName"] != null) {
                actionName = (string) ViewData["actionName"];
            } else {
                actionName = "Login";
            }
            string controllerName;
            if (ViewData["controllerName"] != null) {
                controllerName = (string) ViewData["controllerName"];
            } else {
                controllerName = "Account";
            }

            var flag = SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP;
            bool isRecaptchaEnabled = ViewBag.ShowReCaptcha ?? false;
            string key = ViewBag.ReCaptchaKey;

            object url = Url.Content("~/Apps/" + controllerName + "/" + actionName + "?returnUrl=" + ViewBag.ReturnUrl);

WriteLiteral("\r\n\r\n\r\n<div");

WriteLiteral(" class=\"card-login-container-selector\"");

WriteLiteral(">\r\n\r\n    <div");

WriteLiteral(" class=\"main-container\"");

WriteLiteral(">\r\n\r\n        <div");

WriteLiteral(" class=\"content-center-container\"");

WriteLiteral(">\r\n\r\n            <div");

WriteLiteral(" class=\"logo-login-container\"");

WriteLiteral(">\r\n\r\n                <div");

WriteLiteral(" class=\"valnotra-business-logo-container\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" class=\"img-responsive\"");

WriteAttribute("src", Tuple.Create(" src=\"", 1045), Tuple.Create("\"", 1100)
, Tuple.Create(Tuple.Create("", 1051), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Gestor/Business/Logo_Valnotra.svg")
, 1051), false)
);

WriteLiteral(" id=\"imageLogo\"");

WriteLiteral(" />\r\n                    <span");

WriteLiteral(" id=\"versionName\"");

WriteLiteral(">v.");

            Write(typeof(SIGEPortal.Controllers.AdministrationController).Assembly.GetName().Version.ToString());

WriteLiteral("</span>\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"login-container\"");

WriteLiteral(" id=\"loginContainer\"");

WriteLiteral(">\r\n\r\n                    <div");

WriteLiteral(" style=\"display:flex; justify-content: center; align-items: center\"");

WriteLiteral(">\r\n\r\n                        <img");

WriteAttribute("src", Tuple.Create(" src=\"", 1488), Tuple.Create("\"", 1575)
, Tuple.Create(Tuple.Create("", 1494), Tuple.Create<System.Object, System.Int32>(Url.Action("Escola", "Imagem")
, 1494), false)
, Tuple.Create(Tuple.Create("", 1525), Tuple.Create("?ts=", 1525), true)
, Tuple.Create(Tuple.Create("", 1529), Tuple.Create<System.Object, System.Int32>(DateTime.Now.ToString("yyyyMMddHHmmssffff")
, 1529), false)
);

WriteLiteral(" alt=\"\"");

WriteLiteral(" class=\"image-element img-responsive width100\"");

WriteLiteral(" style=\"width: 50%;\"");

WriteLiteral(" />\r\n\r\n                    </div>\r\n\r\n                    <form");

WriteAttribute("action", Tuple.Create(" action=\"", 1711), Tuple.Create("\"", 1724)
, Tuple.Create(Tuple.Create("", 1720), Tuple.Create<System.Object, System.Int32>(url
, 1720), false)
);

WriteLiteral(" method=\"post\"");

WriteLiteral(" style=\"margin-top: auto\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("                        ");

            Write(Html.AntiForgeryToken());

WriteLiteral("\r\n\r\n                        <fieldset");

WriteLiteral(" id=\"login-form-list-items\"");

WriteLiteral(" style=\"margin-left: 5vh;\"");

WriteLiteral(">\r\n                            <ol");

WriteLiteral(" style=\"display: flex; flex-direction: column; align-items: baseline;\"");

WriteLiteral(">\r\n                                <li>\r\n                                    <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"width: 100%; margin-top: 0;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            Write(Html.ValidationSummary(true));

WriteLiteral("\r\n                                    </div>\r\n                                </li>\r\n\r\n                                <li>\r\n");

                                    
                                        if (!flag)
                                        {


           Write(Html.LabelFor(m => m.CardNumber));

            Write(Html.TextBoxFor(m => m.CardNumber, new {@class = "k-textbox", placeholder = MioResources.Strings.N_cartao, style = "border: 1px solid #C4C4C4; box-sizing: border-box; border-radius: 0;"}));

WriteLiteral("                                            <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"margin: 0.5em auto;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");

            Write(Html.ValidationMessageFor(m => m.CardNumber));

WriteLiteral("\r\n                                            </div>\r\n");

                                        }
                                        else
                                        {


           Write(Html.LabelFor(m => m.UserName));

            Write(Html.TextBoxFor(m => m.UserName, new {@class = "k-textbox", placeholder = MioResources.Strings.Login, style = "border: 1px solid #C4C4C4; box-sizing: border-box; border-radius: 0;"}));

WriteLiteral("                                            <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"margin: 0.5em auto;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");

            Write(Html.ValidationMessageFor(m => m.UserName));

WriteLiteral("\r\n                                            </div>\r\n");

                                        }
                                    

WriteLiteral("\r\n                                </li>\r\n\r\n                                <li>\r\n");

WriteLiteral("                                    ");

           Write(Html.LabelFor(m => m.Pin));

WriteLiteral("\r\n");

WriteLiteral("                                    ");

            Write(Html.PasswordFor(m => m.Pin, new {@class = "k-textbox", placeholder = MioResources.Strings.Senha, style = "border: 1px solid #C4C4C4; box-sizing: border-box; border-radius: 0;"}));

WriteLiteral("\r\n                                    <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"margin: 0.7em auto;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            Write(Html.ValidationMessageFor(m => m.Pin));

WriteLiteral("\r\n                                    </div>\r\n                                </li>\r\n\r\n");

                                
                                    if (HttpContext.Current.Items["Licenca"] != null)
                                    {


WriteLiteral("                                    <li");

WriteLiteral(" class=\"enter-horizontal bold\"");

WriteLiteral(">");

                                                           Write((string) HttpContext.Current.Items["Licenca"]);

WriteLiteral("</li>\r\n");

                                    }
                                    

WriteLiteral("\r\n");

                                
                                    if (SIGE.Business.Data.DOEntidade.GetAll().Count > 1 && QuabeLor.Core.Utils.ConfigUtils.GetValue<long>("DefaultEntidade", 0) == 0) {


WriteLiteral("                                    <li");

WriteLiteral(" style=\"width: 304px; display: flex; flex-direction: column;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

                                               Write(Html.LabelFor(m => m.EntidadeID));

WriteLiteral("\r\n");

WriteLiteral("                                        ");

   Write(Html.Kendo().DropDownListFor(m => m.EntidadeID).BindTo(new SelectList(SIGE.Business.Apps.App.DB2.Query<SIGE.Business.Data.DOEntidade>().ToNamedItemList("Nome", null, false), "ID", "Name")).HtmlAttributes(new {@style = "margin: 1rem 0 1rem 0; width: 100%;"}));

WriteLiteral("\r\n                                        <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

            Write(Html.ValidationMessageFor(m => m.EntidadeID));

WriteLiteral("\r\n                                        </div>\r\n                                    </li>\r\n");

                                    }
                                

WriteLiteral("                            </ol>\r\n\r\n");

                            
                                if (isRecaptchaEnabled)
                                {


WriteLiteral("                                <ol>\r\n                                    <li>\r\n                                        <div");

WriteLiteral(" class=\"recaptcha-center\"");

WriteLiteral(">\r\n");

WriteLiteral("                                            ");

           Write(Html.Recaptcha(key, QuabeLor.Pages.ReCaptcha.CaptchaTheme.Light, QuabeLor.Pages.ReCaptcha.CaptchaType.Image));

WriteLiteral("\r\n\r\n                                            <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");

            Write(Html.ValidationMessage("ReCaptcha"));

WriteLiteral("\r\n                                            </div>\r\n\r\n\r\n                                        </div>\r\n                                    </li>\r\n                                </ol>\r\n");

                                }
                            

WriteLiteral("                            <button");

WriteLiteral(" id=\"b1\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"showKeyboard k-button\"");

WriteLiteral(" onclick=\"showKeyboardAction()\"");

WriteLiteral("></button>\r\n                            <input");

WriteLiteral(" id=\"login-input-submit\"");

WriteLiteral(" style=\"text-transform: uppercase; font-size: 14px; color: white; width: 100px; heig" +
"ht: 43px; background: #27B5EE 0% 0% no-repeat padding-box; border-radius: 10px" +
"; opacity: 1; float: right; margin-right: 50px; margin-top: 0px\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" type=\"submit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7019), Tuple.Create("\"", 7061)
, Tuple.Create(Tuple.Create("", 7027), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Entrar.Raw()
, 7027), false)
);

WriteLiteral(" />\r\n");

                            if (SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoAtivo) {
                                Uri amaUri;
                                string amaOrigin = Uri.TryCreate(Request.Url, Convert.ToString(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoURL), out amaUri) ? amaUri.GetLeftPart(UriPartial.Authority) : string.Empty;

WriteLiteral("                                <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" onclick=\"amaLogin()\"");

WriteLiteral(" style=\" background: #90B404; font-family: Arial; font-style: normal; font-weight" +
": bold; font-size: 21px; line-height: 24px; color: #FFFFFF; width: 43px; height" +
": 43px; margin-left: 0; margin-top: 0;\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" id=\"btnAMA\"");

WriteLiteral(" value=\"AMA\"");

WriteLiteral(" />\r\n");

WriteLiteral("                                <script>\r\n\r\n                            window.addEventListener(\"message\", onMessage, true);\r\n\r\n                            function onMessage(event) {\r\n                                if (event.origin !== \"");

WriteLiteral(HttpUtility.JavaScriptStringEncode(amaOrigin));

WriteLiteral("\") {\r\n                                    return;\r\n                                }\r\n                                if (event.data && event.data.message !== undefined) {\r\n                                    console.log(event.data.message)\r\n                                    oAuthCallback(event.data.message);\r\n\r\n                                    window.removeEventListener(\"message\", onMessage, true);\r\n                                }\r\n                            }\r\n\r\n\r\n                            var amaAuthWindow = null;\r\n                            function amaLogin() {\r\n                                var param = { \"clientId\": \"");

                                                     Write(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoClientID);

WriteLiteral("\", \"redirectUrl\": \"");

                                                                                                                                                                    Write(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoURL);

WriteLiteral("/Auth/Result\", \"scope\": [\"http://interop.gov.pt/MDC/Cidadao/NIF\"] };\r\n                            " +
"    amaAuthWindow = quabelor.Window.open(\'POST\', \'");

                                                                                        Write(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoURL);

WriteLiteral("/Auth/Login\', param, \'_blank\');\r\n                            }\r\n\r\n                            function oAuthCallback(resp) {\r\n                                console.log(\"oAuthCallback\");\r\n\r\n                                if (amaAuthWindow)\r\n                                    amaAuthWindow.close();\r\n\r\n\r\n                                //loading(\"A verificar criação de conta. Pode ser um processo demorado, por favor aguarde.\");\r\n                                var entidade = \'\';\r\n                                var entidadeDrop = $(\"#EntidadeID\").data(\"kendoDropDownList\");\r\n                                if (entidadeDrop == null) {\r\n                                    entidade = ");

                                          Write(SIGE.Business.Apps.App.GetEntidadeID());

WriteLiteral(";\r\n                                } else {\r\n                                    entit" +
"ade = entidadeDrop.value();\r\n                                }\r\n\r\n                         " +
"       var dataToSend = { dados: resp, returnUrl: \'");

                                                                           WriteLiteral(HttpUtility.JavaScriptStringEncode((string) ViewBag.ReturnUrl));

WriteLiteral("\', entity: entidade };\r\n\r\n                                quabelor.ajax.nonBlockCall(\"" +
"");

                                                    Write(Url.Action("VerificaAMA", "Account"));

WriteLiteral(@""", dataToSend, { type: ""POST"" })
                                    .done(function (result) {
                                        if (result.Ok) {

                                            window.location.href = """);
                                                                Write(Url.Action("Index", "Home"));

WriteLiteral(@""";
                                            //TODO: fechar esta janela? e refrescar a grid na anterior (callback da naterior ao abrir esta)?

                                        } else {
                                            //TODO: dependendo do erro, se falha na auth ou no processo de verificação posterior
                                            //podemos permitir submeter de novo, mantendo a janela aberta com os campos preenchidos e o botão ativo?
                                            //ou fechamos sempre e que preencha a email de novo se foi falha?
                                            quabelor.showAlertError(result.Message);
                                        }
                                    })
                                    .always(function () {

                                    })

                            }
                                </script>
");

                            }

WriteLiteral("                        </fieldset>\r\n                    </form>\r\n                 " +
"   \r\n                    <p");

WriteLiteral(" class=\"direitos\"");

WriteLiteral(">\r\n                        Fornecedor Exemplo - Sistemas de Informação © 2024 Todos os direitos reserva" +
"dos\r\n                    </p>\r\n\r\n                </div>\r\n\r\n            </div>\r\n\r\n            <img");

WriteLiteral(" class=\"img-responsive\"");

WriteLiteral(" id=\"img-businessMan\"");

WriteAttribute("src", Tuple.Create(" src=\"", 11260), Tuple.Create("\"", 11314)
, Tuple.Create(Tuple.Create("", 11266), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Gestor/Business/businessMan.png")
, 11266), false)
);

WriteLiteral(" />\r\n\r\n        </div>\r\n\r\n\r\n");

         if (SIGE.Business.Data.DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa ) {

WriteLiteral("            <div");

WriteLiteral(" class=\"footer-center-container\"");

WriteLiteral(" style=\'margin:30px;\'");

WriteLiteral(">\r\n\r\n                <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://suporte.fornecedor-um.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">suporte.fornecedor-um.example</a></p>\r\n\r\n                <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral(" style=\"font-weight: bold\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://www.fornecedor-um.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral("><b>www.fornecedor-um.example</b></a></p>\r\n\r\n                <img");

WriteLiteral(" class=\"img-responsive\"");

WriteLiteral(" style=\"height: 6vh\"");

WriteAttribute("src", Tuple.Create(" src=\"", 11929), Tuple.Create("\"", 11969)
, Tuple.Create(Tuple.Create("", 11935), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/microIconLogo.svg")
, 11935), false)
);

WriteLiteral(" />\r\n\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"footer-center-container-small\"");

WriteLiteral(">\r\n\r\n                <div");

WriteLiteral(" class=\"footer-container-small\"");

WriteLiteral(">\r\n\r\n                    <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://apoio.fornecedor-dois.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">apoio.fornecedor-dois.example</a></p>\r\n\r\n                    <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral(" style=\"font-weight: bold\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://www.fornecedor-um.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral("><b>www.fornecedor-um.example</b></a></p>\r\n\r\n                </div>\r\n\r\n                <img");

WriteLiteral(" class=\"img-responsive img-logo\"");

WriteLiteral(" style=\"height: 6vh\"");

WriteAttribute("src", Tuple.Create(" src=\"", 12527), Tuple.Create("\"", 12567)
, Tuple.Create(Tuple.Create("", 12533), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/microIconLogo.svg")
, 12533), false)
);

WriteLiteral(" />\r\n\r\n            </div>\r\n");

        } else
        {

WriteLiteral("            <div");

WriteLiteral(" class=\"footer-center-container\"");

WriteLiteral(" style=\'margin:30px;\'");

WriteLiteral(">\r\n\r\n                <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://apoio.fornecedor-dois.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">apoio.fornecedor-dois.example</a></p>\r\n\r\n                <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral(" style=\"font-weight: bold\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://www.fornecedor-dois.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral("><b>www.fornecedor-dois.example</b></a></p>\r\n\r\n                <img");

WriteLiteral(" class=\"img-responsive\"");

WriteLiteral(" style=\"height: 4vh\"");

WriteAttribute("src", Tuple.Create(" src=\"", 13085), Tuple.Create("\"", 13128)
, Tuple.Create(Tuple.Create("", 13091), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Logo_Inovar_hrzt.svg")
, 13091), false)
);

WriteLiteral(" />\r\n\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"footer-center-container-small\"");

WriteLiteral(">\r\n\r\n                <div");

WriteLiteral(" class=\"footer-container-small\"");

WriteLiteral(">\r\n\r\n                    <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://apoio.fornecedor-dois.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">apoio.fornecedor-dois.example</a></p>\r\n\r\n                    <p");

WriteLiteral(" class=\"footer-center-container-text\"");

WriteLiteral(" style=\"font-weight: bold\"");

WriteLiteral("><a");

WriteLiteral(" href=\"https://www.fornecedor-dois.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral("><b>www.fornecedor-dois.example</b></a></p>\r\n\r\n                </div>\r\n\r\n                <img");

WriteLiteral(" class=\"img-responsive img-logo\"");

WriteLiteral(" style=\"height: 4vh\"");

WriteAttribute("src", Tuple.Create(" src=\"", 13696), Tuple.Create("\"", 13739)
, Tuple.Create(Tuple.Create("", 13702), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Logo_Inovar_hrzt.svg")
, 13702), false)
);

WriteLiteral(" />\r\n\r\n            </div>\r\n");

        }

WriteLiteral("    </div>\r\n\r\n</div>\r\n\r\n");

WriteLiteral("<style>\r\n    a {\r\n        text-decoration: none;\r\n        color: #4B4A4E;\r\n    }\r\n\r\n    .d" +
"ireitos {\r\n        width: 311px;\r\n        height: 11px;\r\n        text-align" +
": left;\r\n        font-size: 9px;\r\n        font: Open Sans, Regular;\r\n        le" +
"tter-spacing: 0.1px;\r\n        color: #9A9A9A;\r\n        opacity: 1;\r\n        mar" +
"gin-left: 5vh;\r\n        margin-top: 2vh;\r\n    }\r\n\r\n    .card-login-container-se" +
"lector {\r\n        height: 100vh;\r\n        width: 100vw;\r\n        background:" +
" #E3F0F5;\r\n        display: flex;\r\n        justify-content: center;\r\n        a" +
"lign-items: center;\r\n        flex-direction: column;\r\n    }\r\n\r\n    .login-co" +
"ntainer {\r\n        width: 392px;\r\n        background: #FFFFFF;\r\n        max-h" +
"eight: 530px;\r\n        margin: 0;\r\n        border-radius: 22px;\r\n        opaci" +
"ty: 1;\r\n        z-index: 1;\r\n        margin-right: -45px;\r\n        margin-top" +
": 20px;\r\n        margin-bottom: 20px;\r\n        display: flex;\r\n        flex-di" +
"rection: column;\r\n        padding: 20px 0px;\r\n        height: 55vh;\r\n    }\r\n\r\n " +
"   .content-center-container {\r\n        display: flex;\r\n        align-item" +
"s: center;\r\n        justify-content: center;\r\n        flex-direction: row;\r\n" +
"    }\r\n\r\n    .main-container {\r\n        height: 100%;\r\n        width: auto;\r" +
"\n        display: flex;\r\n        align-items: center;\r\n        justify-content" +
": center;\r\n        flex-direction: column;\r\n    }\r\n\r\n    .footer-center-containe" +
"r {\r\n        display: flex;\r\n        justify-content: space-between;\r\n       " +
" align-items: center;\r\n        margin-top: 10px;\r\n        width: 100%;\r\n    }" +
"\r\n\r\n    .footer-center-container-small {\r\n        display: flex;\r\n        ju" +
"stify-content: space-between;\r\n        align-items: center;\r\n        margin: " +
"10px;\r\n    }\r\n\r\n    .footer-center-container-text {\r\n        text-align: lef" +
"t;\r\n        letter-spacing: 0.11px;\r\n        color: #2B2B2B;\r\n        font-siz" +
"e: 11px;\r\n        font: Open Sans, Semibold;\r\n    }\r\n\r\n    .logo-login-contain" +
"er {\r\n        display: flex;\r\n        flex-direction: column;\r\n    }\r\n\r\n    #i" +
"mageLogo {\r\n        max-width: 230px;\r\n        max-height: 60px;\r\n        hei" +
"ght: 10vh;\r\n    }\r\n\r\n    .recaptcha-center {\r\n        display: flex;\r\n     " +
"   justify-content: center;\r\n    }\r\n\r\n    #UserName {\r\n        margin: 0 !im" +
"portant;\r\n    }\r\n\r\n    #Pin {\r\n        margin: 0 !important;\r\n        wid" +
"th: 300px !important;\r\n    }\r\n\r\n    #CardNumber {\r\n        margin: 0 !importa" +
"nt;\r\n        width: 300px !important;\r\n    }\r\n\r\n    #versionName {\r\n        fo" +
"nt-family: Arial;\r\n        font-style: normal;\r\n        font-weight: normal;\r" +
"\n        font-size: 10px;\r\n        line-height: 11px;\r\n        color: #666666;" +
"\r\n        margin-top: 5px;\r\n    }\r\n\r\n    #img-businessMan {\r\n        max-widt" +
"h: 634px;\r\n        max-height: 620px;\r\n        height: 60vh;\r\n        width: 6" +
"0vh;\r\n        border-radius: 22px;\r\n    }\r\n\r\n    .valnotra-business-logo-contain" +
"er {\r\n        display: flex;\r\n        flex-direction: column;\r\n        align-i" +
"tems: end;\r\n        margin-top: -20%;\r\n        margin-right: 8%;\r\n    }\r\n\r\n    " +
".footer-container-small {\r\n        display: flex;\r\n        flex-direction: co" +
"lumn;\r\n        align-items: flex-start;\r\n        margin-right: 45px;\r\n    }\r\n\r\n  " +
"  ");

WriteLiteral("@media(min-width: 385px) {\r\n        .footer-center-container {\r\n        " +
"    display: flex;\r\n        }\r\n\r\n        .footer-center-container-small {\r\n   " +
"         display: none;\r\n        }\r\n    }\r\n\r\n    ");

WriteLiteral("@media (max-width: 385px) {\r\n        .footer-center-container {\r\n            d" +
"isplay: none;\r\n        }\r\n\r\n        .footer-center-container-small {\r\n          " +
"  display: flex;\r\n        }\r\n\r\n        .login-container {\r\n            width: 9" +
"0vw;\r\n        }\r\n\r\n        #CardNumber {\r\n            width: 232px !important;\r\n" +
"        }\r\n\r\n        #Pin {\r\n            width: 232px !important;\r\n        }\r\n\r\n " +
"       .direitos {\r\n            width: 60vw !important;\r\n        }\r\n\r\n        .im" +
"g-logo {\r\n            width: 152px;\r\n        }\r\n    }\r\n\r\n   ");

WriteLiteral("@media (max-width: 768px) {\r\n        #img-businessMan {\r\n            display: none;" +
"\r\n        }\r\n\r\n        .main-container {\r\n            width: 100%;\r\n        }" +
"\r\n\r\n        .valnotra-business-logo-container {\r\n            margin-top: 0px;\r\n " +
"           margin-right: 0px;\r\n        }\r\n\r\n        .logo-login-container {\r\n   " +
"         align-items: center;\r\n        }\r\n\r\n        .login-container {\r\n         " +
"   margin-bottom: 0px;\r\n            margin-right: 0px;\r\n        }\r\n\r\n        .fo" +
"oter-center-container {\r\n            width: 100%;\r\n            justify-content:" +
" space-around;\r\n            margin-top: 10px;\r\n        }\r\n\r\n    }\r\n\r\n    .showK" +
"eyboard {\r\n        /*background-image: url(/JalroDex/Content/icons/POS/editar" +
"_POS_business.svg) !important;*/\r\n        background-color: #27B5EE !important" +
";\r\n        background-size: 25px !important;\r\n        background-position: " +
"center;\r\n        width: 43px !important;\r\n        height: 43px !important;\r\n " +
"       background-repeat: no-repeat;\r\n        margin-left: 0px !important;\r\n    " +
"    border: none !important;\r\n        font-size: 14px;\r\n        border-radius: " +
"10px; \r\n\r\n    }\r\n\r\n</style>\r\n\r\n\r\n");

WriteLiteral(@"<script>

    var keyboardOpen = false;

    var keyboardInputs = [""#CardNumber"", ""#UserName"", ""#Pin""];

    function showKeyboardAction() {

        if (keyboardOpen) {
            destroyKeyboards();
        }
        else {
            createKeyboards();
        }

        keyboardOpen = !keyboardOpen;
    }

    function createKeyboards() {
        quabelor.keyboard.fullKeyboardWithoutBtnMultiple(keyboardInputs, true, true);

    }


    function destroyKeyboards() {
        quabelor.keyboard.closeAndDestroyAll(keyboardInputs);
    }


</script>");

        }
    }
}
#pragma warning restore 1591
