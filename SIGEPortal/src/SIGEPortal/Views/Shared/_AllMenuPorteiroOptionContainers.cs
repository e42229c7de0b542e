namespace SIGEPortal.Views.Shared
{
    #line 1 "..\..\Views\Shared\_AllMenuPorteiroOptionContainers.cshtml"
    using System.Web.Script.Serialization;

    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using QuabeLor.Pages.MVC.Views;

#line 4 "..\..\Web.config"
    

#line default
#line hidden

#line 5 "D:\Projectos\SigeWeb.Git\PortalMatriculas\Views\_ViewImports.cshtml"

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_AllMenuPorteiroOptionContainers.cshtml")]
    public class _AllMenuPorteiroOptionContainers : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _AllMenuPorteiroOptionContainers()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" id=\"saidas-acompanhadas-target\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"consultar-acessos-target\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"horarios-target\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"entrada-manual-target\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"substituir-cartao-target\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"visitantes-target\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"utilizador-dentro-target\"");

WriteLiteral(">\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
