#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Pages.HtmlHelpers;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueComprarRightSide.tmpl.cshtml")]
    public partial class _quiosqueComprarRightSide_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
public _quiosqueComprarRightSide_tmpl()
{
}
public override void Execute()
{
WriteLiteral("<script");

WriteLiteral(" id=\"pos-venda-right-side-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div id=\"pos-cesto-container\" class=\"\"></div>\r\n    <div id=\"pos-button-ac" +
"tions-container\"></div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"pos-venda-right-side-cesto-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 16 "..\..\Views\Templates\_quiosqueComprarRightSide.tmpl.cshtml"
Write(Html.Micro().ShoppingBasket<SIGE.Business.Data2.Projections.ItemVendaIV>(c =>
                {
                    c.Bound(m => m.id).Title("ID do produto").Hidden();
                    c.Bound(m => m.quantity).Title(MioResources.Strings.Qtd).Width("12%");
                    c.Bound(m => m.name).Title(MioResources.Strings.Produto).Width(200);
                    c.Bound(m => m.pricePerUnit).Title("Preço por unidade").Hidden();
                    c.Bound(m => m.price).Title(MioResources.Strings.Preco).Width("18%").Format("{0:n" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits + "}");
                    c.Bound(m => m.price2PerUnit).Title("Preço subsidiado por unidade").Hidden();
                    c.Bound(m => m.price2).Title(MioResources.Strings.Pr_sub).Width("22%").Hidden().Format("{0:n" + System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits + "}");
                    c.Bound(m => m.stockControl).Title("Gerir limite de unidades").Hidden();
                    c.Bound(m => m.stockUnits).Title("Unidades disponiveis").Hidden();
                    c.Bound(m => m.canChangePrice).Title("Permitir alteração de preço").Hidden();
                },
                new QuabeLor.Pages.ViewModels.ShoppingBasketViewModel
                {
                    BasketContainerId = "containerShoppingBasket",
                    GridId = "gridShoppingBasket",
                    ContainerId = "containergridShoppingBasket",
                    PageSize = 7,
                    DrawExtraButtons = false,
                    DrawInfo = true,
                    ModelId = "id",
                    ToClientTemplate = true,
                    HtmlAttributes = new System.Collections.Generic.Dictionary<string, object>()
                }));

#line default
#line hidden
WriteLiteral("\r\n    <div class=\"clear\"></div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"pos-venda-right-side-button-actions-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div class=\"\">\r\n        <div class=\"down\">\r\n");

WriteLiteral("            ");

            
            #line 50 "..\..\Views\Templates\_quiosqueComprarRightSide.tmpl.cshtml"
       Write(Html.Micro().ButtonList(new QuabeLor.Pages.ViewModels.ButtonBuilder()
            .Add("pos-venda-cancelar-button", "", "SemSeguranca", "quabelor.quiosque.HandleComprarPath.cancelarVenda", Url.Content("~/Content/icons/Quiosque/icone_cancelar.svg"), true, QuabeLor.Pages.Resources.QuabeLorPages.Cancel, "", true)
            .Add("pos-venda-ok-button", "", "VendasComCartao", "quabelor.quiosque.HandleComprarPath.finalizarVenda", Url.Content("~/Content/icons/Quiosque/icone_confirmar.svg"), true, QuabeLor.Pages.Resources.QuabeLorPages.Ok, "", true)));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _comprarRightSideViewShownCallback() {\r\n        var rightContai" +
"ner = $(\"#quiosque-main-right-wrapper\");\r\n        if (rightContainer.data(" +
"\"shouldClearProdutosShoppingBasket\") == true) {   //so entra aqui da primeir" +
"a vez que o utilizador entrar nesta funcionalidade\r\n            rightContai" +
"ner.find(\"#gridShoppingBasket\").data(\"kendoGrid\").dataSource.data([]);\r\n    " +
"        rightContainer.data(\"shouldClearProdutosShoppingBasket\", false);\r\n    " +
"    }\r\n        quabelor.quiosque.HandleComprarPath.refreshRightSide();\r\n    }" +
"\r\n\r\n");

WriteLiteral("    ");

            
            #line 82 "..\..\Views\Templates\_quiosqueComprarRightSide.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("pos-venda-right-side-template", "quabelor.quiosque.HandleComprarPath.renderRightSide", "", "_comprarRightSideViewShownCallback", false));

#line default
#line hidden
WriteLiteral("\r\n\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
