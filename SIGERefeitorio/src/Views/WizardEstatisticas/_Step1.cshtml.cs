#pragma warning disable 1591

namespace SIGERefeitorio.Views.WizardEstatisticas
{
    #line 4 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
    using System;

    #line default
    #line hidden
    
    #line 2 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
    using CalteviaResources;

    #line default
    #line hidden
    
    #line 1 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
    using QuabeLor.Pages.MVC;

    #line default
    #line hidden
    using Microsoft.CSharp;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;
    using Microsoft.CSharp.RuntimeBinder;
    using SIGE.Business.Apps;

    #line 3 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Policy;
    using System.Transactions;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.UI;
    
    #line 2 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
    using System.Web.UI.WebControls;

    #line default
    #line hidden
    
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/WizardEstatisticas/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<div");

            WriteLiteral(" class=\"entrada-manual-wizard-step-container wizard-step-container-generic\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"wizard-step-title k-header\"");

            WriteLiteral("><span");

            WriteLiteral(" class=\"center\"");

            WriteLiteral(">");

#line 9 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
      Write(CalteviaResources.Strings.Estatisticas.Raw());

#line default
#line hidden
            WriteLiteral("</span></div>\r\n    <ol");

            WriteLiteral(" class=\"wizard-step-inner-container\"");

            WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

            WriteLiteral(">\r\n        <li>\r\n\r\n            <script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n    var refeicoesEstatisticas = {\r\n\r\n        timeout: null,\r\n\r\n        estatisticasDatabound: function () {\r\n            var grid = this;\r\n            $(\"#totalRefeicoes\").empty();\r\n            var data = grid.dataSource.data()\r\n            var totalMarcacoes = 0;\r\n\r\n            for (var i = 0; i < data.length; i++) {\r\n                totalMarcacoes += data[i].TotalMarcadas || 0;\r\n            }\r\n\r\n            var textoTotalMarcacoes = \"<b>Total de marcações: </b>\" + totalMarcacoes;\r\n            $(\"#totalRefeicoes\").append(textoTotalMarcacoes);\r\n\r\n            // timer com 10 segundos e fazer refresh à grid\r\n            clearTimeout(refeicoesEstatisticas.timeout);\r\n            refeicoesEstatisticas.timeout = setTimeout(function () {\r\n                if ($(grid).is(\":visible\")) grid.dataSource.fetch();\r\n            }, 10000);\r\n        },\r\n\r\n        filterChange: function () {\r\n            let val = kendo.parseInt($(\"#grid-refeitorio-agrupador-toolbar\").val());\r\n\r\n            let title = \'");

#line 40 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
                    Write(CalteviaResources.Strings.Grupo);

#line default
#line hidden
            WriteLiteral("\';\r\n            if (val == 1) title = \'");

#line 41 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
                              Write(CalteviaResources.Strings.Escalao);

#line default
#line hidden
            WriteLiteral("\';\r\n            else if (val == 2) title = \'");

#line 42 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
                                   Write(CalteviaResources.Strings.Periodo);

#line default
#line hidden
            WriteLiteral("\';\r\n            else if (val == 3) title = \'");

#line 43 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
                                   Write(CalteviaResources.Strings.Ciclo);

#line default
#line hidden
            WriteLiteral("\';\r\n            else if (val == 4) title = \'");

#line 44 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
                                   Write(CalteviaResources.Strings.Turma);

#line default
#line hidden
            WriteLiteral("\';\r\n\r\n            $(\'#grid-refeitorio-estatisticas thead [data-title=\"Grupo\"] .k-link\').html(t" +
"itle);\r\n\r\n            var grid = $(\"#grid-refeitorio-estatisticas\").data(\"kendoGrid\");" +
"\r\n\r\n            if (grid) {\r\n                grid.dataSource.page(1); //calls read() a" +
"utomatically\r\n            }\r\n        },\r\n\r\n        filterApply: function () {\r\n          " +
"  return {\r\n                refeitorioId: quabelor.getSessionObject(\"RefeitorioID" +
"Selected\"),\r\n                agrupadorId: $(\"#grid-refeitorio-agrupador-toolbar\").val()." +
"trim(),\r\n                turnoId: quabelor.getSessionObject(\"RefeitorioTurnoIdSelected" +
"\"),\r\n                data: kendo.toString($(\"#grid-refeitorio-data-toolbar\").data(\"ke" +
"ndoDatePicker\").value(), \'d\'),\r\n                produtoId: $(\"#grid-refeitorio-produt" +
"o-toolbar\").val().trim()\r\n            }\r\n        }\r\n    }\r\n            </script>" +
"\r\n\r\n");

