namespace SIGEPorteiro.Views.WizardSaidaAcompanhada {
    using System;
    using System.Data.SqlTypes;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages.MVC.Attributes;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;
    using SIGE.Business.Data2.Projections;
    using SIGE.Business.Exceptions;
    using SIGE.Pages;
    using SIGE.Pages.ViewModels;
    using SIGEPorteiro.ViewModels;
    using Kendo.Mvc.UI;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardSaidaAcompanhada/_Step4.cshtml")]
    public class _Step4 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel> {
        public _Step4() {
        }

        public override void Execute() {
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"saida-acompanhada-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalleNor.Strings.Selecionar_movimento));

WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container saidas-acompanhadas-list\"");

WriteLiteral(">\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalleNor.Strings.Acompanhado));

WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"user-info-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"float-left user-photo-container\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" id=\"foto-acompanhado-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral(" src=\"\"");

WriteLiteral(" width=\"50\"");

WriteLiteral(" />\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"text-info\"");

WriteLiteral(">\r\n                    <h4");

WriteLiteral(" id=\"nome-acompanhado-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral("></h4>\r\n                    <label>");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalleNor.Strings.NCartao));

WriteLiteral(":</label>\r\n                    <span");

WriteLiteral(" id=\"num-cartao-acompanhado-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral("></span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n        </li>\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalleNor.Strings.Acompanhantes));

WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"grid-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 27 "..\..\Views\WizardSaidaAcompanhada\_Step4.cshtml"
          Write(Html.Kendo().Grid<SIGE.Business.Data2.Projections.Acompanhante>()
            .Name("grid-utilizadores-acompanhantes-by-acompanhado")
            .Columns(columns =>
                {
                    columns.Template(e =>
                    {
                    }).ClientTemplate(" ").Width("10%");

                    columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                    columns.Bound(p => p.Nome);
                    columns.Bound(p => p.NumCartao).Width("15%");
                    columns.Bound(p => p.Parentesco).Width("15%");
                    columns.Bound(p => p.Selecionado).Hidden().Width("15%");

                }).ClientRowTemplate(" # if(!window.altRow) { #" + "<tr class='k-alt'>" + "# } else { #" + "<tr>" + "# } #" +
            "<td><div class='user-photo-container'><img src='" + Url.Action("View", "Imagem") + "/#:data.refImagemUtilizador#" + "' width='50' /></div></td>" +
            "<td><span>#: Nome #</span></td>" +
            "<td><span>#: NumCartao #</span></td>" +
            "<td><span>#: Parentesco #</span></td>" +
            "</tr>" +
            "# window.altRow = !window.altRow; # ")
             .Selectable(selection => selection.Enabled(true).Mode(GridSelectionMode.Multiple))
            .Sortable()           
            .DataSource(dataSource => dataSource
                .Ajax()
                .ServerOperation(false)
                .PageSize(20)));
                
            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 50 "..\..\Views\WizardSaidaAcompanhada\_Step4.cshtml"
       Write(Html.ValidationMessageFor(m => m.SelectedAcompanhantesIDs));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
