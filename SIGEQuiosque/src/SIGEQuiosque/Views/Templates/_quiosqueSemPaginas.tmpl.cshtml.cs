namespace SIGEQuiosque.Views.Templates
{
	#line hidden
	using System;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using QuabeLor.Pages.Resources;
	using SIGE.Pages.Enums;
	using System.Web.Routing;
	using QuabeLor.Pages.ViewModels;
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
	
	#line 2 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 3 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
using SIGE.Business.Apps;
	
	#line default
	#line hidden
	
	#line 4 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 5 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueSemPaginas.tmpl.cshtml")]
	public class _quiosqueSemPaginas_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
	{
        public _quiosqueSemPaginas_tmpl()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-sem-paginas-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div class=\"center-text-container\" id=\"quiosque-sem-paginas-container" +
"\"></div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-sem-paginas-form-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <h1 class=\"center-text\">Sem Páginas</h1>\r\n</script>\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function voltarButtonSemPaginasCallback() {\r\n        _quiosqueRouter.na" +
"vigate(quabelor.quiosque.paths.UserMenu);\r\n        //window.location.href = \"" +
"/Quiosque#\" + \"");

            
            #line 20 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
                                        Write(SPARoutePathsGetter.GetPath(QuiosqueRoutePaths.SemPaginas));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        return false;\r\n    }\r\n\r\n    function _semPaginasViewShownCallba" +
"ck() {\r\n        $(\"#quiosque-functionality-bar-wrapper .functionality-bar\").fin" +
"d(\".functionality-bar-icon\").attr(\"src\", \"");

            
            #line 24 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
                                                                             Write(Url.Content("~/Content/icons/Quiosque/icone_comprar.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.Qu" +
"iosqueSistema, \"comprar\",\r\n                    \"");

            
            #line 26 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
                Write(Html.Raw(Strings.Comprar_produtos.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-comprar\", null, \"voltarButtonSemPaginasCallback\");\r\n        mic" +
"roio.showAlertInfo(\"");

            
            #line 27 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
                        Write(MvcExtensions.Raw(QuabeLorPages.Sem_pagina_para_apresentar));

            
            #line default
            #line hidden
WriteLiteral(".\");\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 32 "..\..\Views\Templates\_quiosqueSemPaginas.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-sem-paginas-template", "quabelor.quiosque.HandleSemPaginasPath.renderSemPaginasPage", "", "_semPaginasViewShownCallback", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n");

        }
	}
}
#pragma warning restore 1591
