#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardEntradaManual
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;
    using SIGEPorteiro.Models.Wizards;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardEntradaManual/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.Models.Wizards.EntradaManualWizardModel>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"entrada-manual-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 8 "..\..\Views\WizardEntradaManual\_Step1.cshtml"
                                                    Write(MvcExtensions.Raw(MioResources.Strings.SeleccionarUtilizador));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

            
            #line 12 "..\..\Views\WizardEntradaManual\_Step1.cshtml"
Html.RenderAction("GridProcuraUtilizadores", "Grids", new { gridName = "users-grid", inputEncontrado = Html.IdFor(m => m.WizardUserId) });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 18 "..\..\Views\WizardEntradaManual\_Step1.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 21 "..\..\Views\WizardEntradaManual\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
