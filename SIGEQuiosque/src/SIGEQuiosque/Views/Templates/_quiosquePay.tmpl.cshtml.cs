namespace SIGEQuiosque.Views.Templates
{
	#line hidden
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using QuabeLor.Pages.Resources;
	using SIGE.Pages.Enums;
	using System.Web.Routing;
	using SIGE.Business.Data2.Projections;
	using QuabeLor.Pages.ViewModels;
	using Kendo.Mvc;
	using Kendo.Mvc.UI;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using QuabeLor.Core.Enums;
	using QuabeLor.Pages.HtmlHelpers;
	using QuabeLor.Pages.MVC.Extensions;
	using QuabeLor.Pages.ViewModels;
	using Strings = MioResources.Strings;
	using QuabeLor.Core.Extensions;
	using SIGE.Business.Apps;
	using SIGE.Business.Data2.Projections;
	
	#line 2 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using SIGE.Business.Data2.Projections;
	
	#line default
	#line hidden
	
	#line 3 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 4 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 5 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 6 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using System.Web.Mvc;
	
	#line default
	#line hidden
	
	#line 7 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using System.Web.Mvc.Html;
	
	#line default
	#line hidden
	
	#line 8 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using Kendo.Mvc;
	
	#line default
	#line hidden
	
	#line 9 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using Kendo.Mvc.UI;
	
	#line default
	#line hidden
	
	#line 10 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Core.Extensions;
	
	#line default
	#line hidden
	
	#line 11 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 12 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Core.Utils;
	
	#line default
	#line hidden
	
	#line 13 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Pages.HtmlHelpers;
	
	#line default
	#line hidden
	
	#line 14 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Pages.MVC.Extensions;
	
	#line default
	#line hidden
	
	#line 15 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Pages.Resources;
	
	#line default
	#line hidden
	
	#line 16 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 17 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 18 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using SIGE.Business.Apps;
	
	#line default
	#line hidden
	
	#line 19 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using SIGE.Business.Data;
	
	#line default
	#line hidden
	
	#line 20 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 21 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 22 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 23 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using SIGE.Pages.Enums;
	
	#line default
	#line hidden
	
	#line 24 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 25 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Pages.HtmlHelpers;
	
	#line default
	#line hidden
	
	#line 26 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Pages.MVC.Extensions;
	
	#line default
	#line hidden
	
	#line 27 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 28 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using SIGE.Business.Apps;
	
	#line default
	#line hidden
	
	#line 29 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 30 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Core.Extensions;
	
	#line default
	#line hidden
	
	#line 31 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using QuabeLor.Core.Utils;
	
	#line default
	#line hidden
	
	#line 32 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 33 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosquePay.tmpl.cshtml")]
	public class _quiosquePay_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
	{
        public _quiosquePay_tmpl()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-pay-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(" >\r\n    <div id=\"quiosque-pay-container\"></div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pay-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 18 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
Write(MvcExtensions.Raw(Html.Partial("_MoneyReader").ToHtmlString().ToKendoMvcClientTemplate()));

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function isCaixaAberta() {\r\n        return quabelor.getSessionObject(\"IsCa" +
"ixaAberta\");\r\n    }\r\n\r\n    function _payFirstTimeViewShownCallback() {\r\n     " +
"   if (isCaixaAberta() == undefined || (isCaixaAberta() != undefined && !isCaix" +
"aAberta())) {\r\n            _quiosqueRouter.navigate(quabelor.quiosque.paths.UserM" +
"enu);\r\n            quabelor.showAlertError(quabelor.pos.resources.CaixaFechado);\r" +
"\n        }\r\n        else {\r\n            quabelor.quiosque.HandlePayPage.render" +
"PayPage();\r\n        }\r\n    }\r\n\r\n    function _payViewShownCallback() {\r\n        " +
"var userid = quabelor.getSessionObject(\"POSUserInSession\").UserId;\r\n        mi" +
"croio.hardware.moneyreader.open(userid);\r\n\r\n        if (isCaixaAberta() == undef" +
"ined || (isCaixaAberta() != undefined && !isCaixaAberta())) {\r\n            micr" +
"oio.showAlertError(quabelor.pos.resources.CaixaFechado);\r\n        }\r\n\r\n        $" +
"(\"#quiosque-functionality-bar-wrapper .functionality-bar\").find(\".functionality" +
"-bar-icon\").attr(\"src\", \"");

            
            #line 45 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
                                                                             Write(Url.Content("~/Content/icons/Quiosque/icone_carregar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.Q" +
"uiosqueSistema, \"carregar\",\r\n           \"");

            
            #line 47 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
       Write(MvcExtensions.Raw(Strings.Carregar));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-carregar\", null, null, true);\r\n        $(\"#LastValue\").text(\'");

            
            #line 48 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
                                                                           Write(string.Format(FormatUtils.CurrencyFormat, 0));

            
            #line default
            #line hidden
WriteLiteral("\')\r\n        $(\"#MoneyRecived\").text(\'");

            
            #line 49 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
                                                                                     Write(string.Format(FormatUtils.CurrencyFormat, 0));

            
            #line default
            #line hidden
WriteLiteral("\')\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 53 "..\..\Views\Templates\_quiosquePay.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-pay-template", "_payFirstTimeViewShownCallback", "", "_payViewShownCallback", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n");

        }
	}
}
#pragma warning restore 1591
