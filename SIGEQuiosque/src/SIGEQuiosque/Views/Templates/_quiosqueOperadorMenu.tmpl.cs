namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using SIGE.Business.Apps;
    using System;
    using System.Web.Mvc.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueOperadorMenu.tmpl.cshtml")]
    public class _quiosqueOperadorMenu_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueOperadorMenu_tmpl()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
  
    DateTime iniReal = SIGE.Business.Apps.App.DB2.Now;

    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-operador-menu-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-operador-menu-page-container\" class=\"height100  quiosque-" +
"menu\"></div>\r\n</script>\r\n\r\n");


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-operador-menu-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div class=\"menu-table-container k-content\">\r\n");


            
            #line 12 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
        
    
    #line default
    #line hidden
WriteLiteral("        ");

            
            #line 12 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
    Write(Html.Raw(Html.Partial("_OperadorMenuTableLayout").ToHtmlString().ToKendoMvcClientTemplate()));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div class=\"footer-container k-content\">\r\n        <div class=\"u" +
"pper-container\"></div>\r\n        <div class=\"bottom-container\">\r\n            <d" +
"iv class=\"left-container center-vertical float-left\">\r\n                <div c" +
"lass=\"calendar-icon\" >\r\n                    <div class=\"day-digit center\">\r\n");


            
            #line 19 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
                        
            
            #line default
            #line hidden
WriteLiteral("                        ");

            
            #line 19 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
                   Write(iniReal.Day);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n                <div cl" +
"ass=\"date-field\">\r\n");


            
            #line 23 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
                    
            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 23 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
               Write(Html.Raw(iniReal.ToString("dddd, MMMM yyyy",System.Threading.Thread.CurrentThread.CurrentCulture)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n\r\n");


            
            #line 27 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
             if( SIGE.Business.Data.DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa){
            
            #line default
            #line hidden
WriteLiteral("               <div");

WriteLiteral(" class=\"right-container center-vertical float-right\"");

WriteLiteral(">\r\n                  <img");

WriteLiteral(" class=\"logo-micro\"");

WriteAttribute("src", Tuple.Create(" src=\"", 1326), Tuple.Create("\"", 1382)
            
            #line 28 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
, Tuple.Create(Tuple.Create("", 1332), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/microIconLogo.svg")
, 1332), false)
);

WriteLiteral(" style=\"max-width:90px\"");

WriteLiteral(" title=\"Quabelor\"");

WriteLiteral(" />\r\n                </div>\r\n");


            
            #line 30 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
             } else {
            
            #line default
            #line hidden
WriteLiteral("                 <div");

WriteLiteral(" class=\"right-container center-vertical float-right\"");

WriteLiteral(">\r\n                   <img");

WriteLiteral(" class=\"logo-micro\"");

WriteAttribute("src", Tuple.Create(" src=\"", 1591), Tuple.Create("\"", 1650)
            
            #line 31 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
, Tuple.Create(Tuple.Create("", 1597), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/Logo_Inovar_hrzt.svg")
, 1597), false)
);

WriteLiteral(" style=\"max-width:200px\"");

WriteLiteral(" title=\"Inovar+\"");

WriteLiteral(" />\r\n                 </div>\r\n");


            
            #line 33 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
             }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div class=\"clear\"></div>\r\n        </div>\r\n    </div>\r\n</script>\r" +
"\n\r\n");


WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _operadorMenuViewShownCallback() {\r\n        $(\"#quiosque-functionalit" +
"y-bar-wrapper .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\", " +
"\"");

            
            #line 41 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
                                                                                    Write(Url.Content("~/Content/icons/Quiosque/icone_opcoes.svg"));

            
            #line default
            #line hidden
WriteLiteral(@""");
        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.QuiosqueSistema, ""opcoes"",
                    """);

            
            #line 43 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
            Write(Html.Raw(MioResources.Strings.Opcoes));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-opcoes\");\r\n        var ui = quabelor.getSessionObject(\"POSUserIn" +
"Session\");\r\n        quabelor.quiosque.hideNotPermitedOptions();\r\n    }\r\n\r\n");


WriteLiteral("    ");

            
            #line 48 "..\..\..\Views\Templates\_quiosqueOperadorMenu.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-operador-menu-template", "quabelor.quiosque.HandleUserOpcoesPath.renderHandleOpcoesMenuPage", "", "_operadorMenuViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");
        }
    }
}
