namespace SIGEQuiosque.Views.Templates
{
    using System.Web.Mvc.Html;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Views;
    using QuabeLor.Pages.ViewModels;
    using MioResources;
    using SIGE.Business.Data2.Projections;
    using SIGEQuiosque.ViewModels;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueComprar.tmpl.cshtml")]
    public class _quiosqueComprar_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueComprar_tmpl()
        {
        }
        public override void Execute()
        {

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-comprar-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-comprar-page-container\" class=\"height100\"></div>\r\n</scrip" +
"t>\r\n\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 21 "..\..\Views\Templates\_quiosqueComprar.tmpl.cshtml"
Write(Html.Raw(Html.Partial("_ProdutosPOSTemplates").ToHtmlString()));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _comprarViewShownCallback() {\r\n        $(\"#quiosque-functionali" +
"ty-bar-wrapper .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\"" +
", \"");

            
            #line 28 "..\..\Views\Templates\_quiosqueComprar.tmpl.cshtml"
                                                                                              Write(Url.Content("~/Content/icons/Quiosque/icone_comprar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.paramete" +
"rs.QuiosqueSistema, \"comprar\",\r\n            \"");

            
            #line 30 "..\..\Views\Templates\_quiosqueComprar.tmpl.cshtml"
             Write(Html.Raw(Strings.Comprar_produtos.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-comprar\");\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 34 "..\..\Views\Templates\_quiosqueComprar.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-comprar-template", "quabelor.quiosque.HandleComprarPath.renderHandleComprarPage", String.Empty, "_comprarViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
