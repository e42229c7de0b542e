namespace SIGEPorteiro.Views.WizardVisitantes
{
    #line 2 "..\..\Views\WizardVisitantes\_Step5.cshtml"
    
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
    
    #line 3 "..\..\Views\WizardVisitantes\_Step5.cshtml"
    using ViewStrings = CalteviaResources.Strings;

#line default
#line hidden

    
    #line 2 "..\..\Views\WizardVisitantes\_Step5.cshtml"
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardVisitantes/_Step5.cshtml")]
    #line default
    #line hidden
    public class _Step5 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.VisitantesViewModel>
    {
        public _Step5()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

            
            #line 5 "..\..\Views\WizardVisitantes\_Step5.cshtml"
Write(Html.HiddenFor(m => m.NewVisitor));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 6 "..\..\Views\WizardVisitantes\_Step5.cshtml"
Write(Html.ValidationMessageFor(m => m.NewVisitor, null, new {style = "color: red; padding: 10px;"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
