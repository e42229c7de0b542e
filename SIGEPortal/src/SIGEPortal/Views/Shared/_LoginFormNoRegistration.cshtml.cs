#pragma warning disable 1591

namespace SIGEPortal.Views.Shared
{
    #line 1 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 5 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 6 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using QuabeLor.Core.Utils;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 8 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 9 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    
    #line 12 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    
    #line 13 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using QuabeLor.Core;
    
    #line default
    #line hidden
    
    #line 14 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using QuabeLor.Pages;
    
    #line default
    #line hidden
    
    #line 15 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    using QuabeLor.Pages.ReCaptcha;
    
    #line 19 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    #line 20 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 21 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGE.Pages;
    
    #line default
    #line hidden
    
    #line 22 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 24 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGEPortal.Controllers;
    
    #line default
    #line hidden
    
    #line 27 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 28 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGEPortal.Models;
    
    #line default
    #line hidden
    
    #line 29 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Net.Http;
    
    #line default
    #line hidden
    
    #line 30 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 31 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGE.Business.Enums;
    
    #line default
    #line hidden
    
    #line 32 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using SIGE.Business.QRCode;
    
    #line default
    #line hidden
    
    #line 33 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 34 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using Microsoft.AspNet.SignalR;
    
    #line default
    #line hidden
    
    #line 35 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 36 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 37 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.Http;
    
    #line default
    #line hidden
    
    #line 38 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Drawing.Printing;
    
    #line default
    #line hidden
    
    #line 39 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 40 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 41 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Transactions;
    
    #line default
    #line hidden
    
    #line 42 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.ComponentModel.Composition;
    
    #line default
    #line hidden
    
    #line 43 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 44 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 45 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Web.Security.AntiXss;
    
    #line default
    #line hidden
    
    #line 46 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 47 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 48 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 49 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 50 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 51 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 52 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 53 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 54 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 55 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 56 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Linq.Expressions;
    
    #line default
    #line hidden
    
    #line 57 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 58 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 59 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 60 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 61 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 62 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 63 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 64 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 65 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 66 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 67 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    
    #line 68 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Security.Claims;
    
    #line default
    #line hidden
    
    #line 69 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Security.Principal;
    
    #line default
    #line hidden
    
    #line 70 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    using System.Security.Permissions;
    
    #line default
    #line hidden
    
