namespace SIGEQuiosque.Views.Templates
{
    using System;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueTakeAway.tmpl.cshtml")]
    public class _quiosqueTakeAway_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueTakeAway_tmpl()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-takeaway-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-takeaway-page-container\" class=\"height100\"></div>" +
"\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-takeaway-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("    ");

Write(Html.Raw(QuabeLor.Core.Extensions.StringExtensions.ToKendoMvcClientTemplate(Html.Partial("~/Views/TakeAway/Index.cshtml", true).ToHtmlString())));

WriteLiteral("\r\n</script>\r\n\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function _takeAwayViewShownCallback() {\r\n    $(\"#quiosque-functionalit" +
"y-bar-wrapper .functionality-bar\").find(\".functionality-bar-icon\").attr(\"src\"," +
" \"");

Write(Url.Content("~/Content/icons/Quiosque/icone_takeaway.svg"));

WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.paramet" +
"ers.QuiosqueSistema, \"takeaway\",\r\n                    \"");

Write(Html.Raw(MioResources.Strings.TakeAway.ToUpper()));

WriteLiteral("\", \"item-func-takeaway\");\r\n        //quabelor.quiosque.HandleHorarioPath.re" +
"freshHorario();\r\n    }\r\n\r\n");

WriteLiteral("    ");

Write(Html.Micro().SPAViewInit("quiosque-takeaway-template", "quabelor.quiosque.HandleTakeAwayPath.renderHandleTakeAwayPage", "", "_takeAwayViewShownCallback", false));

WriteLiteral("\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
