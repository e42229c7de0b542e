namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueTesteMoneyReaders.tmpl.cshtml")]
    public class _quiosqueTesteMoneyReaders_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueTesteMoneyReaders_tmpl()
        {
        }
        public override void Execute()
        {


WriteLiteral(@"<script id=""quiosque-teste-moneyreader-template"" type=""text/x-kendo-template"">
    <div id=""quiosque-teste-moneyreader-container""  class=""height100""></div>
</script>

<script id=""quiosque-teste-moneyreader-content-template"" type=""text/x-kendo-template"">
    <h4>As moedas/notas introduzidas não serão contabilizadas no fecho de caixa. </h4>
");


WriteLiteral("    ");

            
            #line 10 "..\..\..\Views\Templates\_quiosqueTesteMoneyReaders.tmpl.cshtml"
Write(Html.Raw(Html.Partial("_MoneyReader").ToHtmlString().ToKendoMvcClientTemplate()));

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _testeMoneyReaderViewShownCallback() {\r\n        quabelor.hardwar" +
"e.moneyreader.openTest();\r\n    }\r\n\r\n");


WriteLiteral("    ");

            
            #line 18 "..\..\..\Views\Templates\_quiosqueTesteMoneyReaders.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-teste-moneyreader-template", "quabelor.quiosque.HandleTesteMoneyReaderPath.renderMoneyReaderPage", "", "_testeMoneyReaderViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");
        }
    }
}
