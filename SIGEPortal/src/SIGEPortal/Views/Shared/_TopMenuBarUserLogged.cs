namespace SIGEPortal.Views.Shared
{
    #line 2 "..\..\Views\Shared\_TopMenuBarUserLogged.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_TopMenuBarUserLogged.cshtml")]
    public class _TopMenuBarUserLogged : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        #line hidden

        public _TopMenuBarUserLogged()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 3 "..\..\Views\Shared\_TopMenuBarUserLogged.cshtml"
  

  var userName = SIGE.Business.Controlo.Entidades.Utilizador.ObterNomeUtilizadorUltimo(Context.User.Identity.Name);
  if(userName.Length > 20){
    userName = userName.Substring(0, 20);
  }

            
            #line default
            #line hidden

WriteLiteral("\r\n      \r\n");

            
            #line 17 "..\..\Views\Shared\_TopMenuBarUserLogged.cshtml"
Write(Html.Kendo()
      .Menu()
      .Name("TopBarMenu")
      .HtmlAttributes(new { @class = "top-level-menu" })
      .Items(items =>
      {
          items.Add().Text("<div class=\"k-image menu-apps-icon center-vertical\"> </div>").Encoded(false).Content(Html.Partial("_TopMenuButtonApps").ToHtmlString());
          items.Add().Text("<span class=\"text-menu user-name-text hidden-xs\">" + HttpUtility.HtmlEncode(userName) + "</span><div class=\"k-image menu-user-icon center-vertical\"> </div>").Encoded(false).Content(Html.Action("UserPanel", "Account").ToHtmlString());

              items.Add().Text("<div id='top-menu-bar-connection-status' class='k-image center-vertical connection-connecting'></div>").Encoded(false).Content(Html.Partial("_SignalRPanel").ToHtmlString());


          items.Add().Text("<div class=\"k-image menu-message-icon center-vertical\"> </div>").Encoded(false).Content(Html.Action("MessagePanel", "Account").ToHtmlString());
          
          items.Add().Text("<div class=\"k-image module-operation-icon center-vertical\"> </div>")
                .Encoded(false).Content(Html.Partial("_ModuleOperationsMenu", new ViewDataDictionary { { "prefix", "top-bar-menu" } }).ToHtmlString());
      })
      .Events(events => events.Open("openSignalrPanel"))

);

        }
    }
}
#pragma warning restore 1591
