namespace JalroDex.Views.Scheduler
{
    using Kendo.Mvc.UI;
    using System;
    using System.IO;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    #line 10 "..\..\Views\Scheduler\_Subjects.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Scheduler\_Subjects.cshtml"
    using Microsoft.CSharp.RuntimeBinder;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Scheduler\_Subjects.cshtml"
    using JalroDex.Enums;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Scheduler\_Subjects.cshtml"
    using JalroDex.ViewModels;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Scheduler/_Subjects.cshtml")]
    public partial class _Subjects : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Subjects()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Scheduler\_Subjects.cshtml"
  
    ViewBag.Title = MioResources.Strings.Professores.Raw();
    ViewBag.SelectedItemMenuTipo = MainMenuTipos.Horario;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function getHorarioParameters() {\r\n        return { };\r\n    }\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"subgects-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row\' data-uid=\'#: data.ID #\'>\r\n        <td class=\'sg-grid-column" +
" sg-grid-column-text-left\'>\r\n            <span>#: data.Disciplina #</span><br/" +
">\r\n            <span>#: data.Professor #</span>\r\n        </td>\r\n        <t" +
"d class=\'sg-grid-column sg-grid-column-text-left\' >\r\n            <span>");

            
            #line 24 "..\..\Views\Scheduler\_Subjects.cshtml"
            Write(MioResources.Strings.Segunda_Feira.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span><br/>\r\n            <span class=\"disciplina-horas\">#: data.SegundaHoras #</" +
"span>\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-column-text-left" +
"\'>\r\n            <span>");

            
            #line 28 "..\..\Views\Scheduler\_Subjects.cshtml"
            Write(MioResources.Strings.Terca_Feira.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span><br />\r\n            <span class=\"disciplina-horas\">#: data.TercaHoras #</span" +
">\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-column-text-left\'>" +
"\r\n            <span>");

            
            #line 31 "..\..\Views\Scheduler\_Subjects.cshtml"
            Write(MioResources.Strings.Quarta_Feira.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span><br />\r\n            <span class=\"disciplina-horas\">#: data.QuartaHoras #</spa" +
"n>\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-column-text-left" +
"\'>\r\n            <span>");

            
            #line 34 "..\..\Views\Scheduler\_Subjects.cshtml"
            Write(MioResources.Strings.Quinta_Feira.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span><br />\r\n            <span class=\"disciplina-horas\">#: data.QuintaHoras #</spa" +
"n>\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-column-text-left" +
"\'>\r\n            <span>");

            
            #line 37 "..\..\Views\Scheduler\_Subjects.cshtml"
            Write(MioResources.Strings.Sexta_Feira.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span><br />\r\n            <span class=\"disciplina-horas\">#: data.SextaHoras #</spa" +
"n>\r\n        </td>\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var subgectsClientRow" +
"Template = kendo.template($(\"#subgects-client-row-template\").html());\r\n\r\n    f" +
"unction onDataBound(e) {\r\n        updateCustomGridPaginationIndex(\"#sg-grid-subgec" +
"ts\");\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-schedule sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2068), Tuple.Create("\"", 2102)
            
            #line 61 "..\..\Views\Scheduler\_Subjects.cshtml"
, Tuple.Create(Tuple.Create("", 2076), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Disciplinas.Raw()
            
            #line default
            #line hidden
, 2076), false)
);

WriteLiteral("/>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 64 "..\..\Views\Scheduler\_Subjects.cshtml"
               Write(Html.Kendo().Grid<HorarioDisciplinas>()
                    .Name("sg-grid-subgects")
                    .ClientRowTemplate("#=subgectsClientRowTemplate(data)#")
                    .Scrollable()
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(8)
                        .Model(m =>
                        {
                            m.Id(p => p.ID);
                            m.Field(p => p.Disciplina);
                            m.Field(p => p.SegundaHoras);
                            m.Field(p => p.TercaHoras);
                            m.Field(p => p.QuartaHoras);
                            m.Field(p => p.QuintaHoras);
                            m.Field(p => p.SextaHoras);
                        }).Read(read => read.Action("GetSubjects", "Scheduler").Data("getHorarioParameters")))
                    .Events(events => events.DataBound("onDataBound"))
                    .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" class=\"sg-grid-pager-container sg-grid-pager-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n    " +
"    </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
