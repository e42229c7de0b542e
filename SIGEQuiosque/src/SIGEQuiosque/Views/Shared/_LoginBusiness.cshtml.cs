#pragma warning disable 1591

namespace SIGEQuiosque.Views.Shared
{
    #line 2 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
    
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

    #line 3 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
    using QuabeLor.Pages.MVC.Views;

    #line default
    #line hidden
    using QuabeLor.Pages.Resources;

    #line 4 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
    using SIGE.Business.Apps;

    #line default
    #line hidden
    using SIGE.Business.Data;

    #line 5 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
    using SIGE.Pages;

    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_LoginBusiness.cshtml")]
    public class _LoginBusiness : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
    {
        public _LoginBusiness()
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
"n\">\r\n            <tr>\r\n                <td class=\"logo-title background-color\" col" +
"span=\"2\" rowspan=\"2\">\r\n                    <span class=\"sg-logo sg-logo-system\"></sp" +
"an>\r\n                </td>\r\n                <td class=\"background-none\"></td>\r\n   " +
"             <td class=\"background-none\"></td>\r\n                <td class=\"backgrou" +
"nd-none\"></td>\r\n                <td class=\"background-none\"></td>\r\n            </t" +
"r>\r\n            <tr>\r\n                <td class=\"pin-box background-color\" colspan" +
"=\"2\">\r\n                    <p>\r\n");

WriteLiteral("                        ");

            
            #line 29 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                   Write(MvcExtensions.Raw(MioResources.Strings.Introduza_o_PIN));

            
            #line default
            #line hidden
WriteLiteral(":<br />\r\n                        <input type=\"password\" maxlength=\"");

            
            #line 30 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                                     Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"loginBox\" />\r\n                    </p>\r\n                </td>" +
"\r\n                <td class=\"background-none keypad\" colspan=\"2\" rowspan=\"3\">\r\n" +
"                    <table class=\"keypad keypad-table\" cellspacing=\"0\">\r\n        " +
"                <tr>\r\n                            <td class=\"background-white\">\r\n" +
"                                <button class=\"background-grey key\"><span>1</span>" +
"</button>\r\n                            </td>\r\n                            <td cla" +
"ss=\"background-white\">\r\n                                <button class=\"background-g" +
"rey key\"><span>2</span></button>\r\n                            </td>\r\n               " +
"             <td class=\"background-white\">\r\n                                <button" +
" class=\"background-grey key\"><span>3</span></button>\r\n                            <" +
"/td>\r\n                        </tr>\r\n                        <tr>\r\n               " +
"             <td class=\"background-white\">\r\n                                <button" +
" class=\"background-grey key\"><span>4</span></button>\r\n                            <" +
"/td>\r\n                            <td class=\"background-white\">\r\n                 " +
"               <button class=\"background-grey key\"><span>5</span></button>\r\n       " +
"                     </td>\r\n                            <td class=\"background-white" +
"\">\r\n                                <button class=\"background-grey key\"><span>6</sp" +
"an></button>\r\n                            </td>\r\n                        </tr>\r\n   " +
"                     <tr>\r\n                            <td class=\"background-white\">\r" +
"\n                                <button class=\"background-grey key\"><span>7</span></" +
"button>\r\n                            </td>\r\n                            <td class=\"bac" +
"kground-white\">\r\n                                <button class=\"background-grey key\"" +
"><span>8</span></button>\r\n                            </td>\r\n                      " +
"      <td class=\"background-white\">\r\n                                <button class=\"" +
"background-grey key\"><span>9</span></button>\r\n                            </td>\r\n" +
"                        </tr>\r\n                        <tr>\r\n                      " +
"      <td class=\"background-white\">\r\n                                <button class=" +
"\"background-grey btn cancel\" data-op=\"cancel\">\r\n                                    " +
"<span class=\"sg-btn sg-btn-cancelar\"></span>\r\n                                    ");

WriteLiteral("\r\n                                </button>\r\n                            </" +
"td>\r\n                            <td class=\"background-white\">\r\n                  " +
"              <button class=\"background-grey key\"><span>0</span></button>\r\n       " +
"                     </td>\r\n                            <td class=\"background-white" +
"\">\r\n                                <button class=\"background-grey btn clean\" data-" +
"op=\"clear\">\r\n                                    <span class=\"sg-btn sg-btn-limpar\">" +
"</span>\r\n                                    ");

WriteLiteral("\r\n                                </button>\r\n                            </" +
"td>\r\n                        </tr>\r\n                    </table>\r\n                " +
"</td>\r\n            </tr>\r\n            <tr>\r\n                <td class=\"background" +
"-none\"></td>\r\n                <td class=\"background-none\"></td>\r\n                " +
"<td class=\"button-box\" colspan=\"2\">\r\n                    <button class=\"background-" +
"color btn confirm\" data-op=\"ok\">\r\n                        <span class=\"sg-btn sg-btn" +
"-confirmar\"></span>\r\n                        ");

WriteLiteral("\r\n                    </button>\r\n                </td>\r\n            </tr>" +
"\r\n            <tr>\r\n                <td class=\"background-none\"></td>\r\n          " +
"      <td class=\"background-none\"></td>\r\n                <td class=\"background-n" +
"one\"></td>\r\n                <td class=\"background-none\"></td>\r\n            </tr>\r" +
"\n            <tr>\r\n\r\n");

            
            #line 90 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                
            
            #line default
            #line hidden
            
            #line 90 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                 if (DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa)
                {

            
            #line default
            #line hidden
WriteLiteral("            <td");

WriteLiteral(" class=\"logo-quabelor background-color\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n               <span");

WriteLiteral(" class=\"sg-logo-micro\"");

WriteLiteral("></span>\r\n             </td>\r\n");

            
            #line 94 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("            <td");

WriteLiteral(" class=\"logo-quabelor background-color\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n              <span");

WriteLiteral(" class=\"sg-logo-inovar\"");

WriteLiteral("></span>\r\n            </td>\r\n");

            
            #line 99 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                }
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                <td class=\"background-none\"></td>\r\n                <td cla" +
"ss=\"background-none\"></td>\r\n                <td class=\"background-none\"></td>\r" +
"\n            </tr>\r\n        </table>\r\n    </div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _loginFirstTimeViewShownCallback() {\r\n        quabelor.quiosq" +
"ue.login.renderHandleLoginPage();\r\n        quabelor.quiosque.login.initLoginKeypad(" +
"{ maxLength: \"");

            
            #line 111 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
                                      Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral("\" });\r\n    }\r\n\r\n    function _loginViewShownCallback() {\r\n        if (quabelor" +
".quiosque.standbyPublicidade.slideShowInstance != null) {\r\n            quabelor.q" +
"uiosque.standbyPublicidade.slideShowInstance.data(\"methods\").stopSlideShow();\r\n" +
"            quabelor.quiosque.standbyPublicidade.currentSlider = 0;\r\n        }\r\n" +
"    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 124 "Z:\REPOS\_MIO\Source\Development\SIGEQuiosque\WAquiosqueLogin\Views\Shared\_LoginBusiness.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-login-template", "_loginFirstTimeViewShownCallback", "", "_loginViewShownCallback", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
