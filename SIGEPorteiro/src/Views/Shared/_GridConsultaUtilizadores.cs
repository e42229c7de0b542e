/*
 * Renders a user lookup grid. The page first writes a script that creates a
 * `gridConsultaUtilizadores` object, passing it the grid id, the selected-id element and the
 * selectors of three toolbar filter widgets. It then renders a Kendo grid of `UtilizadorConsulta`
 * rows whose events and read requests call back into that object by name. `WriteToolbar` builds
 * the group and establishment drop-downs and the name/card/process search box that the script's
 * selectors point at.
 */
using System.IO;
using System.Web.WebPages;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Pages.MVC.Views;
using SIGE.Business.Data.Projections;
using SIGE.Pages.ViewModels;

namespace SIGEPorteiro.Views.Shared
{
    [PageVirtualPath("~/Views/Shared/_GridConsultaUtilizadores.cshtml")]
    public class _GridConsultaUtilizadores : ExtensibleViewPage<GridProcuraGenericaViewModel<UtilizadorConsulta>>
    {
        public _GridConsultaUtilizadores()
        {
        }

        public override void Execute()
        {
            // This script has to come before the grid, because the grid's Change, DataBound and
            // Read handlers all name `gridConsultaUtilizadores`. Each selector in the option
            // object has to match a widget `Name` set in `WriteToolbar`.
            WriteLiteral("    <script type=\"text/javascript\">\r\n    var gridConsultaUtilizadores = new quabelor.GridProcuraGenerica(\r\n\t\t\"#");
            Write(Model.GridId);
            WriteLiteral("\",\r\n\t\t\"#");
            Write(Model.SelectedId);
            WriteLiteral("\",\r\n\t\t{\r\n\t\t    GrupoID: \"#users-grid-group-toolbar\",\r\n            nomeOuCartaoOuProcesso: \"#users-grid-search-toolbar\",\r\n            EstabID: \"#users-grid-estab-toolbar\"\r\n\t\t}\r\n\t);\r\n    </script>\r\n\r\n");

            WriteLiteral("    ");
            Write(Html.Kendo().Grid<UtilizadorConsulta>(Model.GridViewModel)
                .Name(Model.GridId)
                .Columns(columns =>
                {
                    columns.Bound(p => p.Nome);
                    columns.Bound(p => p.NumProcesso);

                    // The ID is bound but hidden and cannot be grouped. It stays in each row's
                    // data without showing as a column.
                    columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                    columns.Bound(p => p.NumCartao).Width("15%");

                    columns.Bound(p => p.Grupo);
                    columns.Bound(p => p.Estabelecimentos).Width("20%");
                })
                .Pageable()
                .Selectable()
                .Sortable()
                .Scrollable()
                .Pageable(pages => pages
                    .ButtonCount(3))
                .ToolBar(toolbar => toolbar.Template(item => new HelperResult(writer => WriteToolbar(writer))))
                .Events(e => e.Change("gridConsultaUtilizadores.updateId")
                    .DataBound("gridConsultaUtilizadores.onGridDataBound")
                )
                .DataSource(dataSource => dataSource
                    .Ajax()
                    .ServerOperation(true)
                    .Read(read => read
                        .Action(Model.ActionName, Model.ControllerName)
                        .Data("gridConsultaUtilizadores.filterApply")
                    )
                    .PageSize(20)
                ));
            WriteLiteral("\r\n");
        }

        /// <summary>
        /// Writes into the writer that the toolbar template's `HelperResult` hands it, not into the
        /// page output. This places the markup inside the grid's toolbar.
        /// </summary>
        private void WriteToolbar(TextWriter writer)
        {
            WriteLiteralTo(writer, "\r\n            <div class=\"utilizadores-grid-toolbar grid-toolbar-inner-container\">\r\n                <div class=\"grid-toolbar-item\">\r\n                    <label class=\"grupo-label\" for=\"group\">");
            WriteTo(writer, MioResources.Strings.Grupo);
            WriteLiteralTo(writer, "</label>\r\n");
            // If `SoProfessoresEAlunos` is true, groups are read from
            // `GetGruposPofessoresEAlunos`, otherwise from `GetGruposActivos`, both on
            // `UtilizadorGrupo`. With `AutoBind(false)`, the list is not read when the page loads.
            WriteTo(writer, Html.Kendo().DropDownList()
                .Name("users-grid-group-toolbar")
                .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                .DataTextField("Name")
                .DataValueField("ID")
                .AutoBind(false)
                .Events(e => e.Change("gridConsultaUtilizadores.filterChange"))
                .DataSource(ds => ds.Read(Model.SoProfessoresEAlunos ? "GetGruposPofessoresEAlunos" : "GetGruposActivos", "UtilizadorGrupo")));
            WriteLiteralTo(writer, "\r\n                </div>\r\n                <div class=\"grid-toolbar-item\">\r\n                    <label class=\"estabelecimentos-label\" for=\"estabelecimentos\">");
            WriteTo(writer, MioResources.Strings.Estabelecimento);
            WriteLiteralTo(writer, "</label>\r\n");
            // Establishments always come from `GetEstabelecimentos` on `Estabelecimento`. A change
            // here triggers the same `filterChange` handler as the group list.
            WriteTo(writer, Html.Kendo().DropDownList()
                .Name("users-grid-estab-toolbar")
                .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                .DataTextField("Name")
                .DataValueField("ID")
                .AutoBind(false)
                .Events(e => e.Change("gridConsultaUtilizadores.filterChange"))
                .DataSource(ds => ds.Read("GetEstabelecimentos", "Estabelecimento")));
            WriteLiteralTo(writer, "\r\n                </div>\r\n                <div class=\"grid-toolbar-item\">\r\n");
            // Unlike the drop-downs, the search box calls `filterChange` on DataBound, not on
            // Change. It waits 1000 ms after typing and matches suggestions that contain the text.
            WriteTo(writer, Html.Kendo().AutoComplete()
                .Name("users-grid-search-toolbar")
                .DataTextField("Name")
                .Filter("contains")
                .Events(e => e.DataBound("gridConsultaUtilizadores.filterChange"))
                .Placeholder(MioResources.Strings.Nome_cartao_ou_processo)
                .HtmlAttributes(new { style = "width:100%" })
                .Delay(1000));
            WriteLiteralTo(writer, "\r\n                </div>\r\n            </div>\r\n        ");
        }
    }
}
