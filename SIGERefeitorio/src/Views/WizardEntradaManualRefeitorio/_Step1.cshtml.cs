#pragma warning disable 1591

namespace SIGERefeitorio.Views.WizardEntradaManualRefeitorio
{
    #line 1 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using Kendo.Mvc.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    
    #line default
    #line hidden
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 5 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using QuabeLor.Pages.Resources;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using SIGERefeitorio.ViewModels;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
    using SIGERefeitorio.Views.WizardEntradaManualRefeitorio;
    
    #line default
    #line hidden
    /// <summary>
    /// Strongly-typed view for SIGERefeitorio.ViewModels.EntradaManualViewModel
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardEntradaManualRefeitorio/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGERefeitorio.ViewModels.EntradaManualViewModel>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<div");

WriteLiteral(" class=\"entrada-manual-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 10 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
                         Write(MvcExtensions.Raw(MioResources.Strings.SeleccionarUtilizador));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

            
            #line 14 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
       Html.RenderAction("GridProcuraUtilizadoresRefeitorio", "GridsRefeitorio",
                new {gridName = "users-grid", selectedId = Html.IdFor(m => m.WizardUserId)});

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 17 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 18 "..\..\Views\WizardEntradaManualRefeitorio\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
