/*
 * Renders a pageable, searchable grid of Acompanhado records from which one row can be picked.
 * Execute first emits a script that creates a global gridProcuraAcompanhados helper and passes it
 * the grid selector, the selected-ID selector and the selectors of two toolbar filters. It then
 * renders the Kendo grid, whose events, read requests and toolbar widgets all call back into that
 * helper by name. Rows come by Ajax from the model's action and controller, with paging and
 * sorting done on the server.
 */
using System.Web.WebPages;
using Kendo.Mvc.UI;
using QuabeLor.Pages.MVC.Views;
using SIGE.Business.Data2.Projections;
using SIGE.Pages.ViewModels;

namespace SIGEPorteiro.Views.Shared
{
    /// <summary>
    /// Criação da Grid de Pesquisa de Acompanhados, para a funcionalidade Autocompletar.
    /// O nome não é parametrizado para evitar erros de digitação.
    /// </summary>
    [PageVirtualPath("~/Views/Shared/_GridProcuraAcompanhados.cshtml")]
    public class _GridProcuraAcompanhados : ExtensibleViewPage<GridProcuraGenericaViewModel<Acompanhado>>
    {
        public override void Execute()
        {
            // The script is written before the grid so that the helper variable exists when the
            // grid's own startup script looks up the handler names given below.
            WriteLiteral("    <script type=\"text/javascript\">\r\n\r\n");
            WriteLiteral("\r\n\r\n\tvar gridProcuraAcompanhados = new quabelor.GridProcuraGenerica();\r\n\tgridProcuraAcompanhados.init(\r\n\t\t\"#");
            // A leading # turns GridId into an id selector. The same value names the grid below,
            // so the two always match.
            Write(Model.GridId);
            WriteLiteral("\",\r\n\t\t\"#");
            Write(Model.SelectedId);
            // These selectors must equal the Name values of the autocomplete and dropdown in the
            // toolbar template. Otherwise the helper cannot find the filter inputs.
            WriteLiteral("\",\r\n\t\t{\r\n\t\t\tnomeOuCartaoOuProcesso: \"#acompanhados-grid-search-toolbar\",\r\n            turma: \"#acompanhados-grid-search-turma-toolbar\"\r\n\t\t}\r\n\t);\r\n\r\n    </script>\r\n\r\n");
            WriteLiteral("    ");

            // Estas grids só possuem colunas que apresentam o NumCartao e o Nome, mas necessitam do ID, logo esse pode encontrar-se escondido
            Write(
                Html.Kendo().Grid<Acompanhado>(Model.GridViewModel)
                    .Name(Model.GridId)
                    .Columns(columns =>
                    {
                        // NumCartao and NumProcesso take 25% each, so Nome gets the remaining 50%
                        // of the width.
                        columns.Bound(p => p.NumCartao).Width("25%");
                        columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                        columns.Bound(p => p.Nome);
                        columns.Bound(p => p.NumProcesso).Width("25%");
                    })
                    .Pageable()
                    .Selectable()
                    .Sortable()
                    .Scrollable(scr => scr.Height(400))
                    .Pageable(pages => pages.ButtonCount(3))
                    .Events(e => e.Change("gridProcuraAcompanhados.updateId")
                                    .DataBound("gridProcuraAcompanhados.onGridDataBound"))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .ServerOperation(true)
                        .Read(read => read.Action(Model.ActionName, Model.ControllerName).Data("gridProcuraAcompanhados.filterApply"))
                        .PageSize(20)
                    )
                    .ToolBar(toolbar => toolbar
                        .Template(item => new HelperResult(writer =>
                        {
                            // Toolbar markup goes to the template's writer rather than to the page
                            // output, so it lands inside the grid's toolbar.
                            WriteLiteralTo(writer, "\r\n\t\t\t<div class=\"utilizadores-grid-toolbar\">\r\n");
                            // Suggestions are matched anywhere in the text. Delay(1000) waits one
                            // second after the last keystroke before searching. Both DataBound and
                            // Change call filterChange, so the helper hears of new suggestions and
                            // of a committed value.
                            WriteTo(writer, Html.Kendo().AutoComplete()
                                .Name("acompanhados-grid-search-toolbar")
                                .DataTextField("Name")
                                .Filter(FilterType.Contains)
                                .Events(e => e
                                    .DataBound("gridProcuraAcompanhados.filterChange")
                                    .Change("gridProcuraAcompanhados.filterChange")
                                ).Placeholder(CalleNor.Strings.Nome_cartao_ou_processo)
                                .HtmlAttributes(new { @style = "width:65%" }).Delay(1000));

                            WriteLiteralTo(writer, "\r\n\r\n\t\t\t\t<label class=\"turma-label\" for=\"turma\">");
                            WriteTo(writer, CalleNor.Strings.Turma);
                            WriteLiteralTo(writer, "</label>\r\n");
                            // The OptionLabel adds an empty first entry meaning all classes.
                            // AutoBind(false) defers the GetTurmasActivas request on the Turma
                            // controller until the list is first opened. The ID field is the value
                            // the helper reads.
                            WriteTo(writer, Html.Kendo().DropDownList()
                                .Name("acompanhados-grid-search-turma-toolbar")
                                .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                                .DataTextField("Name")
                                .DataValueField("ID")
                                .AutoBind(false)
                                .Events(e => e.Change("gridProcuraAcompanhados.filterChange"))
                                .DataSource(ds => ds.Read("GetTurmasActivas", "Turma"))
                                .HtmlAttributes(new { @style = "width:25%" }));
                            WriteLiteralTo(writer, "\r\n                </div>\r\n\t\t");
                        }))
                    )
            );
            WriteLiteral("\r\n");
        }
    }
}
