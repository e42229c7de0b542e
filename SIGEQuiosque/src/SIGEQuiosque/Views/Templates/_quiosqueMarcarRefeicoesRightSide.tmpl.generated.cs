namespace SIGEQuiosque.Views.Templates {
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.ViewModels;
    using CalteviaResources;
    using Newtonsoft.Json;
    using SIGE;
    using SIGE.Business;
    using SIGE.Business.Data2.Projections;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.HtmlHelpers;
    using Newtonsoft.Json.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueMarcarRefeicoesRightSide.tmpl.cshtml")]
    public class _quiosqueMarcarRefeicoesRightSide_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object> {
        
        public _quiosqueMarcarRefeicoesRightSide_tmpl() {
        }
        public override void Execute() {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-marcar-refeicoes-right-side-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div id=\"quiosque-marcar-refeicoes-cesto-container\" class=\"\"></div>\r\n    <" +
"div id=\"quiosque-marcar-refeicoes-button-actions-container\"></div>\r\n\r\n</script>\r\n" +
"\r\n<script");

WriteLiteral(" id=\"quiosque-marcar-refeicoes-right-side-cesto-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

    
    Write(
        ((QuabeLor.Pages.HtmlHelpers.CalteviaWidgetFactory)QuabeLor.Pages.HtmlHelpers.HtmlExtensions.Micro<object>(Html)).ShoppingBasket<ItemVendaIV>(c => {
            
            c.Bound(m => m.id).Title("ID do produto").Hidden();
            
            c.Bound(m => m.quantity).Title(CalteviaResources.Strings.Qtd).Width("12%");
            
            c.Bound(m => m.name).Title(CalteviaResources.Strings.Produto).Width(200);
            
            c.Bound(m => m.pricePerUnit).Title("Preço por unidade").Hidden();
            
            c.Bound(m => m.price).Title(CalteviaResources.Strings.Preco).Width("18%").Format("{0:n" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString() + "}");
            
            c.Bound(m => m.price2PerUnit).Title("Preço subsidiado por unidade").Hidden();
            
            c.Bound(m => m.price2).Title(CalteviaResources.Strings.Pr_sub).Width("22%").Hidden().Format("{0:n" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString() + "}");
            
            c.Bound(m => m.stockControl).Title("Gerir limite de unidades").Hidden();
            
            c.Bound(m => m.stockUnits).Title("Unidades disponiveis").Hidden();
            
            c.Bound(m => m.canChangePrice).Title("Permitir alteração de preço").Hidden();
        
        }, new ShoppingBasketViewModel() {
            BasketContainerId = "containerShoppingBasketRefeicoes", 
            GridId = "gridShoppingBasketRefeicoes", 
            ContainerId = "containergridShoppingBasketRefeicoes",
            PageSize = 5,
            DrawExtraButtons = false,
            DrawInfo = true,
            ModelId = "id",
            ToClientTemplate = true,
            HtmlAttributes = new Dictionary<string, object>()
        })
    );

WriteLiteral("\r\n    <div class=\"clear\"></div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-marcar-refeicoes-right-side-button-actions-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div class=\"\">\r\n        <div class=\"top\">\r\n");

WriteLiteral("            ");

Write(((QuabeLor.Pages.HtmlHelpers.CalteviaWidgetFactory)QuabeLor.Pages.HtmlHelpers.HtmlExtensions.Micro<object>(Html)).ButtonList(new ButtonBuilder().Add("quiosque-marcar-refeicoes-desmarcar-button", "", "AnularRefeicoes", "quabelor.quiosque.HandleMarcarRefeicoesPath.desmarcarRefeicoesClick",
                         "", true, CalteviaResources.Strings.Desmarcar_refeicoes, "btn-desmarcar-refeicoes", true)));

WriteLiteral("\r\n        </div>\r\n        <div class=\"down\">\r\n");

WriteLiteral("            ");

Write(((QuabeLor.Pages.HtmlHelpers.CalteviaWidgetFactory)QuabeLor.Pages.HtmlHelpers.HtmlExtensions.Micro<object>(Html)).ButtonList(new ButtonBuilder().Add("quiosque-marcar-refeicoes-cancelar-button", "", "SemSeguranca", "quabelor.quiosque.HandleMarcarRefeicoesPath.cancelarVenda", Url.Content("~/Content/icons/Quiosque/icone_cancelar.svg"), 
                         true, QuabeLor.Pages.Resources.QuabeLorPages.Cancel, "btn-red", true)
                         .Add("quiosque-marcar-refeicoes-ok-button", "", "VendasComCartao", "quabelor.quiosque.HandleMarcarRefeicoesPath.finalizarVenda", Url.Content("~/Content/icons/Quiosque/icone_confirmar.svg"), 
                         true, CalteviaResources.Strings.Marcar, "", true)));

WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _marcarRefeicoesRightSideViewShownCallback() {\r\n        var rightCo" +
"ntainer = $(\"#quiosque-main-right-wrapper\");\r\n        if (rightContainer.data(\"sho" +
"uldClearRefeicoesShoppingBasket\") == true) {   //so entra aqui da primeira vez qu" +
"e o utilizador entrar nesta funcionalidade\r\n            rightContainer.find(\"#gridS" +
"hoppingBasketRefeicoes\").data(\"kendoGrid\").dataSource.data([]);\r\n            righ" +
"tContainer.data(\"shouldClearRefeicoesShoppingBasket\", false);\r\n        }\r\n    }\r\n" +
"\r\n");

WriteLiteral("    ");

Write(((QuabeLor.Pages.HtmlHelpers.CalteviaWidgetFactory)QuabeLor.Pages.HtmlHelpers.HtmlExtensions.Micro<object>(Html)).SPAViewInit("quiosque-marcar-refeicoes-right-side-template", "quabelor.quiosque.HandleMarcarRefeicoesPath.renderRightSide", "", "_marcarRefeicoesRightSideViewShownCallback", false));

WriteLiteral("\r\n\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
