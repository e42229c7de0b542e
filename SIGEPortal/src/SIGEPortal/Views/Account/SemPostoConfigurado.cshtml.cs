#pragma warning disable 1591

namespace SIGEPortal.Views.Account
{
    #line hidden
    using System.Data.SqlClient;
    using System.Net.Http;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using SIGE.Business;
    using SIGE.Business.Data;
    using SIGE.Business.ViewModels;
    using QuabeLor.Pages.MVC.Views;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;

    using System.Linq.Expressions;

    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/SemPostoConfigurado.cshtml")]
    public class SemPostoConfigurado : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
public SemPostoConfigurado()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 1 "..\..\Views\Account\SemPostoConfigurado.cshtml"
Write(Html.Partial("SemPostoConfiguradoPartial"));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
