#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardUltimoTempo
{
    #line 2 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 3 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    
    #line default
    #line hidden
    using SIGEPorteiro.Models.Wizards;
    
    #line 4 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.WebPages;
    
    #line 6 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardUltimoTempo/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<UltimoTempoWizardModel>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<div class=\"ultimo-tempo-wizard-step-container wizard-step-container-generi" +
"c\">\r\n    <div class=\"wizard-step-title k-header\"><span class=\"center\">");

#line 8 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
                                             Write(Raw(MioResources.Strings.UltimoTempo));

            #line default
            #line hidden
            WriteLiteral("</span></div>\r\n    <ol class=\"wizard-step-inner-container\" style=\"padding-botto" +
"m: 0; padding-top: 0;\">\r\n        <li>\r\n");

#line 10 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
            Html.RenderAction("GridUltimoTempo", "Grids", new { dest = "ultimo-tempo-grid", resultPropertyId = Html.IdFor(m => m.UltimoTempoID) });

            #line default
            #line hidden
            WriteLiteral("\r\n        </li>\r\n        <li class=\"k-error-colored\">\r\n");

            WriteLiteral("            ");

#line 13 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
       Write(Html.HiddenFor(m => m.UltimoTempoID));

            #line default
            #line hidden
            WriteLiteral("\r\n");

            WriteLiteral("            ");

#line 14 "..\..\Views\WizardUltimoTempo\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.UltimoTempoID));

            #line default
            #line hidden
            WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
