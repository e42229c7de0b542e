namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Core.Extensions;
    using QuabeLor.Core.Utils;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.Resources;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueSaldo.tmpl.cshtml")]
    public class _quiosqueSaldo_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueSaldo_tmpl()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-saldo-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-saldo-page-container\" class=\"height100\"></div>\r\n</script" +
">\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-saldo-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <table class=\"center\" cellpadding=\"10\">\r\n        <tr>\r\n            <td cla" +
"ss=\"k-header top whitespace-nowrap\">\r\n");


            
            #line 12 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
                
            
            #line default
            #line hidden
WriteLiteral("                ");

            
            #line 12 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
           Write(QuabeLorPages.Normal.ToUpper());

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n\r\n            <td class=\"k-header top mostraSigaMenuQuiosqu" +
"e quiosque-saldo-top-color whitespace-nowrap\">\r\n");


            
            #line 16 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
                
            
            #line default
            #line hidden
WriteLiteral("                ");

            
            #line 16 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
           Write(QuabeLorPages.SIGA.ToUpper());

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n        <tr class=\"spacer\">\r\n            <t" +
"d></td>\r\n        </tr>\r\n        <tr>\r\n            <td class=\"k-block bottom sal" +
"do whitespace-nowrap\">\r\n                --,--");

            
            #line 23 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
                               Write(FormatUtils.GetCurrencySimbol());

            
            #line default
            #line hidden
WriteLiteral(@"
            </td>
            <td class=""k-block bottom saldoSiga mostraSigaMenuQuiosque quiosque-saldo-bottom-color whitespace-nowrap"">
                --,--");

            
            #line 26 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
                               Write(FormatUtils.GetCurrencySimbol());

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n</script>\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _saldoAlreadyViewShownCallback() {\r\n        quabelor.quiosque.Hand" +
"leSaldoPath.getSaldo();\r\n    }\r\n\r\n    function _saldoViewShownCallback() {\r\n  " +
"      $(\"#quiosque-functionality-bar-wrapper .functionality-bar\").find(\".func" +
"tionality-bar-icon\").attr(\"src\", \"");

            
            #line 38 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
                          Write(Url.Content("~/Content/icons/Quiosque/icone_saldo.svg"));

            
            #line default
            #line hidden
WriteLiteral(@""");
        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.QuiosqueSistema, ""saldo"",
            """);

            
            #line 40 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
         Write(Html.Raw(QuabeLorPages.Saldo.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-saldo\");\r\n    }\r\n\r\n");


WriteLiteral("    ");

            
            #line 43 "..\..\..\Views\Templates\_quiosqueSaldo.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-saldo-template", "quabelor.quiosque.HandleSaldoPath.renderHandleSaldoPage", "_saldoAlreadyViewShownCallback", "_saldoViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");
        }
    }
}
