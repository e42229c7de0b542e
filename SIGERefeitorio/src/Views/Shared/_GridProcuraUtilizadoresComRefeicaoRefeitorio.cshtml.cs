namespace SIGERefeitorio.Views.Shared
{
    #line 1 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
    using System;

    #line default
    #line hidden
    #line 2 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

    #line default
    #line hidden
    #line 3 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
    using System.ComponentModel.DataAnnotations;

    #line default
    #line hidden
    #line 4 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

    #line default
    #line hidden
    #line 5 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

    #line default
    #line hidden
    #line 6 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

    #line default
    #line hidden
    
    #line 7 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
    using System.Transactions;

    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    
    #line 1 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

#line default
#line hidden
    
    #line 2 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

#line default
#line hidden
    
    #line 3 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
using QuabeLor.Pages.MVC.Views;

#line default
#line hidden
    
    #line 4 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

#line default
#line hidden
    
    #line 5 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
using SIGE.Pages.ViewModels;

#line default
#line hidden
    
    #line 6 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
using Kendo.Mvc.UI;

#line default
#line hidden
    
    #line 8 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
using QuabeLor.Pages.Resources;

#line default
#line hidden
    
    #line 9 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"

#line default
#line hidden
    using QuabeLor.Pages.MVC.Views;
    using SIGERefeitorio.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml")]
    public class _GridProcuraUtilizadoresComRefeicaoRefeitorio : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGE.Pages.ViewModels.GridProcuraGenericaViewModel<SIGERefeitorio.Models.RefeitorioConsumirRefeicoesViewModel>>
    {

		#line hidden

        public _GridProcuraUtilizadoresComRefeicaoRefeitorio()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n\r\n    var gridProcuraUtilizadoresComRefeicaoRefeitorio = new quabelor.GridProcuraG" +
"enerica(\r\n\t\t\"#");

            
            #line 23 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
       Write(Model.GridId);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\"#");

            
            #line 24 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
       Write(Model.SelectedId);

            
            #line default
            #line hidden
            WriteLiteral(@""",
		{
		    anoId: ""#users-grid-ano-toolbar"",
		    turmaId: ""#users-grid-turma-toolbar"",
            escalaoId: ""#users-grid-escaloes-toolbar"",
            produtoId: ""#users-grid-produtos-toolbar"",
		    refeitorioId: quabelor.getSessionObject(""RefeitorioIDSelected""),
		    periodoId: quabelor.getSessionObject(""RefeitorioPeriodoIdSelected""),
            turnoId: quabelor.getSessionObject(""RefeitorioTurnoIdSelected""),
		}
	);

    gridProcuraUtilizadoresComRefeicaoRefeitorio.filterApplyTurmas = function () {
        return {
            anoId: $(""#users-grid-ano-toolbar"").val(),
            produtoId: $(""#users-grid-produtos-toolbar"").val()
        };
    }

</script>

");

            
            #line 47 "..\..\SIGERefeitorio\Views\Shared\_GridProcuraUtilizadoresComRefeicaoRefeitorio.cshtml"
Write(Html.Kendo().Grid<RefeitorioConsumirRefeicoesViewModel>(Model.GridViewModel)
        .Name(Model.GridId)
        .Columns(columns =>
        {
           
            columns.Bound(c => c.Cartao)
            .Width("15%");
            columns.Bound(p => p.ID).Groupable(false).Hidden();

            columns.Bound(c => c.Processo)
            .Width("15%");

            columns.Bound(c => c.Nome);

            columns.Bound(c => c.Ano)
            .Width("10%");

            columns.Bound(c => c.Turma)
            .Width("10%");

            columns.Bound(c => c.Escalao)
            .Width("15%");

        })
        .Selectable(s => s.Mode(Kendo.Mvc.UI.GridSelectionMode.Multiple).Type(Kendo.Mvc.UI.GridSelectionType.Row))
        .Sortable()
        .Scrollable(scr => scr.Height(400))
        .Pageable(pages => pages.ButtonCount(3))
        .ToolBar(toolbar => toolbar.Template(item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
        {
            WriteLiteralTo(__razor_template_writer, "\r\n            <div class=\"utilizadores-grid-toolbar grid-toolbar-inner-container\">");
            WriteLiteralTo(__razor_template_writer, "\r\n                <div class=\"grid-toolbar-item\">");
            WriteLiteralTo(__razor_template_writer, "\r\n                    <label class=\"ano-label\" for=\"ano\">");
            WriteTo(__razor_template_writer, QuabeLor.Pages.Resources.QuabeLorPages.Ano);
            WriteLiteralTo(__razor_template_writer, "</label>\r\n");
            WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                            .Name("users-grid-ano-toolbar")
                            .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                            .DataTextField("Name")
                            .DataValueField("ID")
                            .DataSource(ds => ds.Read("GetAnos", "Ano"))
                            .AutoBind(false)
                            .Events(e =>
                                e
                                .Change("gridProcuraUtilizadoresComRefeicaoRefeitorio.filterChange")
                            )
                    );
            WriteLiteralTo(__razor_template_writer, "\r\n                </div>");
            WriteLiteralTo(__razor_template_writer, "\r\n                <div class=\"grid-toolbar-item text-align-center\">");
            WriteLiteralTo(__razor_template_writer, "\r\n                    <label class=\"turma-label\" for=\"turma\">");
            WriteTo(__razor_template_writer, MioResources.Strings.Turma);
            WriteLiteralTo(__razor_template_writer, "</label>\r\n");
            WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("users-grid-turma-toolbar")
                        .CascadeFrom("users-grid-ano-toolbar")
                        .HtmlAttributes(new { @class = "text-align-left" })
                        .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .DataSource(ds =>
                            ds.Read(read =>
                                read
                                    .Action("GetTurmas", "Turma")
                                    .Data("gridProcuraUtilizadoresComRefeicaoRefeitorio.filterApplyTurmas")
                            )
                            .ServerFiltering(true)
                        )
                        .AutoBind(false)
                        .Events(
                            e =>
                                e
                                .Change("gridProcuraUtilizadoresComRefeicaoRefeitorio.filterChange")
                        )
                    );
            WriteLiteralTo(__razor_template_writer, "\r\n                </div>");
            WriteLiteralTo(__razor_template_writer, "\r\n                <div class=\"grid-toolbar-item text-align-right\">");
            WriteLiteralTo(__razor_template_writer, "\r\n                    <label class=\"turma-label\" for=\"turma\">");
            WriteTo(__razor_template_writer, MioResources.Strings.Escaloes);
            WriteLiteralTo(__razor_template_writer, "</label>\r\n");
            WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("users-grid-escaloes-toolbar")
                        .HtmlAttributes(new { @class = "text-align-left" })
                        .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .DataSource(ds =>
                            ds.Read("GetEscaloes", "Escaloes")
                        )
                        .AutoBind(false)
                        .Events(
                            e =>
                                e
                                .Change("gridProcuraUtilizadoresComRefeicaoRefeitorio.filterChange")
                        )
                    );
            WriteLiteralTo(__razor_template_writer, "\r\n                </div>");
            WriteLiteralTo(__razor_template_writer, "\r\n                <div class=\"grid-toolbar-item text-align-right\">");
            WriteLiteralTo(__razor_template_writer, "\r\n                    <label class=\"turma-label\" for=\"turma\">");
            WriteTo(__razor_template_writer, MioResources.Strings.Pratos);
            WriteLiteralTo(__razor_template_writer, "</label>\r\n");
            WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("users-grid-produtos-toolbar")
                        .HtmlAttributes(new { @class = "text-align-left" })
                        .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .DataSource(ds =>
                            ds.Read("GetProdutosMarcadosDoDia", "Produtos")
                        )
                        .AutoBind(false)
                        .Events(
                            e =>
                                e
                                .Change("gridProcuraUtilizadoresComRefeicaoRefeitorio.filterChange")
                        )
                    );
            WriteLiteralTo(__razor_template_writer, "\r\n                </div>");
            WriteLiteralTo(__razor_template_writer, "\r\n            </div>\r\n        ");
        })))
        .Events(e => e.Change("gridProcuraUtilizadoresComRefeicaoRefeitorio.updateId").DataBound("gridProcuraUtilizadoresComRefeicaoRefeitorio.onGridDataBound"))
        .DataSource(dataSource => dataSource
            .Ajax()
            .Read(read => read.Action(Model.ActionName, Model.ControllerName).Data("gridProcuraUtilizadoresComRefeicaoRefeitorio.filterApply"))
            .ServerOperation(true)
            .PageSize(13)
        )

);

#line default
#line hidden
            WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