            WriteLiteral("            ");

#line 81 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_Step1.cshtml"
       Write(Html.Kendo().Grid<SIGE.Business.Data2.Projections.RefeitorioEstatisticasViewModel>()
                .Name("grid-refeitorio-estatisticas")
                .Columns(columns =>
                {
                    columns.Bound(p => p.TemRestricoes).Title("").Width("6%").ClientTemplate("# if(TemRestricoes) {#<img src=\'" + Url.Content("~/Content/images/Refeitorio/aluno_restricoes.svg") + "\' width=\'24\' height=\'24\' />#} else{##}#");

                    columns.Bound(p => p.Grupo).Title(CalteviaResources.Strings.Grupo).Width("16%");
                    columns.Bound(p => p.NomeRefeicao).Title(CalteviaResources.Strings.Refeicao).Width("20%");
                    columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                    columns.Bound(p => p.TotalMarcadas).Title(CalteviaResources.Strings.Marcadas).HtmlAttributes(new { style = "text-align: right" }).Width("12%");
                    columns.Bound(p => p.TotalServidas).Title(CalteviaResources.Strings.Servidas).HtmlAttributes(new { style = "text-align: right" }).Width("11%");
                    columns.Bound(p => p.PorServirNormal).Title(CalteviaResources.Strings.PorServir).HtmlAttributes(new { style = "text-align: right" }).Width("11%");
                    columns.Bound(p => p.PorServirMulta).Title(CalteviaResources.Strings.PorServirComMulta).HtmlAttributes(new { style = "text-align: right" }).Width("21%");
                })
                .Sortable()
                .Scrollable(scr => scr.Height(400))
                .Pageable(pages => pages.ButtonCount(3))
                .ToolBar(toolbar => toolbar.Template(
                item => new HelperResult(__razor_template_writer =>
                {
                    WriteLiteralTo(__razor_template_writer, "\r\n            <div");
                    WriteLiteralTo(__razor_template_writer, " class=\"utilizadores-grid-toolbar grid-toolbar-inner-container two-items\"");
                    WriteLiteralTo(__razor_template_writer, ">\r\n                <div");
                    WriteLiteralTo(__razor_template_writer, " class=\"grid-toolbar-item\"");
                    WriteLiteralTo(__razor_template_writer, ">\r\n                    <label");
                    WriteLiteralTo(__razor_template_writer, " class=\"periodo-label\"");
                    WriteLiteralTo(__razor_template_writer, " for=\"periodo\"");
                    WriteLiteralTo(__razor_template_writer, ">");
                    WriteTo(__razor_template_writer, CalteviaResources.Strings.Grupo);
                    WriteLiteralTo(__razor_template_writer, "</label>\r\n");
                    WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("grid-refeitorio-agrupador-toolbar")
                        .DataTextField("Text")
                        .DataValueField("Value")
                        .Events(e => e.Change("refeicoesEstatisticas.filterChange").DataBound("refeicoesEstatisticas.filterChange"))
                        .SelectedIndex(0)
                        .Items(option =>
                        {
                            option.Add().Text(CalteviaResources.Strings.Escalao).Value("1");
                            option.Add().Text(CalteviaResources.Strings.Periodo).Value("2");
                            option.Add().Text(CalteviaResources.Strings.Ciclo).Value("3");
                            option.Add().Text(CalteviaResources.Strings.Turma).Value("4");
                        }));
                    WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div");
                    WriteLiteralTo(__razor_template_writer, " class=\"grid-toolbar-item text-align-right\"");
                    WriteLiteralTo(__razor_template_writer, " style=\"padding-right: 2%;\"");
                    WriteLiteralTo(__razor_template_writer, ">\r\n                    <label");
                    WriteLiteralTo(__razor_template_writer, " class=\"turma-label\"");
                    WriteLiteralTo(__razor_template_writer, " for=\"turma\"");
                    WriteLiteralTo(__razor_template_writer, ">");
                    WriteTo(__razor_template_writer, CalteviaResources.Strings.Pratos);
                    WriteLiteralTo(__razor_template_writer, "</label>\r\n");
                    WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("grid-refeitorio-produto-toolbar")
                        .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .HtmlAttributes(new { @class = "text-align-left" })
                        .Events(e => e.Change("refeicoesEstatisticas.filterChange"))
                        .DataSource(ds => ds.Read("PlanosDeRefeicao", "Produtos"))
                        .AutoBind(false));
                    WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div");
                    WriteLiteralTo(__razor_template_writer, " class=\"grid-toolbar-item text-align-right\"");
                    WriteLiteralTo(__razor_template_writer, ">\r\n                    <label");
                    WriteLiteralTo(__razor_template_writer, " class=\"data-label\"");
                    WriteLiteralTo(__razor_template_writer, " for=\"data\"");
                    WriteLiteralTo(__razor_template_writer, ">");
                    WriteTo(__razor_template_writer, QuabeLor.Pages.Resources.QuabeLorPages.Data);
                    WriteLiteralTo(__razor_template_writer, "</label>\r\n");
                    WriteTo(__razor_template_writer, Html.Kendo().DatePicker()
                        .Name("grid-refeitorio-data-toolbar")
                        .Value(SIGE.Business.Apps.App.DB2.Now.Date)
                        .Events(e => e.Change("refeicoesEstatisticas.filterChange"))
                        .HtmlAttributes(new { style = "width:150px" })
                    );
                    WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n        </div>\r\n        ");
                })
                ))
                .Events(e => e.DataBound("refeicoesEstatisticas.estatisticasDatabound"))
                .DataSource(dataSource => dataSource
                .Ajax()
                .ServerOperation(true)
                .Read(read => read.Action("Estatisticas_Read", "Refeicoes")
                .Data("refeicoesEstatisticas.filterApply"))
                .PageSize(13)
                )
                );

#line default
#line hidden
            WriteLiteral("\r\n\r\n\r\n\r\n        <div style=\" margin-top: 2%; text-align:right\">\r\n            <label id=\"totalRefeicoes\"></label>\r\n        </div>\r\n\r\n        </li>\r\n    </ol>\r\n\r\n\r\n   \r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
