#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardChamadaAutomaticaAcompanhado
{
    #line 1 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 2 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    using QuabeLor.Core.Utils;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    using SIGE.Business.Data2.Projections;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    using SIGEPorteiro.ViewModels;
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardChamadaAutomaticaAcompanhado/_Step1.cshtml")]
    public partial class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel>
    {
        public _Step1()
        {
        }
        
        #line hidden
        #pragma warning disable 0169
        
        public override void Execute()
        {
            
            #line 12 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
   
    DOUtilizador acompanhante = ViewBag.User as DOUtilizador;
    List<Acompanhado> acompanhados = ViewBag.Acompamhados as List<Acompanhado>;

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"saida-acompanhada-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 20 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
                                  Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(@MioResources.Strings.Selecionar_movimento));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container saidas-acompanhadas-list\"");

WriteLiteral(">\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

            
            #line 23 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
                                Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(@MioResources.Strings.Acompanhante));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <div");

WriteLiteral(" class=\"user-info-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"float-left user-photo-container\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" id=\"foto-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteAttribute("src", Tuple.Create(" src=\"", 739), Tuple.Create("\"", 802)
            
            #line 26 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
, Tuple.Create(Tuple.Create("", 745), Tuple.Create<System.Object, System.Int32>(Url.Action("View", "Imagem", new { imageId = acompanhante.refImagem })
            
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

            
            #line 28 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
                                                                                     Write(acompanhante.Nome);

            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n                    <label>");

            
            #line 29 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
                      Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(@MioResources.Strings.NCartao));

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n                    <span");

WriteLiteral(" id=\"num-cartao-acompanhante-selecionado\"");

WriteLiteral(" class=\"\"");

WriteLiteral(">");

            
            #line 30 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
                                                                                                          Write(acompanhante.CardNumber);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n        </li>\r\n        <li>\r\n            <span");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">");

            
            #line 35 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
                                Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(@MioResources.Strings.Acompanhados));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"onClickSelectAll()\"");

WriteLiteral(" style=\"float:right\"");

WriteLiteral(" value=\"Selecionar todos\"");

WriteLiteral(" />\r\n\r\n            <div");

WriteLiteral(" class=\"grid-container saidas-acompanhadas-list-stepp\"");

WriteLiteral(" style=\"margin-top: 15px;\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 38 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
            Write(Html.Kendo().Grid(acompanhados).Name("grid-utilizadores-acompanhados-by-acompanhante")
        .Columns(columns =>
        {
            columns.Bound(p => p.ID).Groupable(false).Hidden(true);
            columns.Template(e =>
            {
            }).ClientTemplate(" ").Width("10%");
            columns.Bound(p => p.Nome);
            columns.Bound(p => p.NumCartao).Width("15%");
            columns.Bound(p => p.NumProcesso).Width("15%");
            columns.Bound(p => p.Selecionado).Hidden();
        })
        .ClientRowTemplate(" # if(!window.altRow) { #" + "<tr class='k-alt'>" + "# } else { #" + "<tr>" + "# } #" + "<td><div class='user-photo-container'><img src='" + Url.Action("View", "Imagem") + "/#:data.refImagemUtilizador#' width='50' /></div></td>" + "<td><span>#: Nome #</span></td>" + "<td><span>#: NumCartao #</span></td>" + "<td><span>#: NumProcesso #</span></td>" + "</tr>" + "# window.altRow = !window.altRow; # "
        )
        .Selectable(selection => selection
            .Enabled(true)
            .Mode(Kendo.Mvc.UI.GridSelectionMode.Multiple)
        )
        .Sortable()
        .DataSource(dataSource => dataSource
                .Ajax()
                .ServerOperation(false)
                .PageSize(100)
                .Model(m =>
                {
                    m.Id("ID");
                    m.Field(p => p.Index);
                })
        ));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 58 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.SelectedAcompanhadosIDs));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n\r\n</div>\r\n\r\n<script>\r\n\r\n    function onClickSelectAll() {\r\n        var $gridContainer = $(\".saidas-acompanhadas-list-stepp #grid-utilizadores-acompanhados-by-acompanhante\");\r\n\r\n        var $rows = $gridContainer.find(\"tbody tr\");\r\n        $rows.addClass(\"k-state-selected\");\r\n\r\n    };\r\n\r\n</script>\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
