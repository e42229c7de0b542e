namespace SIGEPorteiro.Views.WizardSaidaAcompanhada
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPath("~/Views/WizardSaidaAcompanhada/_Step5.cshtml")]
    public class _Step5 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel>
    {
        public _Step5()
        {
        }

        public override void Execute()
        {
            
            WriteLiteral("<style>\r\n    .disabled {\r\n        opacity: 0.5;\r\n        pointer-events: none;\r\n    }" +
"\r\n</style>\r\n\r\n");

            
            WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"saida-acompanhada-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 12 "..\..\Views\WizardSaidaAcompanhada\_Step5.cshtml"
             Write(MvcExtensions.Raw(CalteviaResources.Strings.Selecionar_movimento));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container saidas-acompanhadas-list\"");

WriteLiteral(">\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

            
            #line 15 "..\..\Views\WizardSaidaAcompanhada\_Step5.cshtml"
                     Write(MvcExtensions.Raw(CalteviaResources.Strings.Acompanhante));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"user-info-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"float-left user-photo-container\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" id=\"foto-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral(" src=\"\"");

WriteLiteral(" width=\"50\"");

WriteLiteral(" />\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"text-info\"");

WriteLiteral(">\r\n                    <h4");

WriteLiteral(" id=\"nome-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral("></h4>\r\n                    <label>");

            
            #line 21 "..\..\Views\WizardSaidaAcompanhada\_Step5.cshtml"
                      Write(MvcExtensions.Raw(CalteviaResources.Strings.NCartao));

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n                    <span");

WriteLiteral(" id=\"num-cartao-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral("></span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n        </li>\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

            
            #line 27 "..\..\Views\WizardSaidaAcompanhada\_Step5.cshtml"
                     Write(MvcExtensions.Raw(CalteviaResources.Strings.Acompanhados));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"onClickSelectAll()\"");

WriteLiteral(" style=\"float:right\"");

WriteLiteral(" value=\"Selecionar todos\"");

WriteLiteral(" />\r\n\r\n            <div");

WriteLiteral(" class=\"grid-container saidas-acompanhadas-list-step5\"");

WriteLiteral(" style=\"margin-top: 15px;\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 30 "..\..\Views\WizardSaidaAcompanhada\_Step5.cshtml"
                 Write(Html.Kendo().Grid<SIGE.Business.Data2.Projections.Acompanhado>().Name("grid-utilizadores-acompanhados-by-acompanhante").Columns(columns =>
                     {
                         columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                         columns.Template(e => { }).ClientTemplate(" ").Width("10%");
                         columns.Bound(p => p.Nome);
                         columns.Bound(p => p.NumCartao).Width("15%");
                         columns.Bound(p => p.NumProcesso).Width("15%");
                         columns.Bound(p => p.EmChamada).Width("10%");
                         columns.Bound(p => p.Selecionado).Hidden();
                     })
                .ClientRowTemplate(" # if(!window.altRow) { #<tr class='k-alt' data-uid='#: uid #'># } else { #<tr data-uid='#: uid #'># } #" +
                        "<td><div class='user-photo-container'><img src='" +
                        Url.Action("View", "Imagem") +
                        "/#:data.refImagemUtilizador#' width='50' /></div></td><td><span>#: Nome #</span>" +
                        "</td><td><span>#: NumCartao #</span></td><td><span>#: NumProcesso #</span></td>" +
                        "<td># if(EmChamada === true) { #<span>Chamado</span># } else { #<span></span># }" +
                        " #</td></tr># window.altRow = !window.altRow; # ")
                .Selectable(s => s.Enabled(true).Mode(GridSelectionMode.Multiple))
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .ServerOperation(false)
                    .PageSize(20)
                    .Model(m => 
                        {
                            m.Id("ID");
                            m.Field(p => p.Index);
                        })
                    
                    )
            
            );

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 52 "..\..\Views\WizardSaidaAcompanhada\_Step5.cshtml"
             Write(Html.ValidationMessageFor(m => m.SelectedAcompanhadosIDs));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n\r\n\r\n\r\n<script>\r\n\r\n    function onClickSelectA" +
"ll() {\r\n        var $gridContainer = $(\".saidas-acompanhadas-list-step5 #gr" +
"id-utilizadores-acompanhados-by-acompanhante\");\r\n\r\n        var $rows = $gri" +
"dContainer.find(\"tbody tr\");\r\n        $rows.addClass(\"k-state-selected\");\r\n      \r\n" +
"    };\r\n\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
