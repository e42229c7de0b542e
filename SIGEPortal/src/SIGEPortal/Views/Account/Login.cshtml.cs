#pragma warning disable 1591

namespace SIGEPortal.Views.Account
{
    #line hidden
    using System.Data;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/Login.cshtml")]
    public class Login : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPortal.Models.LoginModel>
    {
public Login()
        {
        }
        public override void Execute()
        {

ViewBag.Title = "Log in";
    ViewData.Add("actionName", "Login");
    ViewData.Add("controllerName", "Account");

    if (DOLicenca.IsValnotra()){
        Html.RenderPartial("_LoginFormNoRegistrationBusiness", this.Model, this.ViewData);
            }else{
        Html.RenderPartial("_LoginFormNoRegistration", this.Model, this.ViewData);
    }
            
            #line 12 "..\..\Views\Account\Login.cshtml"
  
    string Theme = QuabeLor.Core.Utils.ConfigUtils.GetValue<string>("System.Theme", null);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 16 "..\..\Views\Account\Login.cshtml"
           
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

            
            #line 16 "..\..\Views\Account\Login.cshtml"
                              
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

            
            #line 16 "..\..\Views\Account\Login.cshtml"
                              
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 16 "..\..\Views\Account\Login.cshtml"
                               if(Theme == "Business"){
            
            #line default
            #line hidden
WriteLiteral("    <style>\r\n        body.user-not-logged {\r\n            /*background-image: " +
"url(\"./Content/images/valnotraBusiness_2.jpg\");*/\r\n            background-image: u" +
"rl(\"");

Write(Url.Content("~/Content/images/valnotraBusiness_2.jpg"));

WriteLiteral("\");\r\n        }\r\n    </style>\r\n");

            
            #line 21 "..\..\Views\Account\Login.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
