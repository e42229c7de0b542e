/*
 * Renders a pageable, searchable grid of Acompanhante records from which one row can be picked. It
 * follows the same pattern as the Acompanhado grid. A script creates the global
 * gridProcuraAcompanhantes helper, and the grid's events, Ajax read requests and toolbar filter
 * then call back into it. There is a single name, card or document filter and no class dropdown.
 */
using System.Web.WebPages;
using Kendo.Mvc.UI;
using QuabeLor.Pages.MVC.Views;
using SIGE.Business.Data2.Projections;
using SIGE.Pages.ViewModels;

namespace SIGEPorteiro.Views.Shared
{
    /// <summary>
    /// Criação da Grid de Pesquisa de Acompanhantes, para a funcionalidade Autocompletar.
    /// O nome não é parametrizado para evitar erros de digitação.
    /// </summary>
    [PageVirtualPath("~/Views/Shared/_GridProcuraAcompanhantes.cshtml")]
    public class _GridProcuraAcompanhantes : ExtensibleViewPage<GridProcuraGenericaViewModel<Acompanhante>>
    {
        public override void Execute()
        {
            // The helper variable has to be declared before the grid's startup script refers to
            // its updateId, onGridDataBound, filterApply and filterChange methods.
            WriteLiteral("<script type=\"text/javascript\">\r\n\r\n");
            WriteLiteral("\r\n\r\n\tvar gridProcuraAcompanhantes = new quabelor.GridProcuraGenerica();\r\n\tgridProcuraAcompanhantes.init(\r\n\t\t\"#");
            Write(Model.GridId);
            WriteLiteral("\",\r\n\t\t\"#");
            Write(Model.SelectedId);
            // Only one filter selector is passed. It must match the AutoComplete Name in the
            // toolbar below.
            WriteLiteral("\",\r\n\t\t{ nomeOuCartaoOuProcesso: \"#acompanhantes-grid-search-toolbar\" }\r\n\t);\r\n\r\n</script>\r\n\r\n");

            Write(
                Html.Kendo().Grid<Acompanhante>(Model.GridViewModel)
                    .Name(Model.GridId)
                    .Columns(columns =>
                    {
                        // NumCartao and NumDocumento take 25% each, leaving 50% for Nome. The
                        // hidden ID column keeps the key in each row's data for updateId.
                        columns.Bound(p => p.NumCartao).Width("25%");
                        columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                        columns.Bound(p => p.Nome);
                        columns.Bound(p => p.NumDocumento).Width("25%");
                    })
                    .Pageable()
                    .Selectable()
                    .Sortable()
                    .Scrollable(scr => scr.Height(400))
                    .Pageable(pages => pages.ButtonCount(3))
                    .Events(e => e.Change("gridProcuraAcompanhantes.updateId")
                                    .DataBound("gridProcuraAcompanhantes.onGridDataBound"))
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .ServerOperation(true)
                        .Read(read => read.Action(Model.ActionName, Model.ControllerName).Data("gridProcuraAcompanhantes.filterApply"))
                        .PageSize(20)
                    )
                    .ToolBar(toolbar => toolbar
                        .Template(item => new HelperResult(writer =>
                        {
                            WriteLiteralTo(writer, "\r\n\t\t\t<div class=\"utilizadores-grid-toolbar\">\r\n");
                            // The field fills the whole toolbar because it is its only widget. It
                            // waits 1000 ms after typing stops and matches on Contains.
                            WriteTo(writer, Html.Kendo().AutoComplete()
                                .Name("acompanhantes-grid-search-toolbar")
                                .DataTextField("Name")
                                .Filter(FilterType.Contains)
                                .Events(e => e
                                    .DataBound("gridProcuraAcompanhantes.filterChange")
                                    .Change("gridProcuraAcompanhantes.filterChange")
                                ).Placeholder(CalleNor.Strings.Nome_cartao_ou_processo)
                                .HtmlAttributes(new { @style = "width:100%" }).Delay(1000));
                            WriteLiteralTo(writer, "\r\n\t\t\t</div>\r\n\t\t");
                        }))
                    )
            );
        }
    }
}
