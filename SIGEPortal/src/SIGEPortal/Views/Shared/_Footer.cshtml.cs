#pragma warning disable 1591

namespace SIGEPortal.Views.Shared
{
    using System;
    
    #line 2 "..\..\Views\Shared\_Footer.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 7 "..\..\Views\Shared\_Footer.cshtml"
    
    #line default
    #line hidden
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Views;
    using SIGE.Business;
    using SIGE.Business.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_Footer.cshtml")]
    public class _Footer : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _Footer()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\_Footer.cshtml"

if (SIGE.Business.Data.DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa)
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"col-md-4 d-none d-lg-flex\"");

WriteLiteral("></div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"col-md-4 col-sm-12\"");

WriteLiteral(" style=\"display: flex; justify-content: space-between; height: 100%;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" style=\"display: flex; flex-direction: column; font-family: Arial; font-style: normal" +
"; font-weight: bold; color: #FFFFFF; text-align: left; margin: 20px 0px 20px 0px" +
";\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" style=\"font-size: 16px;line-height: 18px;\"");

WriteLiteral(">Apoio ao Cliente</span>\r\n            <span");

WriteLiteral(" style=\"font-size: 11px; line-height: 13px; margin-top: 10px; margin-bottom: 15px;\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" style=\"color: white\"");

WriteLiteral(" href=\"https://suporte.vendor.example/\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">suporte.vendor.example</a>\r\n            </span>\r\n            <span");

WriteLiteral(" style=\"font-size: 12px; line-height: 14px; margin-bottom: auto;\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" style=\"color: white\"");

WriteLiteral(" href=\"https://www.vendor.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">www.vendor.example</a>\r\n            </span>\r\n            <span");

WriteLiteral(" style=\"font-size: 10px; line-height: 11px; margin-top: auto;\"");

WriteLiteral(">Norvela - Sistemas de Informação © ");

            
            #line 37 "..\..\Views\Shared\_Footer.cshtml"
                                                                              Write(DateTime.Now.Year);

            
            #line default
            #line hidden
WriteLiteral(" Todos os direitos reservados </span>\r\n        </div>\r\n        <div");

WriteLiteral(" style=\"display: flex; align-items: center;\"");

WriteLiteral(">\r\n            <img");

WriteLiteral(" class=\"img-responsive\"");

WriteAttribute("src", Tuple.Create(" src=\"", 1304), Tuple.Create("\"", 1361)
            
            #line 39 "..\..\Views\Shared\_Footer.cshtml"
, Tuple.Create(Tuple.Create("", 1310), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Logo_Quabelor_horizontal_branco.svg")
            
            #line default
            #line hidden
, 1310), false)
);

WriteLiteral(">\r\n        </div>\r\n    </div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"col-md-4 d-none d-lg-flex\"");

WriteLiteral("></div>\r\n");

            
            #line 54 "..\..\Views\Shared\_Footer.cshtml"

}else{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"col-md-4 d-none d-lg-flex\"");

WriteLiteral("></div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"col-md-4 col-sm-12\"");

WriteLiteral(" style=\"display: flex; justify-content: space-between; height: 100%;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" style=\"display: flex; flex-direction: column; font-family: Arial; font-style: normal" +
"; font-weight: bold; color: #FFFFFF; text-align: left; margin: 20px 0px 20px 0px" +
";\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" style=\"font-size: 16px;line-height: 18px;\"");

WriteLiteral(">Apoio ao Cliente</span>\r\n            <span");

WriteLiteral(" style=\"font-size: 11px; line-height: 13px; margin-top: 10px; margin-bottom: 15px;\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" style=\"color: white\"");

WriteLiteral(" href=\"https://apoio.partner.example/\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">apoio.partner.example</a>\r\n            </span>\r\n            <span");

WriteLiteral(" style=\"font-size: 12px; line-height: 14px; margin-top: auto;\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" style=\"color: white\"");

WriteLiteral(" href=\"https://www.partner.example\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">www.partner.example</a>\r\n            </span>\r\n            <span");

WriteLiteral(" style=\"font-size: 10px; line-height: 11px; margin-top: auto;\"");

WriteLiteral(">Norvela - Sistemas de Informação © ");

            
            #line 81 "..\..\Views\Shared\_Footer.cshtml"
                                                                              Write(DateTime.Now.Year);

            
            #line default
            #line hidden
WriteLiteral(" Todos os direitos reservados </span>\r\n        </div>\r\n        <div");

WriteLiteral(" style=\"width: 25%; display: flex; align-items: center;\"");

WriteLiteral(">\r\n            <img");

WriteLiteral(" class=\"img-responsive\"");

WriteAttribute("src", Tuple.Create(" src=\"", 2650), Tuple.Create("\"", 2698)
            
            #line 83 "..\..\Views\Shared\_Footer.cshtml"
, Tuple.Create(Tuple.Create("", 2656), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/Logo_Inovar_branco-01.svg")
            
            #line default
            #line hidden
, 2656), false)
);

WriteLiteral(">\r\n        </div>\r\n\r\n    </div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"col-md-4 d-none d-lg-flex\"");

WriteLiteral("></div>\r\n");

            
            #line 98 "..\..\Views\Shared\_Footer.cshtml"

}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
