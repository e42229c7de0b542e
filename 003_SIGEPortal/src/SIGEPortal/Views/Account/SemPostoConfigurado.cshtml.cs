#pragma warning disable 1591

namespace SIGEPortal.Views.Account
{
    #line hidden
    using System.Data.Entity;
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
    using QuabeLor.Core.Entity;
    using QuabeLor.Core.Exceptions;
    using QuabeLor.Configs.Insight;
    using QuabeLor.Constraints;
    using SIGE.Business;
    using SIGE.Business.Data;
    using SIGE.Business.Delegates;
    using SIGE.Business.Helpers;
    using SIGE.Business.Insight.Repositories;
    using SIGE.Business.Models;
    using SIGE.Business.PlanosCartoes;
    using SIGE.Business.ViewModels;
    using SIGE.Gestor;
    using SIGE.Gestor.Configuration;
    using SIGE.Pages.Business;
    using SIGE.Pages.Business.Parsers.Request;
    using SIGE.Pages.Business.Parsers.Response;
    using SIGE.Pages.Business.Services;
    using SIGE.Pages.Business.Services.Configuration;
    using QuabeLor.Pages.MVC.Models;
    using QuabeLor.Pages.MVC.Utils;
    using QuabeLor.Pages.MVC.Views;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;

    using QuabeLor.Core.Configs;
    using System.Linq.Expressions;

    using QuabeLor.Pages.MVC.Controls;
    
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
