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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueMarcarRefeicoes.tmpl.cshtml")]
    public class _quiosqueMarcarRefeicoes_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueMarcarRefeicoes_tmpl()
        {
        }
        public override void Execute()
        {

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-marcar-refeicoes-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"refeicoesForm\">\r\n        <div id=\"form-refeicoes-calendario\"></" +
"div>\r\n        <div id=\"form-refeicoes-marcacao\" class=\"hidden\"></div>\r\n      " +
"  <div id=\"form-refeicoes-refeitorios\" class=\"hidden\"></div>\r\n    </div>\r\n</sc" +
"ript>\r\n\r\n");

            
            #line 19 "..\..\Views\Templates\_quiosqueMarcarRefeicoes.tmpl.cshtml"
Write(Html.Raw(Html.Partial("_RefeicoesPOSTemplates").ToHtmlString()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 20 "..\..\Views\Templates\_quiosqueMarcarRefeicoes.tmpl.cshtml"
Write(Html.Raw(Html.Partial("_RefeitoriosRefeicoesPOSTemplates").ToHtmlString()));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _marcarRefeicoesAlreadyViewShownCallback() {\r\n        refeicoe" +
"sModel.onCancelRefeicao();\r\n        var ds = $(\'#list-refeicoes-calendario\').da" +
"ta(\'kendoListView\').dataSource;\r\n        ds.page(1);\r\n    }\r\n\r\n    function _m" +
"arcarRefeicoesViewShownCallback() {\r\n        $(\"#quiosque-functionality-bar-w" +
"rapper .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\", \"");

            
            #line 45 "..\..\Views\Templates\_quiosqueMarcarRefeicoes.tmpl.cshtml"
                                                                                                  Write(Url.Content("~/Content/icons/Quiosque/icone_marcarrefeicoes.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.paramete" +
"rs.QuiosqueSistema, \"marcarrefeicoes\",\r\n                    \"");

            
            #line 47 "..\..\Views\Templates\_quiosqueMarcarRefeicoes.tmpl.cshtml"
                     Write(Html.Raw(Strings.Marcar_refeicoes.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-marcarrefeicoes\");\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 51 "..\..\Views\Templates\_quiosqueMarcarRefeicoes.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-marcar-refeicoes-template", "quabelor.quiosque.HandleMarcarRefeicoesPath.renderHandleMarcarRefeicoesPage", "_marcarRefeicoesAlreadyViewShownCallback", "_marcarRefeicoesViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
