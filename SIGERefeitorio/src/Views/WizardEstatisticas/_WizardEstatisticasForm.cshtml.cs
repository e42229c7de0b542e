#pragma warning disable 1591

namespace SIGERefeitorio.Views.WizardEstatisticas
{
    #line 4 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_WizardEstatisticasForm.cshtml"

    #line default
    #line hidden
    #line 7 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_WizardEstatisticasForm.cshtml"
    using SIGERefeitorio.Views.WizardEstatisticas;

    #line default
    #line hidden
    
    #line 2 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_WizardEstatisticasForm.cshtml"
    using CalteviaResources;

    #line default
    #line hidden
    
    #line 1 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_WizardEstatisticasForm.cshtml"
    using QuabeLor.Pages.MVC;

    #line default
    #line hidden
    using Microsoft.CSharp;
    using QuabeLor.Pages.MVC.Views;
    using Microsoft.CSharp.RuntimeBinder;

    #line 3 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_WizardEstatisticasForm.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Policy;
    using System.Transactions;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.UI;
    
    #line 2 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardEstatisticas\_WizardEstatisticasForm.cshtml"
    using System.Web.UI.WebControls;

    #line default
    #line hidden
    
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/WizardEstatisticas/_WizardEstatisticasForm.cshtml")]
    public class _WizardEstatisticasForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _WizardEstatisticasForm()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<form");

            WriteLiteral(" id=\"caltevia-wizard-form\"");

            WriteLiteral(" class=\"caltevia-wizard-form\"");

            WriteLiteral(">\r\n    <fieldset>\r\n        <legend></legend>\r\n        <div");

            WriteLiteral(" class=\"caltevia-wizard-step\"");

            WriteLiteral(" data-step=\"1\"");

            WriteLiteral(" data-step-filter=\"\"");

            WriteLiteral(">\r\n");

            Html.RenderPartial("_Step1");

            WriteLiteral("\r\n        </div>\r\n    </fieldset>\r\n</form>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
