namespace JalroDex.Views.Scheduler
{
    using Kendo.Mvc.UI;
    using System;
    using System.IO;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    #line 10 "..\..\Views\Scheduler\_Teachers.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Scheduler\_Teachers.cshtml"
    using Microsoft.CSharp.RuntimeBinder;
    
    #line default
    #line hidden
    using JalroDex.ViewModels;
    
    #line 8 "..\..\Views\Scheduler\_Teachers.cshtml"
    using JalroDex.Enums;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Scheduler/_Teachers.cshtml")]
    public partial class _Teachers : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Teachers()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Scheduler\_Teachers.cshtml"
  
    ViewBag.Title = MioResources.Strings.Professores.Raw();
    ViewBag.SelectedItemMenuTipo = MainMenuTipos.Horario;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function getHorarioParameters() {\r\n        return {  };\r\n    }\r\n</script>\r" +
"\n\r\n<script");

WriteLiteral(" id=\"teachers-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row\' data-uid=\'#: data.ID #\'>\r\n        ");

WriteLiteral("\r\n\r\n        <td class=\'sg-grid-column sg-grid-column-text-left\'>\r\n            " +
"<p class=\'sg-grid-column-info-top\'>\r\n");

WriteLiteral("                ");

            
            #line 25 "..\..\Views\Scheduler\_Teachers.cshtml"
            Write(MioResources.Strings.Prof_.Raw());

            
            #line default
            #line hidden
WriteLiteral(" #: data.Professor #\r\n            </p>\r\n\r\n            ");

WriteLiteral("<p class='sg-grid-column-info-bottom'>\r\n" +
"                # if(!data.IsDiretorTurma || templateFormatContact(data.Email, '') == '') { #\r\n" +
"                &nbsp;\r\n" +
"                #} else {#\r\n" +
"                #: templateFormatContact(data.Email, '') #\r\n" +
"                #}#\r\n" +
"            </p>\r\n" +
"        </td>\r\n" +
"\r\n" +
"        <td class='sg-grid-column sg-grid-column-text-right'>\r\n" +
"            <p class='sg-grid-column-info-top'>\r\n" +
"                # if(data.IsDiretorTurma) { #\r\n");

WriteLiteral("                ");

            
            #line 41 "..\..\Views\Scheduler\_Teachers.cshtml"
            Write(MioResources.Strings.DirectorTurma.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                #} else {#\r\n");

WriteLiteral("                ");

            
            #line 43 "..\..\Views\Scheduler\_Teachers.cshtml"
            Write(MioResources.Strings.Professor.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                #}#\r\n            </p>\r\n            <p class=\'sg-grid-column" +
"-info-bottom\'>\r\n                # if(data.Disciplinas != \'\') { #\r\n             " +
"   #: data.Disciplinas #\r\n                #} else {#\r\n                &nbsp;\r\n   " +
"             #}#\r\n            </p>\r\n        </td>\r\n    </tr>\r\n</script>\r\n\r\n<sc" +
"ript>\r\n    function templateFormatContact(email, telemovel) {\r\n        var outpu" +
"t = \'\';\r\n\r\n        if (email != \'\') {\r\n            output = email;\r\n        }" +
"\r\n\r\n        if (telemovel != \'\') {\r\n            if (email != \'\') {\r\n            " +
"    output += \', \' + telemovel;\r\n            } else {\r\n                output =" +
" telemovel;\r\n            }\r\n        }\r\n        return output;\r\n    }\r\n\r\n    var " +
"teachersClientRowTemplate = kendo.template($(\"#teachers-client-row-template\").ht" +
"ml());\r\n\r\n    function onDataBound(e) {\r\n        updateCustomGridPaginationIndex" +
"(\"#sg-grid-teachers\");\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-schedule sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2711), Tuple.Create("\"", 2741)
            
            #line 119 "..\..\Views\Scheduler\_Teachers.cshtml"
, Tuple.Create(Tuple.Create("", 2719), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Horario.Raw()
            
            #line default
            #line hidden
, 2719), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 124 "..\..\Views\Scheduler\_Teachers.cshtml"
               Write(Html.Kendo().Grid<SchedulerTeachers>()
                    .Name("sg-grid-teachers")
                    .ClientRowTemplate("#=teachersClientRowTemplate(data)#")
                        .Scrollable()
                        .DataSource(dataSource => dataSource
                            .Ajax()
                            .PageSize(8)
                            .Model(m =>
                            {
                                m.Id(p => p.ID);
                                m.Field(p => p.Foto);
                                m.Field(p => p.Professor);
                                m.Field(p => p.Email);
                                m.Field(p => p.Telemovel);
                                m.Field(p => p.IsDiretorTurma);
                                m.Field(p => p.Disciplinas);
                            }).Read(read => read.Action("GetTeachers", "Scheduler").Data("getHorarioParameters")))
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
