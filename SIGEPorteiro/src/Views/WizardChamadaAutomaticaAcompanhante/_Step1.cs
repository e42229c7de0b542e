namespace SIGEPorteiro.Views.WizardChamadaAutomaticaAcompanhante {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using QuabeLor.Pages.MVC.Extensions;
    using MioResources;
    using SIGE.Business;
    using SIGE.Business.Data;
    using SIGE.Business.Data2.Projections;
    using System.Linq.Expressions;
    using System.IO;
    using System.Web.UI.WebControls;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;
    using SIGEPorteiro.ViewModels;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardChamadaAutomaticaAcompanhante/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel> {
        public override void Execute() {
            DOUtilizador user = ViewBag.User as DOUtilizador;
            List<Acompanhante> acompanhados = ViewBag.Acompamhados as List<Acompanhante>;

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"saida-acompanhada-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Selecionar_movimento));

WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container saidas-acompanhadas-list\"");

WriteLiteral(">\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Acompanhado));

WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"user-info-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"float-left user-photo-container\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" id=\"foto-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteAttribute("src", Tuple.Create(" src=\"", 739), Tuple.Create("\"", 802)
    
    #line 33 "..\..\Views\WizardChamadaAutomaticaAcompanhante\_Step1.cshtml"
, Tuple.Create(Tuple.Create("", 745), Tuple.Create<System.Object, System.Int32>(Url.Action("View", "Imagem", new { refImagem = user.refImagem })
    
    #line default
    #line hidden
, 745), false)
);

WriteLiteral("  width=\"50\"");

WriteLiteral(" />\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"text-info\"");

WriteLiteral(">\r\n                    <h4");

WriteLiteral(" id=\"nome-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral(">");

Write(user.Nome);

WriteLiteral("</h4>\r\n                    <label>");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.NCartao));

WriteLiteral(":</label>\r\n                    <span");

WriteLiteral(" id=\"num-cartao-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral(">");

Write(user.CardNumber);

WriteLiteral("</span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n        </li>\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Acompanhantes));

WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"grid-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

Write(Html.Kendo().Grid<Acompanhante>(acompanhados).Name("grid-utilizadores-acompanhados-by-acompanhante").Columns(
		    columns =>
		    {
		        columns.Bound(p => p.ID).Groupable(false).Hidden(true);
		        columns.Template(e => { }).ClientTemplate(" ").Width("10%");
		        columns.Bound(p => p.Nome);
		        columns.Bound(p => p.NumCartao).Width("15%");
		        columns.Bound(p => p.Parentesco).Width("15%");
		        columns.Bound(p => p.Selecionado).Hidden();
		    }
            ).ClientRowTemplate(" # if(!window.altRow) { #<tr class='k-alt'># } else { #<tr># } #" +
                "<td><div class='user-photo-container'><img src='" + Url.Action("View", "Imagem") + @"/#:data.refImagemUtilizador#' width='50' /></div></td>" +
                "<td><span>#: Nome #</span></td>" +
                "<td><span>#: NumCartao #</span></td>" +
                "<td><span>#: Parentesco #</span></td>" +
                "</tr>" +
                "# window.altRow = !window.altRow; # "
            ).Selectable(selection => selection.Enabled(true).Mode(GridSelectionMode.Multiple)).Sortable().DataSource(dataSource => dataSource.Ajax().ServerOperation(false).PageSize(20).Model(m =>
                {                    
                    m.Id("ID");
                    m.Field(p => p.Index);
                })));

WriteLiteral("\r\n            </div>\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

Write(Html.ValidationMessageFor(m => m.SelectedAcompanhadosIDs));

WriteLiteral("\r\n        </li>\r\n    </ol>\r\n\r\n</div>\r\n\r\n");

        }
    }
}
