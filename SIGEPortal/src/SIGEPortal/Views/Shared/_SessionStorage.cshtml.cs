#pragma warning disable 1591

namespace SIGEPortal.Views.Shared
{
    #line 2 "..\..\Views\Shared\_SessionStorage.cshtml"
    
    #line default
    #line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 7 "..\..\Views\Shared\_SessionStorage.cshtml"
    
    #line default
    #line hidden
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Views;
    using SIGE.Business;
    using SIGE.Business.Data;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_SessionStorage.cshtml")]
    public class _SessionStorage : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGE.Business.Enums.AppIDs>
    {
        public _SessionStorage()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        //Save SessionStorage Info\r\n        if (typeof (Storage) !== \"undefine" +
"d\") {\r\n            // Yes! localStorage and sessionStorage support!\r\n\r\n            " +
"var baseUrl = quabelor.getBaseUrl(\'");

            
            #line 14 "..\..\Views\Shared\_SessionStorage.cshtml"
                          Write(Html.Raw(System.Web.HttpRuntime.AppDomainAppVirtualPath));

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n            sessionStorage.setItem(\"AppID\", ");

            
            #line 16 "..\..\Views\Shared\_SessionStorage.cshtml"
                                        Write((int)Model);

            
            #line default
            #line hidden
WriteLiteral(");\r\n            sessionStorage.setItem(\"RootFolder\", \"");

            
            #line 17 "..\..\Views\Shared\_SessionStorage.cshtml"
                                           Write(Url.Content("~/Apps/"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n            sessionStorage.setItem(\"BaseURL\", baseUrl);\r\n            sessi" +
"onStorage.setItem(\"SYSID\", \"");

            
            #line 19 "..\..\Views\Shared\_SessionStorage.cshtml"
                                       Write(DOLicenca.SysIDSemEspacos());

            
            #line default
            #line hidden
WriteLiteral("\");\r\n            sessionStorage.setItem(\"UpdateUID\", \"");

            
            #line 20 "..\..\Views\Shared\_SessionStorage.cshtml"
                                           Write(SIGE.Business.Data.DOEstablecimento.GetUpdateUID());

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        }\r\n        else {\r\n            alert(\"Browser not supported! (Não" +
" suporta WebStorage.)\");\r\n        }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
