namespace SIGEQuiosque.Views.Templates {
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Views;
    using QuabeLor.Pages.ViewModels;
    using MioResources;
    using SIGE.Business.Apps;
    using SIGE.Business.Data2.Projections;
    using SIGEQuiosque.ViewModels;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueAlterarPin.tmpl.cshtml")]
    public class _quiosqueAlterarPin_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic> {
        public _quiosqueAlterarPin_tmpl() {
        }
        public override void Execute() {

    string iconeAlterarPin = "";
    if (!SIGE.Business.Data.DOLicenca.IsValnotra()) {
        iconeAlterarPin = "/Content/icons/Quiosque/icone_alterarpin.svg";
    } else if (SIGE.Business.Data.DOLicenca.IsValnotra()) {
        iconeAlterarPin = "/Content/icons/Business/business_alterarpin.svg";
    }

WriteLiteral("\r\n<script");

WriteLiteral(" id=\"quiosque-alterar-pin-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-alterar-pin-page-container\" class=\"height100\"></div>\r\n</scrip" +
"t>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-alterar-pin-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div id=\"quiosque-alterar-pin\" class=\"center outer\">\r\n        <table class=\"" +
"left\">\r\n            <tr>\r\n                <td class=\"background-none pin-box\" co" +
"lspan=\"2\" rowspan=\"2\">\r\n                    <div class=\"\">\r\n                        <" +
"p class=\"center-vertical\">\r\n                            <span class=\"pin-text\">INTROD" +
"UZIR PIN:</span><br />\r\n                            <input type=\"password\" maxlengt" +
"h=\"");

            
            #line 26 "..\..\Views\Templates\_quiosqueAlterarPin.tmpl.cshtml"
                                  Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral(@"""
                                   class=""alterar-pin-box""
                                   onkeypress=""return quabelor.helpers.isNumber(event);"" />
                        </p>
                    </div>
                </td>
            </tr>
            <tr></tr>
            <tr>
                <td class=""background-none button-box"" colspan=""2"">
                    <p class=""button-navigation-container height100"">
");

WriteLiteral("                        ");

            
            #line 40 "..\..\Views\Templates\_quiosqueAlterarPin.tmpl.cshtml"
                   Write(Html.Kendo().Button()
                        .Content(Strings.Confirmar.ToUpper())
                        .Name("alterarpin-confirmar-button")
                        .HtmlAttributes(new {
                           @class = "image-on-top btn",
                           @data_op = "ok"}).ToClientTemplate());

            
            #line default
            #line hidden
WriteLiteral(@"
                    </p>
                </td>
            </tr>
        </table>
        <table class=""keypad keypad-table"" cellspacing=""0"">
            <tr>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>1</span></button>
                </td>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>2</span></button>
                </td>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>3</span></button>
                </td>
            </tr>
            <tr>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>4</span></button>
                </td>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>5</span></button>
                </td>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>6</span></button>
                </td>
            </tr>
            <tr>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>7</span></button>
                </td>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>8</span></button>
                </td>
                <td class=""background-white"">
                    <button class=""background-grey key""><span>9</span></button>
                </td>
            </tr>
            <tr>
                <td class=""background-white"">
                    <button class=""background-grey btn cancel"" data-op=""cancel"">
                        <span class=""sg-btn sg-btn-cancelar""></span>
                        ");

WriteLiteral("\r\n                    </button>\r\n                </td>\r\n                <td clas" +
"s=\"background-white\">\r\n                    <button class=\"background-grey key" +
"\"><span>0</span></button>\r\n                </td>\r\n                <td class=" +
"\"background-white\">\r\n                    <button class=\"background-grey btn " +
"clean\" data-op=\"clear\">\r\n                        <span class=\"sg-btn sg-btn-limpa" +
"r\"></span>\r\n                        ");

WriteLiteral("\r\n                    </button>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _alterarPinFirstTimeViewShownCallback() {\r\n        quabelor.quiosque.H" +
"andleAlterarPin.renderAlterarPinPage();\r\n        quabelor.quiosque.HandleAlter" +
"arPin.initKeypad({ maxLength: \"");

            
            #line 80 "..\..\Views\Templates\_quiosqueAlterarPin.tmpl.cshtml"
                                   Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral(@""" });
    }

    function _alterarPinViewShownCallback() {
        $(""#quiosque-functionality-bar-wrapper .functionality-bar"").find("".functionality-bar-icon"").attr(""src"", """);

            
            #line 84 "..\..\Views\Templates\_quiosqueAlterarPin.tmpl.cshtml"
                                                                                                     Write(Url.Content("~/Content/icons/Quiosque/icone_alterarpin.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.paramete" +
"rs.QuiosqueSistema, \"alterarpin\",\r\n                    \"");

            
            #line 86 "..\..\Views\Templates\_quiosqueAlterarPin.tmpl.cshtml"
                     Write(Html.Raw(Strings.Alterar_Pin.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-alterarpin\");\r\n        quabelor.quiosque.HandleAlterarPin.init" +
"Keypad({ resetOnly: true });\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 90 "..\..\Views\Templates\_quiosqueAlterarPin.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-alterar-pin-template", "_alterarPinFirstTimeViewShownCallback", String.Empty, "_alterarPinViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
