#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    #line hidden

    using System;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using QuabeLor.Core.Extensions;
    using SIGE.Business;
    using SIGE.Business.Data;    
    using Kendo.Mvc.UI;
    using SIGE.Business.Exceptions;
    using Microsoft.CSharp;
    using Newtonsoft.Json;
    using CalteviaResources;
    using SIGE.Business.Apps;
    using SIGE.Business.Utils;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueEntradaManual.tmpl.cshtml")]
    public class _quiosqueEntradaManual_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {


        public _quiosqueEntradaManual_tmpl()
        {
        }

        public override void Execute()
        {
            
            #line 25 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
  

            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
 


            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
  
 string tecladoImg = "";

 if (SIGE.Business.Data.DOLicenca.IsValnotra())
 {
    tecladoImg = "/Content/icons/Business/business_alterarpin.svg";
 }
 else
 {
     tecladoImg = "/Content/icons/Quiosque/icone_alterarpin.svg";
 }

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" id=\"quiosque-entrada-manual-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-entrada-manual-page-container\" class=\"height100\"></div>\r\n<" +
"/script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-entrada-manual-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div id=\"quiosque-entrada-manual\" class=\"center outer\">\r\n        <table" +
" class=\"left\">\r\n            <tr>\r\n                <td class=\"background-none input" +
"-box\" colspan=\"2\" rowspan=\"2\">\r\n                    <div class=\"\">\r\n                " +
"        <p class=\"center-vertical\">\r\n                            <span class=\"car" +
"tao-text\">INTRODUZIR NÚMERO:</span><br />\r\n                            <input typ" +
"e=\"text\" class=\"cartao-input\" onkeypress=\"return quabelor.helpers.isNumber(event)" +
";\" />\r\n                        </p>\r\n                    </div>\r\n             " +
"   </td>\r\n            </tr>\r\n            <tr></tr>\r\n            <tr>\r\n          " +
"      <td class=\"background-none button-box\" colspan=\"2\">\r\n                    <" +
"p class=\"button-navigation-container height100\">\r\n");


            
            #line 58 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
 

            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
  if (DOLicenca.IsValnotra())   {
    
            #line default
            #line hidden
            
            #line 59 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
   Write(Html.Kendo().Button().Name("entrada-manual-confirmar-button").HtmlAttributes(new { @class = "image-on-top btn", @value = "ok" }).ToClientTemplate());

            
            #line default
            #line hidden
            
            #line 60 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
    }
                        else
                        {

            
            #line default
            #line hidden
            
            #line 62 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
    Write(Html.Kendo().Button().Content(Strings.Confirmar.ToUpper()).Name("entrada-manual-confirmar-button").HtmlAttributes(new { @class = "image-on-top btn", @value = "ok" }).ToClientTemplate());

            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </p>\r\n                </td>\r\n            </tr>\r\n        <" +
"/table>\r\n        <table class=\"keypad keypad-table\" cellspacing=\"0\">\r\n            <" +
"tr>\r\n                <td class=\"background-white\">\r\n                    <butto" +
"n class=\"background-grey key\"><span>1</span></button>\r\n                </td>\r\n    " +
"            <td class=\"background-white\">\r\n                    <button class=\"bac" +
"kground-grey key\"><span>2</span></button>\r\n                </td>\r\n              " +
"  <td class=\"background-white\">\r\n                    <button class=\"background-" +
"grey key\"><span>3</span></button>\r\n                </td>\r\n            </tr>\r\n   " +
"         <tr>\r\n                <td class=\"background-white\">\r\n                  " +
"  <button class=\"background-grey key\"><span>4</span></button>\r\n                </" +
"td>\r\n                <td class=\"background-white\">\r\n                    <butto" +
"n class=\"background-grey key\"><span>5</span></button>\r\n                </td>\r\n    " +
"            <td class=\"background-white\">\r\n                    <button class=\"bac" +
"kground-grey key\"><span>6</span></button>\r\n                </td>\r\n              " +
"  </tr>\r\n            <tr>\r\n                <td class=\"background-white\">\r\n       " +
"             <button class=\"background-grey key\"><span>7</span></button>\r\n        " +
"        </td>\r\n                <td class=\"background-white\">\r\n                 " +
"   <button class=\"background-grey key\"><span>8</span></button>\r\n                </" +
"td>\r\n                <td class=\"background-white\">\r\n                    <butto" +
"n class=\"background-grey key\"><span>9</span></button>\r\n                </td>\r\n    " +
"        </tr>\r\n            <tr>\r\n                <td class=\"background-white\">\r\n   " +
"                 <button class=\"background-grey btn cancel\" data-op=\"cancel\">\r\n  " +
"                      <span class=\"sg-btn sg-btn-cancelar\"></span>\r\n             " +
"       </button>\r\n                </td>\r\n                <td class=\"background-w" +
"hite\">\r\n                    <button class=\"background-grey key\"><span>0</span><" +
"/button>\r\n                </td>\r\n                <td class=\"background-white\">\r" +
"\n                    <button class=\"background-grey btn clean\" data-op=\"clear\">\r" +
"\n                        <span class=\"sg-btn sg-btn-limpar\"></span>\r\n            " +
"        </button>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    " +
"</div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _entradaManualFirstTimeViewShownCallback() {\r\n        quabelor.qui" +
"osque.HandleEntradaManual.renderEntradaManualPage();\r\n        quabelor.quiosque.H" +
"andleEntradaManual.initKeypad({ maxLength: \"");


            
            #line 139 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
                                                                Write(SIGE.Business.Apps.App.Parametros.Gerais.NumeroDeAlgarismosDoPin);

            
            #line default
            #line hidden
WriteLiteral("\" });\r\n    };\r\n\r\n    function _entradaManualViewShownCallback() {\r\n        $(\"#" +
"quiosque-functionality-bar-wrapper .functionality-bar\").find(\".functionality-bar" +
"-icon\").attr(\"src\", \"");


            
            #line 143 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
                                                                    Write(Url.Content("~/Content/icons/Quiosque/icone_entradamanual.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.Quio" +
"squeSistema, \"entradamanual\",\r\n                    \"");


            
            #line 145 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
                Write(Html.Raw(Strings.EntradaManual.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-entradamanual\");\r\n\r\n        $(\"#functionality-back-button\").find(" +
"\"span.text\").text(\"\");\r\n        $(\".cartao-input\").val(\"\");\r\n        step.chang" +
"e(1);\r\n    }\r\n\r\n");

WriteLiteral("    ");

 

            
            #line default
            #line hidden
            
            #line 151 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-entrada-manual-template", "_entradaManualFirstTimeViewShownCallback", "", "_entradaManualViewShownCallback", false));

            
            #line default
            #line hidden
            
            #line 151 "..\..\Views\Templates\_quiosqueEntradaManual.tmpl.cshtml"
                                                                                      

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
