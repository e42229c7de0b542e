namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.ViewModels;
    using SIGE.Business.Apps;
    using SIGE.Pages.Models;
    using System;
    using System.Web.WebPages;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueHorario.tmpl.cshtml")]
    public class _quiosqueHorario_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueHorario_tmpl()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-horario-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-horario-page-container\" class=\"height100\"></div>\r\n</script" +
">\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-horario-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    ");



WriteLiteral("\r\n\r\n");

            
            #line 16 "..\..\..\Views\Templates\_quiosqueHorario.tmpl.cshtml"
    
    #line default
    #line hidden
WriteLiteral("    ");

            
            #line 16 "..\..\..\Views\Templates\_quiosqueHorario.tmpl.cshtml"
      Write(Html.Micro().SchedulerTouch<HorarioViewModel>(new SchedulerPagerOptionViewModel
    {
        ContainerId = "horario-user-sheduler-container",
        SchedulerId = "horario-user-sheduler",
        EventTemplateId = "horario-user-event-template",
        DateHeaderTemplateId = "horario-user-header-template",
        MajorTimeHeaderTemplateId = "horario-user-major-time-template",
        Date = SIGE.Business.Apps.App.DB2.Now.Date,
        StartTime = SIGE.Business.Apps.App.DB2.Now.Date.AddHours(SIGE.Business.Apps.App.Parametros.Gerais.HorarioInicio.AsInt()),
        EndTime = SIGE.Business.Apps.App.DB2.Now.Date.AddHours(SIGE.Business.Apps.App.Parametros.Gerais.HorarioFim.AsInt()),
        ReadActionDataParametersHandler = "quabelor.quiosque.HandleHorarioPath.getUserId",
        ReadActionName = "ReadHorarioUtilizador",
        ReadControllerName = "Horario",
        ShowWorkHours = false,
        Width = "98%",
        ScrollDuration = 500,
        ToClientTemplate = true
    }));

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" id=\"horario-user-event-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div class=\'scheduler-touch-event-template\' style=\"background-color:#=Color" +
"Back #; color:#=ColorText #\">\r\n        <div class=\"center\">\r\n            <p c" +
"lass=\"description\">#= description #</p>\r\n            <p class=\"time\">\r\n       " +
"         #= kendo.toString(start, \'HH:mm\') #-#= kendo.toString(end, \'HH:mm\') " +
"#\r\n            </p>\r\n            <p class=\"salas\">\r\n                #= Salas " +
"#\r\n            </p>\r\n        </div>\r\n    </div>\r\n</script>\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" id=\"horario-user-header-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div class=\'scheduler-touch-header-template k-block\'>\r\n        #=kendo.to" +
"String(date, \'dddd\')#\r\n    </div>\r\n</script>\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" id=\"horario-user-major-time-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div class=\'scheduler-touch-major-time-template bold\'>\r\n        #= kend" +
"o.toString(date, \'HH:mm\') #\r\n    </div>\r\n</script>\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _horarioViewShownCallback() {\r\n        $(\"#quiosque-functionalit" +
"y-bar-wrapper .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\", " +
"\"");

            
            #line 72 "..\..\..\Views\Templates\_quiosqueHorario.tmpl.cshtml"
                                                                                    Write(Url.Content("~/Content/icons/Quiosque/icone_horario.svg"));

            
            #line default
            #line hidden
WriteLiteral(@""");
        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.QuiosqueSistema, ""horario"",
                    """);

            
            #line 74 "..\..\..\Views\Templates\_quiosqueHorario.tmpl.cshtml"
                        Write(Html.Raw(MioResources.Strings.Horario.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-horario\");\r\n        quabelor.quiosque.HandleHorarioPath.refreshH" +
"orario();\r\n    }\r\n\r\n");


WriteLiteral("    ");

            
            #line 79 "..\..\..\Views\Templates\_quiosqueHorario.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-horario-template", "quabelor.quiosque.HandleHorarioPath.renderHandleHorarioPage", "", "_horarioViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n");
        }
    }
}
