#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardHistoricoAlertas
{
    #line 1 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 2 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
    using SIGEPorteiro.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardHistoricoAlertas/_HistoricoAlertasWizardForm.cshtml")]
    public partial class _HistoricoAlertasWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<IEnumerable<PorteiroAcessosViewModel>>
    {
        public _HistoricoAlertasWizardForm()
        {
        }
        #pragma warning disable 1998
        
        #line hidden
        
        public override void Execute()
        {

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(\'#mio-wizard-form\').wizard();\r\n</script>\r\n\r\n<form");

WriteLiteral(" id=\"mio-wizard-form\"");

WriteLiteral(" class=\"mio-wizard-form\"");

WriteLiteral(">\r\n    <fieldset>\r\n        <legend></legend>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"horario\"");

WriteLiteral(">\r\n");

            
            #line 13 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
           Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </fieldset>\r\n</form>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var wizCA = new quabelor.WizardHistoricoAlertas();\r\n    wizCA.init({\r\n        ajaxUrl: \"");

            
            #line 20 "..\..\Views\WizardHistoricoAlertas\_HistoricoAlertasWizardForm.cshtml"
             Write(Url.Action("GetInfoUtilizador", "WizardHistoricoDeAcessos"));

            
            #line default
            #line hidden
WriteLiteral(@""",
        $grid: $('#users-grid').data('kendoGrid'),
        $fieldUser: $(""#WizardUserId"")
    });

    //// caso tenha sido configurado o trigger ele é accionado aqui após o carregamento total da view
    //$(document).ready(function () {
    //    $(document).trigger(""RedirectConsultarAcessos"");
    //});

</script>
");

        }
    }
}
#pragma warning restore 1591
