namespace SIGEPorteiro.Views.WizardConsultarHorario
{
using System;

using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;

using System.Web.WebPages;

#line 8 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"
using MioResources;

#line default
#line hidden

#line 9 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardConsultarHorario/_WizardConsultarHorarioForm.cshtml")]
    public class _WizardConsultarHorarioForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.ConsultarHorarioViewModel>
    {
        public _WizardConsultarHorarioForm()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t// init custom wizard plugin\r\n\t$(\'#mio-wizard-form\').wizard();\r\n\t//$(\'#mi" +
"o-wizard-form\').wizard({ stepsClass: \'.wizard-step\', jumpButtonClass: \'.wizard-j" +
"ump\', animation: {} });\r\n</script>\r\n<form");

WriteLiteral(" id=\"mio-wizard-form\"");

WriteLiteral(" class=\"mio-wizard-form\"");

WriteLiteral(">\r\n\t<fieldset>\r\n\t\t<legend></legend>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"horario\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"
            Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\'wizCH.schedulerUpdate\'");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 658), Tuple.Create("\"", 718)
           
#line 23 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"
, Tuple.Create(Tuple.Create("", 666), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Seguinte)
           
#line default
#line hidden
, 666), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(" data-step-filter=\"horario\"");

WriteLiteral(">\r\n");

            
            #line 27 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"
            Html.RenderPartial("_GenericWizardStepHorarioUser");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 982), Tuple.Create("\"", 1011)
           
#line 29 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"
, Tuple.Create(Tuple.Create("", 990), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Voltar)
           
#line default
#line hidden
, 990), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</fieldset>\r\n</form>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tvar wizCH = new quabelor.WizardConsultarHorario();\r\n\twizCH.init({\r\n\t    $g" +
"rid: $(\'#users-grid\').data(\'kendoGrid\'),\r\n\t    $fieldUser: $(\"#WizardUserId\")\r\n" +
"\t});\r\n</script>\r\n\r\n");

        }
    }
}
namespace SIGEPorteiro.Views.WizardConsultarHorario
{
using System;

using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;

using System.Web.WebPages;

#line 8 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"
using MioResources;

#line default
#line hidden

#line 9 "..\..\Views\WizardConsultarHorario\_WizardConsultarHorarioForm.cshtml"

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardConsultarHorario/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.ConsultarHorarioViewModel>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 5 "..\..\Views\WizardConsultarHorario\_Step1.cshtml"
                  Write(MioResources.Strings.SeleccionarUtilizador);

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

            
            #line 7 "..\..\Views\WizardConsultarHorario\_Step1.cshtml"
            Html.RenderAction("GridProcuraUtilizadores", "Grids", new
            {
                auxGridId = "users-grid",
                UserId = Html.IdFor(m => m.WizardUserId),
                asPartial = true
            });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 15 "..\..\Views\WizardConsultarHorario\_Step1.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 16 "..\..\Views\WizardConsultarHorario\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
