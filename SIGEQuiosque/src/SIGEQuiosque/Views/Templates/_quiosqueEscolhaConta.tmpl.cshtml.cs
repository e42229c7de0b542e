#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Pages.HtmlHelpers;
    using Kendo.Mvc.UI;
    
    
    /// <summary>
    /// Class for _quiosqueEscolhaConta_tmpl
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueEscolhaConta.tmpl.cshtml")]
    public class _quiosqueEscolhaConta_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueEscolhaConta_tmpl()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-escolhaconta-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-contas-lista\"></div>\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-escolhaconta-lista-contas-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div class=\"page-title-container\">\r\n        ");

WriteLiteral("\r\n        <span class=\"sg-btn sg-btn-utilizador\"></span>\r\n        <h1 class=\"pag" +
"e-title-text\">");


Write(Html.Raw(CalteviaResources.Strings.EscolherConta));

WriteLiteral("</h1>\r\n    </div>\r\n\r\n    <div class=\"escolha-conta-container\">\r\n        " +
"<div class=\"header-container k-block\">\r\n            <div class=\"user-name\">\r\n    " +
"        </div>\r\n            <div class=\"card-number\">\r\n                <span cl" +
"ass=\"bold\">");


Write(Html.Raw(CalteviaResources.Strings.Cartao));

WriteLiteral(@":</span>
                <span class=""card-number-value""></span>
            </div>
        </div>
");

WriteLiteral("        ");


            
            #line 25 "..\..\Views\Templates\_quiosqueEscolhaConta.tmpl.cshtml"
     Write(Html.Micro().ListViewTouch<SIGE.Business.Data.Projections.UserConta>(new QuabeLor.Pages.ViewModels.ListPagerOptionsViewModel
        {
            ClientTemplateId = "quiosque-contas-list-item-template",
            ContainerId = "contas-utilizador-list-container",
            DrawInfo = true,
            ListId = "contas-utilizador-list",
            ModelId = "ID",
            PageSize = 4,
            Events = e => e.Change("onContaTipoSelected"),
            ToClientTemplate = true
        }
    ));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <p class=\"button-navigation-container\">\r\n");

WriteLiteral("            ");


            
            #line 37 "..\..\Views\Templates\_quiosqueEscolhaConta.tmpl.cshtml"
       Write(Html.Kendo().Button().Name("quiosque-escolhaconta-cancelar-button")
                .HtmlAttributes(new {  @class = "image-on-top" })
                .Content(QuabeLor.Pages.Resources.QuabeLorPages.Cancel)
                .Events(e => e.Click("quabelor.quiosque.HandleEscolhaConta.cancelarEscolhaConta"))
                .ToClientTemplate());
            
            #line default
            #line hidden
WriteLiteral("\r\n        </p>\r\n    </div>\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-contas-list-item-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <li class=\"conta-item-container\">\r\n        <div class=\"item-inner k-block he" +
"ight100\">\r\n            <div class=\"nome-conta\">${Nome}</div>\r\n            <div" +
" class=\"saldo-conta\">\r\n                #if(Tipo != \"");


Write(4);

WriteLiteral("\") {#\r\n                    ${quabelor.getCurrencyString(Saldo)}\r\n                " +
"#}#\r\n            </div>\r\n        </div>\r\n    </li>\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function onContaTipoSelected(e) {\r\n        //var o = this.dataItem(this" +
".select()[0]);\r\n\r\n        var index = this.select().index();\r\n        var dataI" +
"tem = this.dataSource.view()[index];\r\n        var contaTipo = { id: dataItem.ID," +
" name: dataItem.Nome, value: dataItem.Tipo, saldo: dataItem.Saldo };\r\n        mic" +
"roio.setSessionObject(\"POSUserContaTipoSelected\", contaTipo);\r\n\r\n        $(\"#qu" +
"iosque-functionality-bar-wrapper\").find(\".functionality-bar\").css(\"visibility" +
"\", \"\");\r\n\r\n        _quiosqueRouter.navigate(quabelor.quiosque.paths.UserMenu);\r" +
"\n    }\r\n\r\n    function _escolherContaAlreadyViewShownCallback() {\r\n        //P" +
"ara o botão de carregar não aparecer na página da seleção da conta\r\n        do" +
"cument.getElementById(\"top-bar-carregar-button\").style.display = \"none\";\r\n    " +
"}\r\n\r\n");

WriteLiteral("    ");


            
            #line 83 "..\..\Views\Templates\_quiosqueEscolhaConta.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-escolhaconta-template", 
        "quabelor.quiosque.HandleEscolhaConta.renderEscolhaContaPage",
        "_escolherContaAlreadyViewShownCallback", 
        "quabelor.quiosque.HandleEscolhaConta.refreshPage"));
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
