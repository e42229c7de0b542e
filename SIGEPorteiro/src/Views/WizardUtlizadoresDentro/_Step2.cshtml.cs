#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardUtlizadoresDentro
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Core.Utils;
    using CalteviaResources;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC.Views;
    using SIGE.Pages;
    using SIGEPorteiro.ViewModels;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardUtlizadoresDentro/_Step2.cshtml")]
    public class _Step2 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.UtilizadoresDentroViewModel>
    {
        public _Step2()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<script>\r\n\r\n    function getFilter() {\r\n        return {\r\n            grupoid: $(\"#users-grid-gr" +
"oup-toolbar\").data(\"kendoDropDownList\").value(),\r\n            turmaid: $(\"#users-grid-cl" +
"ass-toolbar\").data(\"kendoDropDownList\").value(),\r\n            search: $(\"#users-grid-se" +
"arch-toolbar\").data(\"kendoAutoComplete\").value()\r\n        };\r\n    }\r\n    function" +
" utilizadoresDentroFilterChange() {\r\n\r\n        $(\"#grid-utilizador-dentro-procura" +
"\").data(\"kendoGrid\").dataSource.read();\r\n\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"substituir-cartao-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 35 "..\..\Views\WizardUtlizadoresDentro\_Step2.cshtml"
                  Write(CalteviaResources.Strings.Pesquisa);

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Views\WizardUtlizadoresDentro\_Step2.cshtml"
       Write(Html.Kendo().Grid<UtilizadoresDentroViewModel>()
            .Name("grid-utilizador-dentro-procura")
            .Columns(columns =>
            {
                columns.Bound(p => p.ID).Hidden();
                columns.Bound(p => p.Processo).Title(CalteviaResources.Strings.Processo).Width("10%");
                columns.Bound(p => p.CardNumber).Title(CalteviaResources.Strings.Cartao).Width("10%");
                columns.Bound(p => p.Nome).Title(CalteviaResources.Strings.Nome).Width("30%");
                columns.Bound(p => p.Data).Title(CalteviaResources.Strings.Data).Width("20%").Format(FormatUtils.DateTimeFormatGrid);
                columns.Bound(p => p.Local).Title(CalteviaResources.Strings.Local).Width("30%");
            })
            .DataSource(dataSource => dataSource.Ajax().Read(read =>
                    read.Action("Read", "WizardUtlizadoresDentro")
                        .Data("getFilter")).PageSize(18)
            )
            .Sortable().Pageable(pages => pages.ButtonCount(3))
            .ToolBar(toolbar => toolbar.Template(item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
            {
                WriteLiteralTo(__razor_template_writer, "\r\n            <div");
                WriteLiteralTo(__razor_template_writer, " class=\"utilizadores-grid-toolbar grid-toolbar-inner-container\"");
                WriteLiteralTo(__razor_template_writer, ">\r\n                <div");
                WriteLiteralTo(__razor_template_writer, " class=\"grid-toolbar-item\"");
                WriteLiteralTo(__razor_template_writer, ">\r\n                    <label");
                WriteLiteralTo(__razor_template_writer, " class=\"grupo-label\"");
                WriteLiteralTo(__razor_template_writer, " for=\"group\"");
                WriteLiteralTo(__razor_template_writer, ">");
                WriteTo(__razor_template_writer, CalteviaResources.Strings.Grupo);
                WriteLiteralTo(__razor_template_writer, "</label>\r\n");
                WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("users-grid-group-toolbar")
                        .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .DataSource(ds => ds.Read("GetGruposActivos", "UtilizadorGrupo"))
                        .AutoBind(false)
                        .Events(e => e.Change("utilizadoresDentroFilterChange")));
                WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div");
                WriteLiteralTo(__razor_template_writer, " class=\"grid-toolbar-item\"");
                WriteLiteralTo(__razor_template_writer, ">\r\n                    <label");
                WriteLiteralTo(__razor_template_writer, " class=\"turma-label\"");
                WriteLiteralTo(__razor_template_writer, " for=\"turma\"");
                WriteLiteralTo(__razor_template_writer, ">");
                WriteTo(__razor_template_writer, CalteviaResources.Strings.Turma);
                WriteLiteralTo(__razor_template_writer, "</label>\r\n");
                WriteTo(__razor_template_writer, Html.Kendo().DropDownList()
                        .Name("users-grid-class-toolbar")
                        .OptionLabel(QuabeLor.Pages.Resources.QuabeLorPages.Todos)
                        .DataTextField("Name")
                        .DataValueField("ID")
                        .DataSource(ds => ds.Read("GetTurmasActivas", "Turma"))
                        .AutoBind(false)
                        .Events(e => e.Change("utilizadoresDentroFilterChange")));
                WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n                <div");
                WriteLiteralTo(__razor_template_writer, " class=\"grid-toolbar-item\"");
                WriteLiteralTo(__razor_template_writer, ">\r\n");
                WriteTo(__razor_template_writer, Html.Kendo().AutoComplete()
                        .Name("users-grid-search-toolbar")
                        .DataTextField("Name")
                        .Filter("contains")
                        .Placeholder(CalteviaResources.Strings.Nome_cartao_ou_processo)
                        .Events(e=>e.DataBound("utilizadoresDentroFilterChange").Change("utilizadoresDentroFilterChange"))
                        .HtmlAttributes(new { style = "width:100%" })
                        .Delay(1000)
                        );
                WriteLiteralTo(__razor_template_writer, "\r\n                </div>\r\n            </div>\r\n        ");
            }))
            )
            );

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        \r\n    </ol>\r\n</div>\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
