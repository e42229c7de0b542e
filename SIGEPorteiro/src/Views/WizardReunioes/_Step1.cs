#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardReunioes
{
    #line 1 "..\..\Views\WizardReunioes\_Step1.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    
    #line 2 "..\..\Views\WizardReunioes\_Step1.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\WizardReunioes\_Step1.cshtml"
    using MvcExtensions = QuabeLor.Pages.MVC.Extensions.MvcExtensions;
    
    #line default
    #line hidden
    using QuabeLor.Pages.Resources;
    using SIGEPorteiro.Models.Wizards;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardReunioes/_Step1.cshtml")]
    public partial class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.Models.Wizards.ReunioesWizardModel>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"reunioes-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 5 "..\..\Views\WizardReunioes\_Step1.cshtml"
                          Write(MvcExtensions.Raw(Strings.SeleccionarReuniao));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

            
            #line 7 "..\..\Views\WizardReunioes\_Step1.cshtml"
            Html.RenderAction("GridProcuraReunioes", "Grids", new { gridId = "users-grid",  reuniaoId = Html.IdFor(m => m.WizardReuniaoId)  });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 10 "..\..\Views\WizardReunioes\_Step1.cshtml"
       Write(Html.HiddenFor(m => m.WizardReuniaoId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 11 "..\..\Views\WizardReunioes\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardReuniaoId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
