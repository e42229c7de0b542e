#pragma warning disable 1591

namespace JalroDex.Views.Transactions
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.MVC.Extensions;
    using SIGE.Business.Apps;
    using SIGE.Business.Data;
    using SIGE.Business.Logica.Autenticacao;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Transactions/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<object>
    {
public Index()
        {
        }
public override void Execute()
{
    
    #line 2 "..\..\Views\Transactions\Index.cshtml"
   
    List<QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>> contas = new List<QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>>();
    PortalUserInfo info = SIGE.Business.Apps.App.Operador as PortalUserInfo;
    List<long> tiposOcultos = DOPlano.GetTiposContaOcultarPortal();
    
    if (info.AccountType == SIGE.Business.Enums.AuthenticationTypes.ClientePortal && info.AccountSelected == 0)
    {
        contas.Add(new QuabeLor.Core.Types.NamedItem<long, SIGE.Business.Enums.UtilizadorContaTipos>(DOTerceiro.GetTerceiro(info.UserId).refPlano.GetValueOrDefault(), "Conta corrente", SIGE.Business.Enums.UtilizadorContaTipos.ClienteParente));
    }
    else
    {
        
        #line default
        #line hidden
        
        #line 15 "..\..\Views\Transactions\Index.cshtml"
         foreach (var c in DOPlano.GetContasByUtilizadorID(info.AccountSelected))
        {

        
        #line default
        #line hidden
        
        #line 16 "..\..\Views\Transactions\Index.cshtml"
         if (!tiposOcultos.Contains((int)c.Value))
        {
            contas.Add(c);

        
        #line default
        #line hidden
        
        #line 18 "..\..\Views\Transactions\Index.cshtml"
        
        }
        }


        
        #line default
        #line hidden
        
        #line 20 "..\..\Views\Transactions\Index.cshtml"
        
    }

    ViewBag.SelectedItemMenuTipo = JalroDex.Enums.MainMenuTipos.Movimentos;

        
        #line default
        #line hidden
WriteLiteral("\r\n\r\n\r\n<script>\r\n    function onActivate() {\r\n        document.title = \"");
            
            #line 32 "..\..\Views\Transactions\Index.cshtml"
            Write(MioResources.Strings.Valnotra_sige.Raw());
            
            #line default
            #line hidden
WriteLiteral(" - ");
            
            #line 32 "..\..\Views\Transactions\Index.cshtml"
                                                  Write(MioResources.Strings.Movimentos.Raw());
            
            #line default
            #line hidden
WriteLiteral(" | \" + $(\"#sg-tabstrip-transactions\").find(\".k-item.k-state-active\").text();\r\n " +
"       updateSaldo();\r\n    }\r\n\r\n    function onSelect(e) {\r\n        window.scroll" +
"To(0, 0);\r\n    }\r\n</script>\r\n\r\n<div class=\"container\">\r\n");
WriteLiteral("    ");
            
            #line 48 "..\..\Views\Transactions\Index.cshtml"
Write(Html.Kendo().TabStrip()
        .Name("sg-tabstrip-transactions")
        .Animation(animation => animation.Open(effect => effect.Fade(FadeDirection.In)))
        .Items(j =>
        {
            for (int i = 0; i < contas.Count; i++)
            {
                bool selected = (i == 0) ? true : false;
                j.Add().Text(contas[i].Name).Selected(selected).HtmlAttributes(new { NumberId = contas[i].ID }).LoadContentFrom("_Transaction", "Transactions", new { contaId = contas[i].ID, contaName = contas[i].Name, tipo = contas[i].Value });
            }
        })
        .Events(events => events.Activate("onActivate").Select("onSelect")));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        document.ti" +
"tle = \"");
            
            #line 60 "..\..\Views\Transactions\Index.cshtml"
            Write(MioResources.Strings.Valnotra_sige.Raw());
            
            #line default
            #line hidden
WriteLiteral(" - ");
            
            #line 60 "..\..\Views\Transactions\Index.cshtml"
                                                  Write(MioResources.Strings.Movimentos.Raw());
            
            #line default
            #line hidden
WriteLiteral(" | \" + $(\"#sg-tabstrip-transactions\").find(\".k-item.k-state-active\").text();\r\n " +
"   });\r\n</script>");
        }
    }
}
#pragma warning restore 1591
