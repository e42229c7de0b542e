namespace SIGEQuiosque.Views.Templates {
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueMensagens.tmpl.cshtml")]
    public class _quiosqueMensagens_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic> {
        public _quiosqueMensagens_tmpl() {
        }
        public override void Execute() {

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-mensagens-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-mensagens-page-container\" class=\"height100\"></div>\r\n</scr" +
"ipt>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-mensagens-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

            
            #line 23 "..\..\Views\Templates\_quiosqueMensagens.tmpl.cshtml"
  
    var tmpl = new ViewDataDictionary();
    tmpl.Add("handlerAfterSetMensagemLida", "quabelor.quiosque.HandleMensagensPath.updateMensagensNovasfields");
    
            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 27 "..\..\Views\Templates\_quiosqueMensagens.tmpl.cshtml"
Write(Html.Raw(Html.Partial("_MensagensRecebidasQuiosqueTouch", tmpl).ToHtmlString().ToKendoMvcClientTemplate()));

            
            #line default
            #line hidden
WriteLiteral(" \r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _mensagensAlreadyViewShownCallback() {\r\n        var grid = $(\"#men" +
"sagens-recebidas-user-grid\").data(\"kendoGrid\");\r\n        grid.dataSource.dat" +
"a([]);\r\n        grid.dataSource.fetch(function () { });\r\n    }\r\n\r\n    function _" +
"mensagensViewShownCallback() {\r\n        $(\"#quiosque-functionality-bar-wrapp" +
"er .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\", \"");

            
            #line 53 "..\..\Views\Templates\_quiosqueMensagens.tmpl.cshtml"
                                                                                                   Write(Url.Content("~/Content/icons/Quiosque/icone_mensagens.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameter" +
"s.QuiosqueSistema, \"mensagens\",\r\n                    \"");

            
            #line 55 "..\..\Views\Templates\_quiosqueMensagens.tmpl.cshtml"
                     Write(Html.Raw(Strings.Mensagens.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-mensagens\", true);\r\n        quabelor.quiosque.HandleMensagensPath." +
"updateMensagensNovasfields();\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 59 "..\..\Views\Templates\_quiosqueMensagens.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-mensagens-template", "quabelor.quiosque.HandleMensagensPath.renderHandleMensagensPage", "_mensagensAlreadyViewShownCallback", "_mensagensViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
