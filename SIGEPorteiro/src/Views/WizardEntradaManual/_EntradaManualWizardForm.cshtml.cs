#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardEntradaManual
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
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.MVC.Views;
    using SIGEPorteiro.Models.Wizards;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardEntradaManual/_EntradaManualWizardForm.cshtml")]
    public class _EntradaManualWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.Models.Wizards.EntradaManualWizardModel>
    {
        public _EntradaManualWizardForm()
        {
        }
        public override void Execute()
        {

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tfunction onResultCallback(data, status, xhr) {\r\n\t    if (data.Ok) {\r\n\t        console.log(\"onResultCallback:\" + JSON.stringify(data));\r\n\t\t    hideMenuContentAjax();\r\n\t\t    quabelor.timeline.newTimelinePass(data.Value);\r\n\t\t    console.log(\"ID:\" + data.userId);\r\n            $.connection.hardwareHub.server.saidaAcompanhante(data.Value.userId);\r\n\t\t} else {\r\n\t\t    quabelor.showAlertError(data.Message);\r\n\t\t\t$(\'#ajax-result-test\').html(data.Message);\r\n\t\t}\r\n\t}\r\n\r\n\t// init custom wizard plugin\r\n\t$(\'#mio-wizard-form\').wizard();\r\n\r\n\t// configure submit button to clear the result div before send to server\r\n\t$(\':submit\').on(\'click\', function () {\r\n\t    wizEM.setSelectedUser();\r\n\t    $(\'#ajax-result-test\').html(\"\");\r\n\t});\r\n</script>\r\n\r\n");

            
            #line 26 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
using (Ajax
    .BeginForm("ValidarSubmeter", "WizardEntradaManual", new { }, new AjaxOptions
    {
        UpdateTargetId = "ajax-result-test",
        InsertionMode = InsertionMode.Replace, // replace the content of the result div
        HttpMethod = "POST", // this should be POST so it works with the current use case
        OnSuccess = "onResultCallback(data, status, xhr)",
        OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_entrada_manual + "');"
    }, new
    {
        id = "mio-wizard-form",
        name = "mio-wizard-form"
    }
    ))
{

            
            #line default
            #line hidden
WriteLiteral("\t<fieldset>\r\n\t\t<legend></legend>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(">\r\n");

            
            #line 43 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button step1-button-entrada\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\"wizEM.accessButtonEntrada\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1673), Tuple.Create("\"", 1703)
, Tuple.Create(Tuple.Create("", 1681), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Entrada)
, 1681), false)
);

WriteLiteral(" />\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button step1-button-saida\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\"wizEM.accessButtonSaida\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1876), Tuple.Create("\"", 1904)
, Tuple.Create(Tuple.Create("", 1884), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Saida)
, 1884), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(">\r\n");

            
            #line 54 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
Html.RenderPartial("_Step2");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2140), Tuple.Create("\"", 2169)
, Tuple.Create(Tuple.Create("", 2148), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Voltar)
, 2148), false)
);

WriteLiteral(" />\r\n\t\t\t\t<input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2234), Tuple.Create("\"", 2288)
, Tuple.Create(Tuple.Create("", 2242), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Ok)
, 2242), false)
);

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"3\"");

WriteLiteral(">\r\n");

            
            #line 65 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
Html.RenderPartial("_GenericWizardStepHorarioUser");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2547), Tuple.Create("\"", 2576)
, Tuple.Create(Tuple.Create("", 2555), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Voltar)
, 2555), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"4\"");

WriteLiteral(">\r\n");

            
            #line 74 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
Html.RenderPartial("_GenericWizardStepHistoricoAcessosByUtilizador");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2834), Tuple.Create("\"", 2863)
, Tuple.Create(Tuple.Create("", 2842), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Voltar)
, 2842), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</fieldset>\r\n");

            
            #line 83 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"ajax-submit-feedback-container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"ajax-submit-feedback\"");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\nvar wizEM = new quabelor.WizardEntradaManual();\r\n\twizEM.init({\r\n\t\t$grid: $(\'#" +
"users-grid\').data(\'kendoGrid\'),\r\n\t\t$direction: $(\"#direction-entrada-manual" +
"-wizard-step\"),\r\n\t\t$fieldUser: $(\"#WizardUserId\"),\r\n\t\tajaxUrl: \"");

            
            #line 106 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
            Write(Url.Action("UtilizadorSelecionado_Info", "WizardEntradaManual"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\tbuttonEntrada: {\r\n\t\t\thtml: \"");

            
            #line 108 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
             Write(MvcExtensions.Raw(MioResources.Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tattr: {\r\n\t\t\t\tname: \"data-sige-direction-value\",\r\n\t\t\t\tvalue: \"");

            
            #line 111 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
                  Write((int)sige_direction.Entrada);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t}\r\n\t\t},\r\n\t\tbuttonSaida: {\r\n\t\t\thtml: \"");

            
            #line 114 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
             Write(MvcExtensions.Raw(MioResources.Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tattr: {\r\n\t\t\t\tname: \"data-sige-direction-value\",\r\n\t\t\t\tvalue: \"");

            
            #line 117 "..\..\Views\WizardEntradaManual\_EntradaManualWizardForm.cshtml"
                  Write((int)sige_direction.Saida);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t}\r\n\t\t},\r\n\t});\r\n\r\n    // caso tenha sido configurado o trigger ele é acc" +
"ionado aqui após o carregamento total da view\r\n    $(document).ready(function" +
" () {\r\n        $(document).trigger(\"RedirectEntradaManual\");\r\n    });\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
