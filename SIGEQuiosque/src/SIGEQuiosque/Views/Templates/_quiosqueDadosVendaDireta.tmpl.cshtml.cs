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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueDadosVendaDireta.tmpl.cshtml")]
    public class _quiosqueDadosVendaDireta_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueDadosVendaDireta_tmpl()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-dados-venda-direta-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-dados-venda-direta-container\"></div>\r\n</script>\r\n" +
"\r\n<script");

WriteLiteral(" id=\"quiosque-dados-venda-direta-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(@">
    <div id=""quiosque-dados-venda-direta-container-inner"">
        <div class=""step-container formulario"">
            <div class=""title k-block""><span class=""center"">");

Write(MvcExtensions.Raw(MioResources.Strings.Contribuinte));

WriteLiteral(@"</span></div>
            <div class=""fields-container"">
                <div class=""fields-container-inner height100"">
                    <div class=""item"">
                        <div class=""center"">
                            <div class=""label"">");

Write(MvcExtensions.Raw(MioResources.Strings.Nome));

WriteLiteral("</div>\r\n                            <div class=\"value\">\r\n");

WriteLiteral("                                ");

Write(Html.TextBox("DadosContribuinte_Nome", "", new { @class = "k-textbox" }));

WriteLiteral(@"
                            </div>
                        </div>
                    </div>
                    <div class=""item"">
                        <div class=""center"">
                            <div class=""label"">");

Write(MvcExtensions.Raw(MioResources.Strings.Morada));

WriteLiteral("</div>\r\n                            <div class=\"value\">\r\n");

WriteLiteral("                                ");

Write(Html.TextBox("DadosContribuinte_Morada", "", new { @class = "k-textbox" }));

WriteLiteral(@"
                            </div>
                        </div>
                    </div>
                    <div class=""item"">
                        <div class=""center"">
                            <div class=""label"">");

Write(MvcExtensions.Raw(MioResources.Strings.Localidade));

WriteLiteral("</div>\r\n                            <div class=\"value\">\r\n");

WriteLiteral("                                ");

Write(Html.TextBox("DadosContribuinte_Localidade", "", new { @class = "k-textbox" }));

WriteLiteral(@"
                            </div>
                        </div>
                    </div>
                    <div class=""item"">
                        <div class=""center"">
                            <div class=""label"">");

Write(MvcExtensions.Raw(MioResources.Strings.CodigoPostal));

WriteLiteral("</div>\r\n                            <div class=\"value\">\r\n");

WriteLiteral("                                ");

Write(Html.TextBox("DadosContribuinte_CodigoPostal", "", new { @class = "k-textbox postal-code-one" }));

WriteLiteral("\r\n                                -\r\n");

WriteLiteral("                                ");

Write(Html.TextBox("DadosContribuinte_CodigoPostalExtensao", "", new { @class = "k-textbox postal-code-two" }));

WriteLiteral(@"
                            </div>
                        </div>
                    </div>
                    <div class=""item"">
                        <div class=""center"">
                            <div class=""label"">");

Write(MvcExtensions.Raw(MioResources.Strings.Num_contribuinte));

WriteLiteral("</div>\r\n                            <div class=\"value\">");

Write(Html.TextBox("DadosContribuinte_NumeroContribuinte", "", new { @class = "k-textbox" }));

WriteLiteral(@"</div>
                        </div>
                    </div>
                </div>
            </div>
            <p class=""button-navigation-container"">
");

WriteLiteral("                ");

Write(Html.Kendo().Button()
                    .Name("quiosque-venda-directa-cancelar-button")
                    .Content(QuabeLor.Pages.Resources.QuabeLorPages.Cancel)
                    .ImageUrl(Url.Content("~/Content/icons/Quiosque/icone_cancelar.svg"))
                    .HtmlAttributes(new { @class = "cancel-button" })
                    .Events(e => e.Click("quabelor.quiosque.HandleDadosVendaDiretaPage.cancelarDadosVendaDireta"))
                    .ToClientTemplate());

WriteLiteral("\r\n");

WriteLiteral("                ");

Write(Html.Kendo().Button()
                    .Name("quiosque-venda-directa-avancar-button")
                    .Content(MioResources.Strings.Continuar)
                    .ImageUrl(Url.Content("~/Content/icons/Quiosque/icone_confirmar.svg"))
                    .HtmlAttributes(new { @class = "ok-button" })
                    .Events(e => e.Click("quabelor.quiosque.HandleDadosVendaDiretaPage.avancarDadosVendaDireta"))
                    .ToClientTemplate());

WriteLiteral("\r\n            </p>\r\n        </div>\r\n    </div>\r\n\r\n");

WriteLiteral("    ");

Write(MvcExtensions.Raw(QuabeLor.Core.Extensions.StringExtensions.ToKendoMvcClientTemplate(Html.Micro().TouchKeyboardQuiosque(MioResources.Strings.Insira_um_valor + "...", "venda-direta-kb", "keyboardCallback").ToHtmlString())));

WriteLiteral("\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _dadosVendaDiretaViewShownCallback() {\r\n        quabelor.qu" +
"iosque.HandleDadosVendaDiretaPage.resetDadosContribuinte();\r\n\r\n        $(" +
"\"#quiosque-functionality-bar-wrapper .functionality-bar\").find(\".functionalit" +
"y-bar-icon\").attr(\"src\", \"");

Write(Url.Content("~/Content/icons/Quiosque/icone_carregar.svg"));

WriteLiteral("\");\r\n\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parame" +
"ters.QuiosqueSistema, \"carregar\",\r\n           \"");

Write(MvcExtensions.Raw(MioResources.Strings.Contribuinte));

WriteLiteral("\", \"item-func-carregar\");\r\n\r\n        var $formContainer = $(\"#quiosque-d" +
"ados-venda-direta-container-inner\"),\r\n            $keyboardContainer = $(\"" +
"#keyboard-container-venda-direta-kb\"),\r\n            $txtNome = $(\"#DadosCon" +
"tribuinte_Nome\"),\r\n            $txtMorada = $(\"#DadosContribuinte_Morada\")" +
",\r\n            $txtLocalidade = $(\"#DadosContribuinte_Localidade\"),\r\n     " +
"       $txtCodigoPostal = $(\"#DadosContribuinte_CodigoPostal\"),\r\n           " +
" $txtCodigoPostalExtensao = $(\"#DadosContribuinte_CodigoPostalExtensao\"),\r\n " +
"           $txtNumeroContribuinte = $(\"#DadosContribuinte_NumeroContribuinte" +
"\");\r\n\r\n        $()\r\n        .add($txtNome)\r\n        .add($txtMorada)\r\n        " +
".add($txtLocalidade)\r\n        .add($txtCodigoPostal)\r\n        .add($txtCodigoP" +
"ostalExtensao)\r\n        .add($txtNumeroContribuinte)\r\n        .focus(functio" +
"n () {\r\n            var $this = $(this);\r\n            $keyboardContainer.sh" +
"ow();\r\n            $formContainer.hide();\r\n            $keyboardContainer.da" +
"ta(\"currentId\", $this.attr(\'id\'));\r\n            $keyboardContainer.find(\"in" +
"put\").val($this.val());\r\n        });\r\n\r\n        $formContainer.show();\r\n    " +
"    $keyboardContainer.hide();\r\n    }\r\n\r\n    // função que vai chamar o call" +
"back do ok do keyboard widget\r\n    function keyboardCallback(value) {\r\n      " +
"  var $formContainer = $(\"#quiosque-dados-venda-direta-container-inner\"),\r\n  " +
"          $keyboardContainer = $(\"#keyboard-container-venda-direta-kb\"),\r\n   " +
"         updateId = $keyboardContainer.data(\"currentId\");\r\n\r\n        $formC" +
"ontainer.show();\r\n        $keyboardContainer.hide();\r\n\r\n        $(\"#\" + upda" +
"teId).val(value);\r\n    }\r\n\r\n");

WriteLiteral("    ");

Write(Html.Micro().SPAViewInit("quiosque-dados-venda-direta-template", "quabelor.quiosque.HandleDadosVendaDiretaPage.renderPage", "", "_dadosVendaDiretaViewShownCallback", false));

WriteLiteral(@"
</script>");

        }
    }
}
#pragma warning restore 1591
