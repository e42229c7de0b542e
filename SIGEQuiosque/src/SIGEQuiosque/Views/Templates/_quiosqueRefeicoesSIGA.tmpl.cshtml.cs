#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    #line hidden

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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueRefeicoesSIGA.tmpl.cshtml")]
    public class _quiosqueRefeicoesSIGA_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {


        public _quiosqueRefeicoesSIGA_tmpl()
        {
        }

        public override void Execute()
        {


WriteLiteral("\r\n<script");

WriteLiteral(" id=\"quiosque-refeicoes-siga-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-refeicoes-siga-page-container\" class=\"height100\"></div>\r\n<" +
"/script>\r\n<script>\r\n    function quiosqueSigaGoHome() {\r\n        _quiosqueRouter" +
".navigate(quabelor.quiosque.paths.UserMenu);\r\n\r\n        $(\"#app-spa-quiosque\").css" +
"(\"height\", \"92%\");\r\n        $(\"#header\").css(\"height\", \"8%\");\r\n        $(\"#header" +
"\").css(\"display\", \"block\");\r\n    }\r\n</script>\r\n<script");

WriteLiteral(" id=\"quiosque-refeicoes-siga-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n        <iframe id=\"refeicoes-siga\">\r\n        </iframe>\r\n\r\n<div>\r\n");

WriteLiteral("    ");

 

            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\Templates\_quiosqueRefeicoesSIGA.tmpl.cshtml"
Write(Html.Kendo().Button().Name("refeicoes-siga-btn-voltar").ImageUrl(Url.Content("~/Content/icons/voltar.svg")).Content(Strings.Voltar)
.Events(e => e.Click("quiosqueSigaGoHome")).HtmlAttributes(new { @Style = "width:180px;height:100px;padding-bottom:15px",@Class="float-right",@type="button"}).ToClientTemplate());

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n</script>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n");

 

            
            #line default
            #line hidden
            
            #line 40 "..\..\Views\Templates\_quiosqueRefeicoesSIGA.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-refeicoes-siga-template", "quabelor.quiosque.HandleRefeicoesSIGA.render", "", "quabelor.quiosque.HandleRefeicoesSIGA.render", false));

            
            #line default
            #line hidden
WriteLiteral(@"
</script>
<style>

    #quiosque-refeicoes-siga-page-container button.k-button-icontext .k-image {
        vertical-align: inherit;
        height:100%
    }
    #quiosque-refeicoes-siga-page-container iframe {
        height: 88%;
        width: 100%;
    }
</style>");

        }
    }
}
#pragma warning restore 1591
