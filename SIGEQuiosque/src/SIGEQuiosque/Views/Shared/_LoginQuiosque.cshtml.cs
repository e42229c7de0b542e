#pragma warning disable 1591

namespace SIGEQuiosque.Views.Shared
{
    #line 2 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Extensions;

    #line 3 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
    using QuabeLor.Pages.MVC.Views;

    #line default
    #line hidden
    using QuabeLor.Pages.Resources;

    #line 4 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
    using SIGE.Business.Apps;

    #line default
    #line hidden
    using SIGE.Business.Data;

    #line 5 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
    using SIGE.Pages;

    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_LoginQuiosque.cshtml")]
    public class _LoginQuiosque : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
    {
        public _LoginQuiosque()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-login-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-login-page-container\"></div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-login-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div id=\"quiosque-login\">\r\n        <table cellspacing=\"0\" class=\"border-none mai" +
"n\">\r\n            <tr>\r\n                <td class=\"logo-title background-green\"" +
" colspan=\"2\" rowspan=\"2\">\r\n                    <p>\r\n\r\n                        <img" +
" src=\"");

            
            #line 17 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                           Write(Url.Content("~/Content/images/valnotra_sige_white.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" class=\"app-logo\" />\r\n                    </p>\r\n                </td>\r\n       " +
"         <td class=\"background-none\"></td>\r\n                <td class=\"background-none" +
"\"></td>\r\n                <td class=\"background-none\"></td>\r\n                <td cla" +
"ss=\"background-none\"></td>\r\n            </tr>\r\n            <tr>\r\n                <" +
"td class=\"pin-box background-brown\" colspan=\"2\">\r\n                    <p>\r\n");

WriteLiteral("                        ");

            
            #line 30 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                   Write(MvcExtensions.Raw(MioResources.Strings.Introduza_o_PIN));

            
            #line default
            #line hidden
WriteLiteral(":<br />\r\n                        <input type=\"password\" maxlength=\"");

            
            #line 31 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                     Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"loginBox\" />\r\n                    </p>\r\n                </td>\r\n" +
"                <td class=\"background-none keypad\" colspan=\"2\" rowspan=\"3\">\r\n      " +
"              <table class=\"keypad\" cellspacing=\"0\">\r\n                        <" +
"tr>\r\n                            <td class=\"background-none button-box\">\r\n        " +
"                        <button class=\"background-brown key\">1</button>\r\n         " +
"                   </td>\r\n                            <td class=\"background-none but" +
"ton-box\">\r\n                                <button class=\"background-brown key\">2</b" +
"utton>\r\n                            </td>\r\n                            <td class=\"b" +
"ackground-none button-box\">\r\n                                <button class=\"backgroun" +
"d-brown key\">3</button>\r\n                            </td>\r\n                        " +
"</tr>\r\n                        <tr>\r\n                            <td class=\"background" +
"-none button-box\">\r\n                                <button class=\"background-brown key" +
"\">4</button>\r\n                            </td>\r\n                            <td cla" +
"ss=\"background-none button-box\">\r\n                                <button class=\"bac" +
"kground-brown key\">5</button>\r\n                            </td>\r\n                 " +
"           <td class=\"background-none button-box\">\r\n                              " +
"  <button class=\"background-brown key\">6</button>\r\n                            </td" +
">\r\n                        </tr>\r\n                        <tr>\r\n                   " +
"         <td class=\"background-none button-box\">\r\n                                <b" +
"utton class=\"background-brown key\">7</button>\r\n                            </td>\r\n " +
"                           <td class=\"background-none button-box\">\r\n               " +
"                 <button class=\"background-brown key\">8</button>\r\n                  " +
"          </td>\r\n                            <td class=\"background-none button-box\"" +
">\r\n                                <button class=\"background-brown key\">9</button>\r" +
"\n                            </td>\r\n                        </tr>\r\n                  " +
"      <tr>\r\n                            <td class=\"background-none button-box\" style=" +
"\"padding: 2px 1px;\">\r\n                                <div class=\"background-orange" +
"\" style=\"height: 100%; width: 100%;\"></div>\r\n                            </td>\r\n   " +
"                         <td class=\"background-none button-box\">\r\n                  " +
"              <button class=\"background-brown key\">0</button>\r\n                    " +
"        </td>\r\n                            <td class=\"background-none button-box\" st" +
"yle=\"padding: 2px 1px;\">\r\n                                <div class=\"background-or" +
"ange\" style=\"height: 100%; width: 100%;\"></div>\r\n                            </td" +
">\r\n                        </tr>\r\n                    </table>\r\n                <" +
"/td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"background-" +
"none\"></td>\r\n                <td class=\"background-none\"></td>\r\n                <" +
"td class=\"background-none button-box align-bottom\">\r\n                    <button " +
"class=\"background-orange btn cancel\" data-op=\"cancel\" style=\"height: 85%\">\r\n      " +
"                  <img class=\"icone\" src=\"");

            
            #line 109 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                                    Write(Url.Content("~/Content/icons/Quiosque/icone_cancelar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 109 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                                                                                                            Write(QuabeLorPages.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

