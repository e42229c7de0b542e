namespace SIGEPorteiro.Views.WizardVisitantes
{
    #line 1 "..\..\Views\WizardVisitantes\_Step8.cshtml"
    
    #line default
    #line hidden
    using System.Transactions;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using QuabeLor.Pages.MVC.Attributes;
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    using Kendo.Mvc.Extensions;
    using QuabeLor;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Views;
    using CalteviaResources;
    using SIGEPorteiro;
    using SIGEPorteiro.Controllers;
    using SIGEPorteiro.ViewModels;
    using SIGE.Business.Data;
    using SIGE.Business.Data.Projections;
    using SIGE.Pages;
    
    #line 2 "..\..\Views\WizardVisitantes\_Step8.cshtml"
    using ViewStrings = CalteviaResources.Strings;

#line default
#line hidden

    
    #line 1 "..\..\Views\WizardVisitantes\_Step8.cshtml"
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardVisitantes/_Step8.cshtml")]
    #line default
    #line hidden
    public class _Step8 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.VisitantesViewModel>
    {
        public _Step8()
        {
        }
        public override void Execute()
        {


WriteLiteral("<div");

WriteLiteral(" class=\"visitantes-wizard-step-container\"");

WriteLiteral(" style=\"height:100%;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 4 "..\..\Views\WizardVisitantes\_Step8.cshtml"
                                           Write(ViewStrings.Visitantes_Dentro.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n");

            
            #line 6 "..\..\Views\WizardVisitantes\_Step8.cshtml"
            
            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\WizardVisitantes\_Step8.cshtml"
             Html.RenderAction("GridProcuraVisitantesDentro", "Grids", new { gridName = "gridProcuraVisitantesDentro", fieldId = Html.IdFor(m => m.VisitorInsideId) });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 10 "..\..\Views\WizardVisitantes\_Step8.cshtml"
       Write(Html.HiddenFor(m => m.VisitorInsideId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 12 "..\..\Views\WizardVisitantes\_Step8.cshtml"
       Write(Html.ValidationMessageFor(m => m.VisitorInsideId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
