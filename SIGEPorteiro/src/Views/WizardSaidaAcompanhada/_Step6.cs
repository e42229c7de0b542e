namespace SIGEPorteiro.Views.WizardSaidaAcompanhada
{
    using System;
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
    [System.Web.WebPages.PageVirtualPath("~/Views/WizardSaidaAcompanhada/_Step6.cshtml")]
    public class _Step6 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel>
    {
        public _Step6()
        {
        }

        public override void Execute()
        {
            
            WriteLiteral("<div");

WriteLiteral(" class=\"saida-acompanhada-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 12 "..\..\Views\WizardSaidaAcompanhada\_Step6.cshtml"
             Write(MvcExtensions.Raw(CalteviaResources.Strings.Selecionar_movimento));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container saidas-acompanhadas-list\"");

WriteLiteral(">\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

            
            #line 15 "..\..\Views\WizardSaidaAcompanhada\_Step6.cshtml"
                     Write(MvcExtensions.Raw(CalteviaResources.Strings.AcessosAcompanhados));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"grid-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 17 "..\..\Views\WizardSaidaAcompanhada\_Step6.cshtml"
                 Write(Html.Kendo().Grid<SIGE.Business.Data2.Projections.ChamadaAcompanhantes>().Name("grid-chamada-acompanhantes").Columns(columns =>
            {
                columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                columns.Template(e => { }).ClientTemplate(" ").Width("10%");
                columns.Bound(p => p.Nome).Width("90%");
                columns.Bound(p => p.refAcompanhado).Hidden();
                columns.Bound(p => p.refAcompanhante).Hidden();
                columns.Bound(p => p.DataChamada).Hidden();
                columns.Bound(p => p.DataSaida).Hidden();
                columns.Bound(p => p.Finalizado).Hidden();
                columns.Bound(p => p.refSala).Hidden();
                columns.Bound(p => p.refUtilizadorAcesso).Hidden();
            })
                .ClientRowTemplate(" # if(!window.altRow) { #<tr class='k-alt' data-uid='#: uid #'># } else { #<tr data-uid='#: uid #'># } #" +
                        "<td><div class='user-photo-container'><img src='" +
                        Url.Action("View", "Imagem") +
                        "/#:data.refImagemUtilizador#' width='50' /></div></td><td><span>#: Nome #</span>" +
                        "</td></tr># window.altRow = !window.altRow; # ")
                .Selectable(s => s.Enabled(true).Mode(GridSelectionMode.Multiple))
                .Sortable()
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .ServerOperation(true)
                    .PageSize(20)
                    .Read(read => read.Action("AcompanhadosPendentes", "Grids"))
                    .Model(m =>
                    {
                        m.Id("ID");
                    })

                    )
            
            );

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </li>\r\n    </ol>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