WriteLiteral("                        ");

            
            #line 111 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                   Write(MvcExtensions.Raw(QuabeLorPages.Cancel.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </button>\r\n                </td>\r\n                <td" +
" class=\"background-none button-box align-bottom\">\r\n                    <button c" +
"lass=\"background-orange btn clean\" data-op=\"clear\" style=\"height: 85%\">\r\n          " +
"              <img class=\"icone\" src=\"");

            
            #line 115 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                                  Write(Url.Content("~/Content/icons/Quiosque/icone_limpar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 115 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                                                                                                   Write(QuabeLorPages.Limpar);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

WriteLiteral("                        ");

            
            #line 117 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                   Write(MvcExtensions.Raw(QuabeLorPages.Limpar.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </button>\r\n                </td>\r\n            </tr>\r" +
"\n            <tr>\r\n                <td class=\"background-none\"></td>\r\n          " +
"      <td class=\"background-none\"></td>\r\n                <td class=\"background-n" +
"one button-box align-top\" colspan=\"2\">\r\n                    <button class=\"background" +
"-red btn confirm\" data-op=\"ok\">\r\n                        <img class=\"icone\" src=\"");

            
            #line 124 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                                   Write(Url.Content("~/Content/icons/Quiosque/icone_confirmar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 124 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                                                                                                             Write(MioResources.Strings.Confirmar);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

WriteLiteral("                        ");

            
            #line 126 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                   Write(MvcExtensions.Raw(MioResources.Strings.Confirmar.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </button>\r\n                </td>\r\n            </tr>" +
"\r\n            <tr>\r\n\r\n");

            
            #line 132 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                
            
            #line default
            #line hidden
            
            #line 132 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                 if (DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa)
                {

            
            #line default
            #line hidden
WriteLiteral("              <td");

WriteLiteral(" class=\"logo-quabelor background-orange\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n                 <img");

WriteLiteral(" style=\"width:150px\"");

WriteAttribute("src", Tuple.Create(" src=\"", 5862), Tuple.Create("\"", 5918)
            
            #line 134 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
, Tuple.Create(Tuple.Create("", 5868), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/microIconLogo.svg"), 5868), false)
);

WriteLiteral(" />\r\n              </td>\r\n");

            
            #line 136 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("              <td");

WriteLiteral(" class=\"logo-quabelor background-orange\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n                 <img");

WriteLiteral(" style=\"width:150px\"");

WriteAttribute("src", Tuple.Create(" src=\"", 6096), Tuple.Create("\"", 6155)
            
            #line 139 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
, Tuple.Create(Tuple.Create("", 6102), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/Logo_Inovar_hrzt.svg"), 6102), false)
);

WriteLiteral(" />\r\n              </td>\r\n");

            
            #line 141 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                }
            
            #line default
            #line hidden
WriteLiteral("\r\n                <td class=\"background-none\"></td>\r\n                <td cla" +
"ss=\"background-none\"></td>\r\n                <td class=\"background-none\"></td>\r" +
"\n                <td class=\"background-none\"></td>\r\n            </tr>\r\n        </" +
"table>\r\n    </div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _loginFirstTimeViewShownCallback() {\r\n        quabelor.quiosq" +
"ue.login.renderHandleLoginPage();\r\n        quabelor.quiosque.login.initLoginKeypad(" +
"{ maxLength: \"");

            
            #line 152 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
                                      Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral("\" });\r\n    }\r\n\r\n    function _loginViewShownCallback() {\r\n        if (micro" +
"io.quiosque.standbyPublicidade.slideShowInstance != null) {\r\n            quabelor" +
".quiosque.standbyPublicidade.slideShowInstance.data(\"methods\").stopSlideShow();\r" +
"\n            quabelor.quiosque.standbyPublicidade.currentSlider = 0;\r\n        }\r" +
"\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 165 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginQuiosque.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-login-template", "_loginFirstTimeViewShownCallback", "", "_loginViewShownCallback", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
