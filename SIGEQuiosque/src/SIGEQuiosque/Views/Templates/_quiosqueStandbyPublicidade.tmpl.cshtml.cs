#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Pages.HtmlHelpers;
    using System;
    using SIGE.Business.Data;
    using System.Collections.Generic;
    using QuabeLor.Core.DataObjects;
    using QuabeLor.Pages.MVC.Extensions;
    using SIGE.Business.Apps;
    
    /// <summary>
    /// Class for _quiosqueStandbyPublicidade_tmpl
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueStandbyPublicidade.tmpl.cshtml")]
    public class _quiosqueStandbyPublicidade_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueStandbyPublicidade_tmpl()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
   
    List<DOPublicidade> list = SIGE.Business.Apps.App.DB2.Query<DOPublicidade>().ToList();

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-standby-publicidade-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-standby-publicidade-page-container\" class=\"height10" +
"0\"></div>\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-standby-publicidade-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <ul class=\"rslides-publicidade\"  onclick=\"quabelor.quiosque.standby.goT" +
"oStandby()\">\r\n");

            
            #line 11 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
         foreach (var publicidade in list)
        {

            
            #line default
            #line hidden
WriteLiteral("                <li>\r\n                    <img");

WriteAttribute("src", Tuple.Create(" src=\"", 639), Tuple.Create("\"", 699)
            
            #line 14 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
           , Tuple.Create(Tuple.Create("", 645), Tuple.Create<System.Object, System.Int32>(Url.Action("View", "SlideShow", new { fileId = publicidade.ID })
            
            #line default
            #line hidden
, 645), false)
);

WriteLiteral(" alt=\"\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"caption pass-card\"");

WriteLiteral(">\r\n                        <p>\r\n");

WriteLiteral("                            ");


Write(Html.Raw(CalteviaResources.Strings.Passa_o_teu_cartao.ToUpper()));

WriteLiteral("<br />\r\n");

WriteLiteral("                            ");


Write(Html.Raw(CalteviaResources.Strings.E_acede_ao_quiosque.ToUpper()));

WriteLiteral("<br />\r\n                            <button");

WriteLiteral(" class=\"venda-direta-button\"");

WriteLiteral(" onclick=\"quabelor.quiosque.standby.goToVendaDireta();\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");


                        Write(CalteviaResources.Strings.Aceder_a_venda_direta.ToUpper().Raw());
                        
            
            #line default
            #line hidden
WriteLiteral("\r\n                            </button>\r\n                        </p>\r\n                    " +
"</div>\r\n");

            
            #line 28 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
                
                if (!string.IsNullOrEmpty(publicidade.TextoExtra))
                {
                    var t = publicidade.TextoExtraPosX ?? 0;
                    if((t + 30) >= 100)
                    {
                        t = 70;
                    }

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"extra-info\"");

WriteAttribute("style", Tuple.Create(" style=\"", 1717), Tuple.Create("\"", 1817)
            
            #line 36 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
                     , Tuple.Create(Tuple.Create("", 1725), Tuple.Create("top:", 1725), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 1729), Tuple.Create<System.Object, System.Int32>(publicidade.TextoExtraPosY ?? 0
            
            #line default
            #line hidden
, 1729), false)
, Tuple.Create(Tuple.Create("", 1787), Tuple.Create("%;left:", 1787), true)
, Tuple.Create(Tuple.Create("", 1794), Tuple.Create<System.Object, System.Int32>(t
            
            #line 36 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
            , 1794), false)
, Tuple.Create(Tuple.Create("", 1804), Tuple.Create("%;width:", 1804), true)
, Tuple.Create(Tuple.Create(" ", 1812), Tuple.Create("30%;", 1813), true)
);

WriteLiteral(">\r\n                        <h2>");


                       Write(publicidade.TextoExtra.Raw());
                        
            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n                    </div>\r\n");

            
            #line 38 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
                }
            
            #line default
            #line hidden
WriteLiteral("\r\n                </li>\r\n");

            
            #line 41 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </ul>\r\n\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _standbyPublicidadeFirstTimeViewShownCallback() {\r\n        micr" +
"oio.quiosque.standbyPublicidade.renderHandleStandbyPublicidadePage();\r\n        " +
"quabelor.quiosque.standbyPublicidade.setupSlider();\r\n    }\r\n\r\n");

WriteLiteral("    ");


            
            #line 52 "..\..\Views\Templates\_quiosqueStandbyPublicidade.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-standby-publicidade-template",
        "_standbyPublicidadeFirstTimeViewShownCallback", "",
        "quabelor.quiosque.functionalityBar.hideBar"));
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
