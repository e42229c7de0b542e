namespace SIGEPorteiro.Views.WizardSaidaAcompanhada {
    using System.Data.SqlTypes;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages.MVC.Attributes;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;
    using SIGE.Business.Data2.Projections;
    using SIGE.Business.Exceptions;
    using SIGE.Pages;
    using SIGE.Pages.ViewModels;
    using SIGEPorteiro.ViewModels;
    using Kendo.Mvc.UI;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardSaidaAcompanhada/_Step2.cshtml")]
    public class _Step2 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel> {
        public _Step2() {
        }

        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" class=\"saida-acompanhada-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalleNor.Strings.SelecionarAcompanhante));

WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n            ");

WriteLiteral("\r\n");

            
            
            #line 18 "..\..\Views\WizardSaidaAcompanhada\_Step2.cshtml"
             var gridModel = new GridProcuraGenericaViewModel<Acompanhante>
                {
                    GridId = "acompanhantes-grid",
                    SelectedId = "WizardUserAcompanhanteId",
                    ControllerName = "Grids",
                    ActionName = "GridProcuraAcompanhantes_Read"
                };

            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\WizardSaidaAcompanhada\_Step2.cshtml"
       Html.RenderPartial("_GridProcuraAcompanhantes", gridModel);

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 28 "..\..\Views\WizardSaidaAcompanhada\_Step2.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserAcompanhanteId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 29 "..\..\Views\WizardSaidaAcompanhada\_Step2.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserAcompanhanteId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
