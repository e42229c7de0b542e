namespace SIGEQuiosque.Views.Templates
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;

    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;

    using QuabeLor.Core.Extensions;
    using QuabeLor.Core.Utils;

    using MioResources;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosquePagamentoVendaDireta.tmpl.cshtml")]
    public class _quiosquePagamentoVendaDireta_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosquePagamentoVendaDireta_tmpl()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-pagamento-venda-direta-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-pagamento-venda-direta-container\"></div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pagamento-venda-direta-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

Write(MvcExtensions.Raw(QuabeLor.Core.Extensions.StringExtensions.ToKendoMvcClientTemplate(Html.Partial("_VendaDiretaMoneyReader").ToHtmlString())));

WriteLiteral("\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _pagamentoVendaDiretaViewShownCallback() {\r\n        //var userid = " +
"quabelor.getSessionObject(\"POSUserInSession\").UserId;\r\n        var userId = 0;" +
"\r\n        quabelor.hardware.moneyreader.openVendaDireta(shoppingBasket.get" +
"Total());\r\n\r\n        $(\"#quiosque-functionality-bar-wrapper .functionality" +
"-bar\").find(\".functionality-bar-icon\").attr(\"src\", \"");

Write(Url.Content("~/Content/icons/Quiosque/icone_carregar.svg"));

WriteLiteral("\");\r\n\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameter" +
"s.QuiosqueSistema, \"carregar\",\r\n           \"");

Write(MvcExtensions.Raw(MioResources.Strings.VendaDirecta));

WriteLiteral("\", \"item-func-carregar\", null, null, true);\r\n        $(\"#LastValue\").text" +
"(\'");

Write(string.Format(FormatUtils.CurrencyFormat,0));

WriteLiteral("\');\r\n        $(\"#MoneyRecived\").text(\'");

Write(string.Format(FormatUtils.CurrencyFormat,0));

WriteLiteral("\');\r\n\r\n        //$(\"#Bill\").text(\'");

Write(string.Format("{0:C3}",23.40));

WriteLiteral("\');\r\n        $(\"#Bill\").text(quabelor.getCurrencyString(shoppingBasket.get" +
"Total(), true));\r\n    }\r\n\r\n");

WriteLiteral("    ");

Write(Html.Micro().SPAViewInit("quiosque-pagamento-venda-direta-template", "quabelor.quiosque.HandlePagamentoVendaDiretaPage.renderPage","", "_pagamentoVendaDiretaViewShownCallback", false));

WriteLiteral(@"

</script>");

        }
    }
}
#pragma warning restore 1591
