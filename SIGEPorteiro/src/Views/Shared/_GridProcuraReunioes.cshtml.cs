namespace SIGEPorteiro.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_GridProcuraReunioes.cshtml")]
    public class _GridProcuraReunioes : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGE.Pages.ViewModels.GridProcuraGenericaViewModel<SIGEPorteiro.Models.Wizards.ReunioesWizardModel>> {
        public _GridProcuraReunioes() {
        }
        public override void Execute() {
            WriteLiteral("<script");
WriteLiteral(" type=\"text/javascript\"");
WriteLiteral(">\r\n    var gridProcuraReunioes = new quabelor.GridProcuraGenerica(\r\n\t\t\"#");
            
            
            #line 2 "..\..\Views\Shared\_GridProcuraReunioes.cshtml"
                                 Write(Model.GridId);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\"#");
            
            
            #line 3 "..\..\Views\Shared\_GridProcuraReunioes.cshtml"
                        Write(Model.SelectedId);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        {\r\n            GrupoID: \"#users-grid-group-toolbar\",\r\n            Tu" +
"rmaID: \"#users-grid-class-toolbar\",\r\n            nomeOuCartaoOuProcesso: \"#" +
"users-grid-search-toolbar\",\r\n            filtro: \"#users-grid-search-filtro" +
"-toolbar\"\r\n        },\r\n        \"Id\"\r\n        );\r\n</script>\r\n\r\n");
            
            
            #line 17 "..\..\Views\Shared\_GridProcuraReunioes.cshtml"
Write(Html.Kendo().Grid(Model.GridViewModel)
    .Name(Model.GridId)
    .Columns(columns =>
        {

            columns.Bound(p => p.Processo).Width("15%");
            columns.Bound(p => p.Id).Groupable(false).Hidden(true);            
            columns.Bound(p => p.Data).Format(QuabeLor.Core.Utils.FormatUtils.DateFormatGrid).Width("15%");
            columns.Bound(p => p.Hora).Width("15%");
            columns.Bound(p => p.NomeDT);
            columns.Bound(p => p.NomeEE);
        }
    )
    .Pageable()
    .Selectable()
    .Sortable()
    .Scrollable()
    .Pageable(pages => pages.ButtonCount(3))
    .ToolBar(toolbar => toolbar.Template(item => new HelperResult(__razor_template_writer => {
WriteLiteralTo(__razor_template_writer, "\r\n            <div class=\"utilizadores-grid-toolbar grid-toolbar-inner-container\" st" +
"yle=\"white-space: nowrap;\">\r\n                <div class=\"grid-toolbar-item\">\r\n  " +
"                  <label class=\"grupo-label\" for=\"group\">");
WriteTo(__razor_template_writer, MioResources.Strings.Grupo);
WriteLiteralTo(__razor_template_writer, "</label>\r\n");
WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                              .Name("users-grid-group-toolbar")
                              .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                              .DataTextField("Name")
                              .DataValueField("ID")
                              .AutoBind(false)
                              .Events(e => e.Change("gridProcuraReunioes.filterChange"))
                              .DataSource(ds => ds.Read(Model.SoProfessoresEAlunos ?
                              "GetGruposPofessoresEAlunos" : "GetGruposActivos", "UtilizadorGrupo")));
WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div class=\"grid-toolbar-item\">\r\n      " +
"              <label class=\"turma-label\" for=\"turma\">");
WriteTo(__razor_template_writer, MioResources.Strings.Turma);
WriteLiteralTo(__razor_template_writer, "</label>\r\n");
WriteTo(__razor_template_writer, Html.Kendo().DropDownList().Name("users-grid-class-toolbar")
                                 .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                                 .DataTextField("Name")
                                 .DataValueField("ID")
                                 .AutoBind(false)
                                 .Events(e => e.Change("gridProcuraReunioes.filterChange"))
                                 .DataSource(ds => ds.Read("GetTurmasActivas", "Turma")));
WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div class=\"grid-toolbar-item\">\r\n      " +
"              <label class=\"filtro-label\" for=\"filtro\" style=\"padding-left:3px;\">");
WriteTo(__razor_template_writer, MioResources.Strings.Filtro);
WriteLiteralTo(__razor_template_writer, "</label>\r\n");
WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
    .Name("users-grid-search-filtro-toolbar")
    .OptionLabel(new {ID = 1, Name = "Todos"})
    .DataTextField("Name")
    .DataValueField("ID")
    .AutoBind(false)
    .Events(e => e.Change("gridProcuraReunioes.filterChange"))
    .DataSource(ds => ds.Read("GetNomeCartaoProcesso", "Grids")));
WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div class=\"grid-toolbar-item\">\r\n");
WriteTo(__razor_template_writer, Html.Kendo().AutoComplete()
    .Name("users-grid-search-toolbar")
    .DataTextField("Name")
    .Filter("contains")
    .Events(e => e.DataBound("gridProcuraReunioes.filterChange"))
    .HtmlAttributes(new { @style = "width:100%" })
    .Delay(1000));
WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n            </div>\r\n        ");
        })))
    .Events(e => e.Change("gridProcuraReunioes.updateId").DataBound("gridProcuraReunioes.onGridDataBound"))
    .DataSource(dataSource => dataSource
        .Ajax()
        .ServerOperation(true)
        .Read(read => read.Action(Model.ActionName, Model.ControllerName).Data("gridProcuraReunioes.filterApply"))
        .PageSize(20)
    )
);

            
            #line default
            #line hidden
WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