    #line 71 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_LoginFormNoRegistration.cshtml")]
    public class _LoginFormNoRegistration : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPortal.Models.LoginModel>
    {

public override void Execute()
{

WriteLiteral("\r\n");

	string actionName = ViewData["actionName"] != null ? (string)ViewData["actionName"] : "Login";
	string controllerName = ViewData["controllerName"] != null ? (string)ViewData["controllerName"] : "Account";
	var isValnotraExt = SIGE.Business.Apps.App.Parametros.Gerais.UsaAutenticacaoLDAP;
	var showQRCodeSIGE = SIGE.Business.Apps.App.Parametros.Gerais.QRCodeValnotraSIGE;

	#line default
	#line hidden

	
	#line 75 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
	bool recaptcha = ViewBag.ShowReCaptcha ?? false;
	var recaptchakey = (string) ViewBag.ReCaptchaKey;
	var returnUrl = Url.Content("~/Apps/" + controllerName + "/" + actionName + "?returnUrl=" + ViewBag.ReturnUrl);

	var uniqueLoginAppId = Guid.NewGuid().ToString("N");
	var qrCodeData = DOLicenca.SysID() + "_" + uniqueLoginAppId;
	var imageBase64 = new QRCodeLoginApp(QRCodeTipos.Login, null, qrCodeData).GenerateBase64ToImageSrc();

	#line default
	#line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var quabelor = quabelor || {};\r\n    quabelor.signalr = quabelor.signalr || {};\r" +
"\n\r\nquabelor.signalr.joinGroupsSignalR = function () {\r\n        quabelor.hardware." +
"joinGroupLogin();\r\n        quabelor.hardware.joinGroupLoginApp(\'");

	
	#line 110 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
   Write(uniqueLoginAppId);

	
	#line default
	#line hidden
WriteLiteral("\');\r\n    }\r\n</script>\r\n\r\n\r\n");

WriteLiteral(@"
<div class=""card-login-container-selector"" style=""display: flex; height: 100vh; flex-direction: column; background: #FFFFFF;"">

<div style=""display: flex; flex: 3; justify-content: center; align-items: center;"">
    <div class=""col-md-4""></div>
    <div class=""col-md-4"" style=""display: flex; flex-direction: column;"">
        <div style=""display: flex; flex-direction: column; margin-bottom: 1.5em;"">
            <img class=""img-responsive""");

WriteAttribute("src", Tuple.Create(" src=\"", 1905), Tuple.Create("\"", 1951)
, Tuple.Create(Tuple.Create("", 1911), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Logo_DalraBex_cor.svg")
, 1911), false)
);

WriteLiteral(" style=\"width: 306px; height: 79px;\"");

WriteLiteral(" />\r\n            <span");

WriteLiteral(" style=\"font-family: Arial; font-style: normal; font-weight: normal; font-size: 10px" +
"; line-height: 11px; color: #666666; margin-top: -15px; text-align: left;\"");

WriteLiteral(">\r\n                v.");

	
	#line 116 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
            Write(typeof(AdministrationController).Assembly.GetName().Version.ToString());

	
	#line default
	#line hidden
WriteLiteral("\r\n            </span>\r\n        </div>\r\n        <span");

WriteLiteral(" style=\"font-family: Arial; font-style: normal; font-weight: bold; font-size: 13px;" +
" line-height: 15px; text-align: left;\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

	
	#line 119 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
       Write(SIGE.Pages.AppManager.NomeCliente());

	
	#line default
	#line hidden
WriteLiteral("\r\n        </span>\r\n        <form");

WriteAttribute("action", Tuple.Create(" action=\"", 2539), Tuple.Create("\"", 2552)
, Tuple.Create(Tuple.Create("", 2548), Tuple.Create<System.Object, System.Int32>(returnUrl
, 2548), false)
);

WriteLiteral(" method=\"post\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("            ");

	
	#line 122 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
       Write(Html.AntiForgeryToken());

	
	#line default
	#line hidden
WriteLiteral("\r\n\r\n            <fieldset");

WriteLiteral(" id=\"login-form-list-items\"");

WriteLiteral(">\r\n                <ol");

WriteLiteral(" style=\"display: flex; flex-direction: column; align-items: baseline;\"");

WriteLiteral(">\r\n                    <li>\r\n                        <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

	
	#line 126 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.ValidationSummary(true));

	
	#line default
	#line hidden
WriteLiteral("\r\n                        </div>\r\n                    </li>\r\n\r\n                  " +
"  <li>\r\n");

	
	#line 129 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                        

	
	#line default
	#line hidden
	
	#line 129 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                         if (!isValnotraExt)
                        {

	
	#line default
	#line hidden
	
	#line 131 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.LabelFor(m => m.CardNumber));

	
	#line default
	#line hidden
	
	#line 131 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                              

	
	#line default
	#line hidden
	
	#line 132 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.TextBoxFor(m => m.CardNumber, new { @class = "k-textbox", placeholder = MioResources.Strings.N_cartao, style = "width: 304px; height: 40px; border: 1px solid #C4C4C4; box-sizing: border-box; border-radius: 0;" }));

	
	#line default
	#line hidden
	
	#line 132 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                                                                                                                                                                                                       

	
	#line default
	#line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"margin: 0.5em auto;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

	
	#line 134 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                               Write(Html.ValidationMessageFor(m => m.CardNumber));

	
	#line default
	#line hidden
WriteLiteral("\r\n                                </div>\r\n");

	
	#line 136 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                        }
                        else
                        {

	
	#line default
	#line hidden
	
	#line 139 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.LabelFor(m => m.UserName));

	
	#line default
	#line hidden
	
	#line 139 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                         

	
	#line default
	#line hidden
	
	#line 140 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.TextBoxFor(m => m.UserName, new {  @class = "k-textbox", placeholder = MioResources.Strings.Login, style = "width: 304px; height: 40px; border: 1px solid #C4C4C4; box-sizing: border-box; border-radius: 0;" }));

	
	#line default
	#line hidden
	
	#line 140 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                                                                                                                                                                                       

	
	#line default
	#line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"margin: 0.5em auto;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

	
	#line 142 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                               Write(Html.ValidationMessageFor(m => m.UserName));

	
	#line default
	#line hidden
WriteLiteral("\r\n                                </div>\r\n");

	
	#line 144 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                        }

	
	#line default
	#line hidden
WriteLiteral("\r\n                    </li>\r\n\r\n                    <li>\r\n");

WriteLiteral("                        ");

	
	#line 148 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                   Write(Html.LabelFor(m => m.Pin));

	
	#line default
	#line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

	
	#line 149 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                   Write(Html.PasswordFor(m => m.Pin, new {  @class = "k-textbox", placeholder = MioResources.Strings.Senha, style = "width: 304px; height: 40px; border: 1px solid #C4C4C4; box-sizing: border-box; border-radius: 0;" }));

	
	#line default
	#line hidden
WriteLiteral("\r\n                        <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(" style=\"margin: 0.7em auto;\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

	
	#line 151 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.ValidationMessageFor(m => m.Pin));

	
	#line default
	#line hidden
WriteLiteral("\r\n                        </div>\r\n                    </li>\r\n\r\n");

	
	#line 155 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                     if (HttpContext.Current.Items["Licenca"] != null)
                    {

	
	#line default
	#line hidden
WriteLiteral("                        <li");

WriteLiteral(" class=\"enter-horizontal bold\"");

WriteLiteral(">");

	
	#line 157 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                Write((string)HttpContext.Current.Items["Licenca"]);

	
	#line default
	#line hidden
WriteLiteral("</li>\r\n");

	
	#line 158 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                    }

	
	#line default
	#line hidden
WriteLiteral("\r\n");

	
	#line 160 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                     if (DOEntidade.GetAll().Count > 1 && (long) ConfigUtils.GetValue<long>("DefaultEntidade", 0L) == 0L)
                    {

	
	#line default
	#line hidden
WriteLiteral("                        <li");

WriteLiteral(" style=\"width: 304px; display: flex; flex-direction: column;\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

	
	#line 162 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.LabelFor(m => m.EntidadeID));

	
	#line default
	#line hidden
WriteLiteral("\r\n");

WriteLiteral("                            ");

	
	#line 163 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                       Write(Html.Kendo().DropDownListFor(m => m.EntidadeID).BindTo(new SelectList(DOEntidade.GetEntidadesLogin(), "ID", "Name")).HtmlAttributes(new { style = "margin: 1rem 0 1rem 0; width: 100%;" }).Value(DOEntidade.GetEntidadePorDefeito().ToString()));

	
	#line default
	#line hidden
WriteLiteral("\r\n                            <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

	
	#line 165 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                           Write(Html.ValidationMessageFor(m => m.EntidadeID));

	
	#line default
	#line hidden
WriteLiteral("\r\n                            </div>\r\n                        </li>\r\n");

	
	#line 168 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                    }

	
	#line default
	#line hidden
WriteLiteral("                </ol>\r\n\r\n");

	
	#line 171 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                 if (recaptcha)
                {

	
	#line default
	#line hidden
WriteLiteral("                    <ol>\r\n                        <li>\r\n                            <d" +
"iv");

WriteLiteral(" class=\"recaptcha-center\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

	
	#line 174 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                           Write(Html.Recaptcha(recaptchakey, CaptchaTheme.Light, CaptchaType.Picture, "", ""));

	
	#line default
	#line hidden
WriteLiteral("\r\n\r\n                                <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");

	
	#line 177 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                               Write(Html.ValidationMessage("ReCaptcha"));

	
	#line default
	#line hidden
WriteLiteral("\r\n                                </div>\r\n\r\n\r\n                            </div" +
">\r\n                        </li>\r\n                    </ol>\r\n");

	
	#line 183 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                }

	
	#line default
	#line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" style=\"display: flex; flex-direction: column; justify-content: flex-start;\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(" style=\"margin: 0px !important;\"");

WriteLiteral(">\r\n\r\n                    <input");

WriteLiteral(" id=\"login-input-submit\"");

WriteLiteral(" style=\" background: #90B404; font-family: Arial; font-style: normal; font-weight" +
": bold; font-size: 16px; line-height: 24px; color: #FFFFFF; width: 91px; height:" +
" 43px; margin-left: 0; margin-top: 0;\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" type=\"submit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7316), Tuple.Create("\"", 7358)
, Tuple.Create(Tuple.Create("", 7324), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Entrar)
, 7324), false)
);

WriteLiteral(" />\r\n");

	
	#line 191 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                     if (showQRCodeSIGE)
                    {

	
	#line default
	#line hidden
WriteLiteral("                        <input");

WriteLiteral(" id=\"btnQRCode\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"showLoginApp()\"");

WriteLiteral(" />\r\n");

	
	#line 193 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                    }

	
	#line default
	#line hidden
WriteLiteral("                    <button");

WriteLiteral(" id=\"b1\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"showKeyboard k-button\"");

WriteLiteral(" onclick=\"showKeyboardAction()\"");

WriteLiteral("></button>\r\n");

	
	#line 195 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                     if (SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoAtivo)
                    {

	
	#line default
	#line hidden
WriteLiteral("                        <button");

WriteLiteral(" type=\"button\" onclick=\"amaLogin()\"");

WriteLiteral(" style=\" background: #90B404; font-family: Arial; font-style: normal; font-weight" +
": bold; font-size: 21px; line-height: 24px; color: #FFFFFF; width: 43px; height:" +
" 43px; margin-left: 0; margin-top: 0;\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" id=\"btnAMA\"");

WriteLiteral(" value=\"AMA\"");

WriteLiteral(" />\r\n");

WriteLiteral(@"                        <script>

                            window.addEventListener(""message"", onMessage, true);

                            function onMessage(event) {
                                if (event.data.message !== undefined) {
                                    console.log(event.data.message)
                                    oAuthCallback(event.data.message);

                                    window.removeEventListener(""message"", onMessage, true);
                                }
                            }


                            var amaAuthWindow = null;
                            function amaLogin() {
                                var param = { ""clientId"": """);

	
	#line 212 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                    Write(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoClientID);

	
	#line default
	#line hidden
WriteLiteral("\", \"redirectUrl\": \"");

	
	#line 212 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                                                                                 Write(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoURL);

	
	#line default
	#line hidden
WriteLiteral("/Auth/Result\", \"scope\": [\"http://interop.gov.pt/MDC/Cidadao/NIF\"] };\r\n            " +
"                    amaAuthWindow = quabelor.Window.open(\'POST\', \'");

	
	#line 213 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                                  Write(SIGE.Business.Apps.App.Parametros.Gerais.AMAAutenticacaoURL);

	
	#line default
	#line hidden
WriteLiteral("/Auth/Login\', param, \'_blank\');\r\n                            }\r\n\r\n                   " +
"         function oAuthCallback(resp) {\r\n                                console.lo" +
"g(\"oAuthCallback\");\r\n\r\n                                if (amaAuthWindow)\r\n        " +
"                            amaAuthWindow.close();\r\n\r\n\r\n                           " +
" //loading(\"A verificar criação de conta. Pode ser um processo demorado, po" +
"r favor aguarde.\");\r\n                                var entidade = \'\';\r\n          " +
"                      var entidadeDrop = $(\"#EntidadeID\").data(\"kendoDropDownLis" +
"t\");\r\n                                if (entidadeDrop == null) {\r\n                " +
"                    entidade = ");

	
	#line 224 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                           Write(SIGE.Business.Apps.App.GetEntidadeID());

	
	#line default
	#line hidden
WriteLiteral(";\r\n                                } else {\r\n                                " +
"    entidade = entidadeDrop.value();\r\n                                }\r\n\r\n     " +
"                           var dataToSend = { dados: resp, returnUrl: \'");

	
	#line 228 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                                        Write(HttpUtility.JavaScriptStringEncode((string) ViewBag.ReturnUrl));

	
	#line default
	#line hidden
WriteLiteral("\', entity: entidade };\r\n\r\n                                quabelor.ajax.nonBlo" +
"ckCall(\"");

	
	#line 230 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                   Write(Url.Action("VerificaAMA", "Account"));

	
	#line default
	#line hidden
WriteLiteral(@""", dataToSend, { type: ""POST"" })
                                    .done(function (result) {
                                        if (result.Ok) {

                                            window.location.href = """);

	
	#line 234 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                                                               Write(Url.Action("Index", "Home"));

	
	#line default
	#line hidden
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

	
	#line 252 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                    }

	
	#line default
	#line hidden
WriteLiteral("                </div>\r\n\r\n");

	
	#line 255 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                 if (DOConfigEmailServer.GetDefault() != null)
                {

	
	#line default
	#line hidden
WriteLiteral("                    <input");

WriteLiteral(" id=\"login-input-submit\"");

WriteLiteral(" onclick=\"recuperarPasswordWindow()\"");

WriteLiteral(" style=\" background: #90B404; font-family: Arial; font-style: normal; font-size: 1" +
"6px; line-height: 24px; color: #FFFFFF; width: 304px; height: 43px; margin-left:" +
" 0; margin-top: 5px;\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Recuperar password\"");

WriteLiteral(" />\r\n");

	
	#line 257 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
                }

	
	#line default
	#line hidden
WriteLiteral("\r\n            </div>\r\n\r\n            </fieldset>\r\n\r\n            <div");

WriteLiteral(" id=\"loginAppContainer\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"col-md-12\"");

WriteLiteral(" style=\"display: flex; justify-content: end; padding: 0; height: 25px; z-index: 1" +
"0000; \"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" style=\"margin: 5px; display: flex; cursor: pointer;\"");

WriteLiteral(" onclick=\"hideLoginApp()\"");

WriteLiteral(@">
                        <span class=""k-icon k-i-close"">Close</span>
                    </div>
                </div>
                <div class=""col-md-12"" style=""display: flex; height: calc(100% - 15px); align-items: center; margin-top: -10px;"">
                    <img");

WriteAttribute("src", Tuple.Create(" src=\"", 12531), Tuple.Create("\"", 12550)
, Tuple.Create(Tuple.Create("", 12537), Tuple.Create<System.Object, System.Int32>(imageBase64
, 12537), false)
);

WriteLiteral(" style=\"height: 150px; width: auto; border: 1px solid black; margin-left: 20px; ma" +
"rgin-bottom: 15px;\"");

WriteLiteral(" />\r\n                    <div");

WriteLiteral(" style=\"height: 105px; display: flex; flex-direction: column; margin-left: 35px; m" +
"argin-top: -15px;\"");

WriteLiteral(">\r\n                        <h5");

WriteLiteral(" style=\"font-weight: bold; margin-top: 0; margin-bottom: auto;\"");

WriteLiteral(">Faça login com a App</h5>\r\n\r\n                        <div>\r\n                   " +
"         <div");

WriteLiteral(" style=\"margin-bottom: 10px;\"");

WriteLiteral(">1. Abra a App ValnotraSige no seu telemóvel</div>\r\n                           " +
" <div");

WriteLiteral(" style=\"margin-bottom: 10px;\"");

WriteLiteral(">2. Clique no botão USAR CARTÃO QRcode</div>\r\n                            <di" +
"v>3. Faça a leitura do QRcode aqui apresentado</div>\r\n                        </div>" +
"\r\n                    </div>\r\n                </div>\r\n            </div>\r\n       " +
" </form>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"col-md-4\"");

WriteLiteral(">\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"row d-none d-md-flex\"");

WriteLiteral(" style=\"display: flex; flex: 0.85; justify-content: center; align-items: flex-en" +
"d; margin: 0\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-md-4\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" class=\"col-md-4\"");

WriteLiteral(" style=\"display: flex; justify-content: flex-end;\"");

WriteLiteral(">\r\n        <img");

WriteLiteral(" class=\"img-responsive\"");

WriteLiteral(" id=\"img-alunos-livros\"");

WriteLiteral(" style=\"padding-left: 100px;\"");

WriteAttribute("src", Tuple.Create(" src=\"", 13750), Tuple.Create("\"", 13838)
, Tuple.Create(Tuple.Create("", 13756), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/school-colleagues-looking-through-books-together_adobespark")
, 13756), false)
, Tuple.Create(Tuple.Create(" ", 13832), Tuple.Create("1.png", 13833), true)
);

WriteLiteral(" />\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"col-md-4\"");

WriteLiteral("></div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" style=\"background: #34495E; flex: 0.9; display: flex; justify-content: center; al" +
"ign-items: center;\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

	
	#line 296 "C:\Users\builder\SIGEPortal\Views\Shared\_LoginFormNoRegistration.cshtml"
Write(Html.Partial("_Footer"));

	
	#line default
	#line hidden
WriteLiteral("\r\n</div>\r\n\r\n</div>\r\n\r\n\r\n\r\n<style>\r\n    .recaptcha-center {\r\n        display: flex;\r\n" +
"        justify-content: center;\r\n        margin: 0 !important;\r\n    }\r\n\r\n    #Use" +
"rName {\r\n        margin: 0 !important;\r\n    }\r\n\r\n    #Pin {\r\n        margin: 0 !im" +
"portant;\r\n    }\r\n\r\n    #CardNumber {\r\n        margin: 0 !important;\r\n    }\r\n\r\n   " +
" #img-alunos-livros {\r\n        height: auto !important;\r\n    }\r\n\r\n    ");

WriteLiteral("@media (max-width: 1366px) {\r\n        #img-alunos-livros {\r\n            height:" +
" 150px !important;\r\n        }\r\n    }\r\n\r\n    .showKeyboard {\r\n        /*backgrou" +
"nd-image: url(/JalroDex/Content/icons/POS/editar_POS_business.svg) !important;*" +
"/\r\n        background-color: #90B404 !important;\r\n        background-size: 25p" +
"x !important;\r\n        background-position: center;\r\n        width: 43px !impo" +
"rtant;\r\n        height: 43px !important;\r\n        background-repeat: no-repeat" +
";\r\n        margin-left: 121px;\r\n        border: none !important;\r\n    }\r\n\r\n</styl" +
"e>\r\n\r\n<script>\r\n\r\n    var keyboardOpen = false;\r\n\r\n    var keyboardInputs = [\"#Ca" +
"rdNumber\", \"#UserName\", \"#Pin\"];\r\n\r\n    function showKeyboardAction() {\r\n\r\n      " +
"  if (keyboardOpen) {\r\n            destroyKeyboards();\r\n        }\r\n        else" +
"\r\n        {\r\n        createKeyboards();\r\n        }\r\n\r\n        keyboardOpen = !ke" +
"yboardOpen;\r\n    }\r\n\r\n    function createKeyboards() {\r\n        quabelor.keyboard.f" +
"ullKeyboardWithoutBtnMultiple(keyboardInputs, true, true);\r\n    }\r\n\r\n    function " +
"destroyKeyboards() {\r\n        quabelor.keyboard.closeAndDestroyAll(keyboardInputs" +
");\r\n    }\r\n\r\n\r\n    function showLoginApp() {\r\n        $(\"#login-form-list-items\"" +
").hide();\r\n        $(\"#loginAppContainer\").show();\r\n    }\r\n\r\n    function hideLogin" +
"App() {\r\n        $(\"#loginAppContainer\").hide();\r\n        $(\"#login-form-list-items" +
"\").show();\r\n    }\r\n\r\n    function recuperarPasswordWindow() {\r\n         quabelor" +
".widget.showWindowAjaxPartialView({\r\n            windowId: \"recuperar-password-wi" +
"ndow\",\r\n            windowTitle: \"Recuperar password\",\r\n            width: \"100%\"" +
",\r\n            minWidth: 300,\r\n            maxWidth: 500,\r\n            controller: " +
"\'Account\',\r\n             action: \'RecuperarPasswordWindow\'\r\n        });\r\n    }\r\n" +
"</script>");

}
    }
}
#pragma warning restore 1591
