namespace SIGERefeitorio.Views.WizardVenderRefeicoes
{
    #line 34 "..\..\Views\WizardVenderRefeicoes\_Step2.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 35 "..\..\Views\WizardVenderRefeicoes\_Step2.cshtml"
    using SIGERefeitorio.ViewModels;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Extensions;
    using SIGE.Pages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardVenderRefeicoes/_Step2.cshtml")]
    public class _Step2 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGERefeitorio.ViewModels.VenderRefeicoesViewModel>
    {
        public _Step2()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"vender-refeicoes-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 32 "..\..\Views\WizardVenderRefeicoes\_Step2.cshtml"
                             Write(MvcExtensions.Raw(MioResources.Strings.SeleccionarUtilizador));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

            
            #line 37 "..\..\Views\WizardVenderRefeicoes\_Step2.cshtml"
       Html.RenderAction("GridProcuraUtilizadoresRefeitorio", "GridsRefeitorio", new { gridName = "users-grid", selectedId = Html.IdFor(m => m.WizardUserId) });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 39 "..\..\Views\WizardVenderRefeicoes\_Step2.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 40 "..\..\Views\WizardVenderRefeicoes\_Step2.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
