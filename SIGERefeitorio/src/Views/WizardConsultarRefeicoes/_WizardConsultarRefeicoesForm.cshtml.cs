#pragma warning disable 1591

namespace SIGERefeitorio.Views.WizardConsultarRefeicoes
{
    #line 4 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardConsultarRefeicoes\_WizardConsultarRefeicoesForm.cshtml"

    #line default
    #line hidden
    
    #line 7 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardConsultarRefeicoes\_WizardConsultarRefeicoesForm.cshtml"
    using SIGERefeitorio.Views.WizardConsultarRefeicoes;

    #line default
    #line hidden
    
    #line 2 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardConsultarRefeicoes\_WizardConsultarRefeicoesForm.cshtml"
    using CalteviaResources;

    #line default
    #line hidden
    
    #line 1 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardConsultarRefeicoes\_WizardConsultarRefeicoesForm.cshtml"
    using QuabeLor.Pages.MVC;

    #line default
    #line hidden
    using Microsoft.CSharp;
    using QuabeLor.Pages.MVC.Views;
    using Microsoft.CSharp.RuntimeBinder;

    #line 3 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardConsultarRefeicoes\_WizardConsultarRefeicoesForm.cshtml"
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
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.UI;
    
    #line 2 "..\..\SIGE.Pages\Resources\Scripts\app\refeitorio\Views\WizardConsultarRefeicoes\_WizardConsultarRefeicoesForm.cshtml"
    using System.Web.UI.WebControls;

    #line default
    #line hidden
    
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/WizardConsultarRefeicoes/_WizardConsultarRefeicoesForm.cshtml")]
    public class _WizardConsultarRefeicoesForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _WizardConsultarRefeicoesForm()
        {
        }
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
