#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    #line hidden

    using System;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using SIGE.Business;
    using CalteviaResources;
    using QuabeLor.Core.Extensions;
    using SIGE.Business.Logica.Refeicoes;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Extensions;
    using Kendo.Mvc.UI;
    using SIGE.Business.Data;
    using Microsoft.CSharp;
    using Newtonsoft.Json;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueMenuMeals.tmpl.cshtml")]
    public class _quiosqueMenuMeals_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {


        public _quiosqueMenuMeals_tmpl()
        {
        }

        public override void Execute()
        {
            
            #line 20 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
             long userId = Session["QuiosqueUserID"] != null ? Session["QuiosqueUserID"].ToString().ToLong() : 0;
            SIGE.Business.ViewModels.MenuMealsOptions options = new SIGE.Business.ViewModels.MenuMealsOptions()
            {
                Base = true,
                ReadOnly = false,
                HoraFimMarcacao = MenuRefeicoesBusiness.GetMensagemEmenta(),
                RefeicoesMultiplas = DOUtilizador.HasRefeicoesMultiplas(userId)
            };
            
            #line default
            #line hidden


WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-menumeals-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-menumeals-page-container\" class=\"height100\"></div>\r\n</scrip" +
"t>\r\n\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-menumeals-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

 

            
            #line default
            #line hidden
            
            #line 35 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
Write(Html.Micro().ContainerOverFlowTouch(new QuabeLor.Pages.ViewModels.ContainerOverflowViewModel()
{
    Duration = 500,
    Id = "menu-meals-overflow-container",
    ToClientTemplate = true,
    HtmlContent = Html.Partial("~/Views/MenuMeals/Index.cshtml", options).ToHtmlString().ToKendoMvcClientTemplate()
}));

            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
 

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function _menuMealsViewShownCallback() {\r\n        $(\"#quiosque-functionality-bar-" +
"wrapper .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\", \"");


            
            #line 45 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
                                                                    Write(Url.Content("~/Content/icons/Quiosque/icone_menumeals.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.Quiosq" +
"ueSistema, \"menumeals\",\r\n                    \"");


            
            #line 47 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
                Write(Html.Raw(Strings.Refeicoes.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-menumeals\");\r\n        //quabelor.quiosque.HandleHorarioPath.refres" +
"hHorario();\r\n        $(\".functionality-bar .left-side .extra-info\").html(\"");


            
            #line 49 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
                                                                       Write(options.HoraFimMarcacao.Raw());

            
            #line default
            #line hidden
WriteLiteral("\").show();\r\n       // console.log(\"_loadMenuMeals\");\r\n        //countSopas = 0;\r" +
"\n        //countPratos = 0;\r\n        //countSaladas = 0;\r\n        //countSobremes" +
"as = 0;\r\n        //menuWeekNavigation.setInitialWeek();\r\n        //menuWeekNavi" +
"gation.setTitle();\r\n        //menuWeekNavigation.getWeekDays();\r\n        //men" +
"uWeekNavigation.getStringWeekDays();\r\n        //menuWeekNavigation.getDates();" +
"\r\n\r\n        //_setWeekDays(menuWeekNavigation);\r\n        //_loadMenuMeals(momen" +
"t().startOf(\'week\').format(\"YYYYMMDD\"), menuWeekNavigation);\r\n        //$(\".sg-" +
"meals-navigation-info\").text(menuWeekNavigation.getTitle())\r\n\r\n        $(\"#menu" +
"-meals-main-container\").data(\'quabelorMenuMeals\').loadCurrentWeek();\r\n    }\r\n\r\n" +
"");

WriteLiteral("    ");

 

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-menumeals-template", "quabelor.quiosque.HandleMenuMealsPath.renderHandleMenuMealsPage", "", "_menuMealsViewShownCallback", false));

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Templates\_quiosqueMenuMeals.tmpl.cshtml"
                                                                                                                                      

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
