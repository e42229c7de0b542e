#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardReunioes
{
    using System;
    
    #line 1 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    
    #line 2 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
    using MvcExtensions = QuabeLor.Pages.MVC.Extensions.MvcExtensions;
    
    #line default
    #line hidden
    using QuabeLor.Pages.Resources;
    using SIGEPorteiro.Models.Wizards;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardReunioes/_ReunioesWizardForm.cshtml")]
    public partial class _ReunioesWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.Models.Wizards.ReunioesWizardModel>
    {
        public _ReunioesWizardForm()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tfunction onResultCallback(data, status, xhr) {\r\n\t\tif (data.Ok) {\r\n\r\n\t\t\tif (" +
"data.Value.MostraMensagemNotificacaoDT) {\r\n                if (data.Value.Consegui" +
"uNotificarDT) {\r\n                    quabelor.widget.showToastSuccess(data.Value" +
".MensagemNotificacaoDT);\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n                    quabelor.w" +
"idget.showToastError(data.Value.MensagemNotificacaoDT);\r\n                }\r\n" +
"            }\r\n\r\n\t        console.log(\"onResultCallback:\" + JSON.stringify(d" +
"ata));\r\n\t\t    hideMenuContentAjax();\r\n\t\t    quabelor.timeline.newTimelinePass(" +
"data.Value);\r\n\t\t    console.log(\"ID:\" + data.userId);\r\n            $.connect" +
"ion.hardwareHub.server.saidaAcompanhante(data.Value.userId);\r\n\t\t} else {\r\n\t\t " +
"   quabelor.showAlertError(data.Message);\r\n\t\t\t$(\'#ajax-result-test\').html(data.M" +
"essage);\r\n\t\t}\r\n\t}\r\n\r\n\t// init custom wizard plugin\r\n\t$(\'#mio-wizard-form\'" +
").wizard();\r\n\r\n\t// configure submit button to clear the result div before send" +
" to server\r\n\t$(\':submit\').on(\'click\', function () {\r\n        wizR.setSelectedRe" +
"uniao();\r\n\t    $(\'#ajax-result-test\').html(\"\");\r\n\t});\r\n</script>\r\n\r\n");

            
            #line 37 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
 using (Ajax.BeginForm("ValidarSubmeter", "WizardReunioes", new { },
                        new AjaxOptions
                        {
                            UpdateTargetId = "ajax-result-test",
                            InsertionMode = InsertionMode.Replace,
                            HttpMethod = "POST",
                            OnSuccess = "onResultCallback(data, status, xhr)",
                            OnFailure = "quabelor.showAlertError('" + Strings.Nao_foi_possivel_efectuar_a_reuniao + "');"
                        }, new { id = "mio-wizard-form", name = "mio-wizard-form" }))

            {
            
            #line default
            #line hidden
WriteLiteral("\t<fieldset>\r\n\t\t<legend></legend>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(">\r\n");

            
            #line 51 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
           Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button step1-button-entrada\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\"wizR.accessButtonEntrada\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2119), Tuple.Create("\"", 2149)
            
            #line 53 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 2127), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Entrada)
            
            #line default
            #line hidden
, 2127), false)
);

WriteLiteral(" />\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button step1-button-saida\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\"wizR.accessButtonSaida\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2321), Tuple.Create("\"", 2349)
            
            #line 56 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 2329), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Saida)
            
            #line default
            #line hidden
, 2329), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(">\r\n");

            
            #line 61 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
           Html.RenderPartial("_Step2");

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n");

            
            #line 63 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                
            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                 if (!Model.FromQRCode)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2670), Tuple.Create("\"", 2699)
                
                #line 65 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 2678), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)
                
                #line default
                #line hidden
, 2678), false)
);

WriteLiteral(" />\r\n");

            
            #line 66 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                }

            
            #line default
            #line hidden
            
            #line 67 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                 else
                {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" id=\"autoJumpConfirmar\"");

WriteLiteral(" class=\"mio-wizard-jump k-button step1-button-entrada\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\"wizR.accessButtonEntrada\"");

WriteLiteral(" data-requires-validation=\"false\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2998), Tuple.Create("\"", 3028)
                
                #line 70 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 3006), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Entrada)
                
                #line default
                #line hidden
, 3006), false)
);

WriteLiteral(" />\r\n");

            
            #line 71 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3124), Tuple.Create("\"", 3185)
            
            #line 73 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 3132), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLorPages.Confirmar)
            
            #line default
            #line hidden
, 3132), false)
);

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(" />\r\n            </div>\r\n\t\t</div>\r\n\t</fieldset>\r\n");

            
            #line 78 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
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

WriteLiteral(">\r\n\tvar fromQRCode = \"");

            
            #line 86 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                Write(Model.FromQRCode.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\" == \"true\";\r\n\tvar usr;\r\n\tif (fromQRCode) {\r\n        usr =  ");

            
            #line 88 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
          Write(Html.Raw(System.Web.Helpers.Json.Encode(Model)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n\t}\r\n\r\n\tvar wizR = new quabelor.WizardReunioes();\r\n\twizR.init({\r\n\t\t$grid" +
": $(\'#users-grid\').data(\'kendoGrid\'),\r\n        $direction: $(\"#direction-reunio" +
"es-wizard-step\"),\r\n\t\t$fieldReuniao: $(\"#WizardReuniaoId\"),\r\n\t\tajaxUrl: \"");

            
            #line 96 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
            Write(Url.Action("ReuniaoSelecionada_Info", "WizardReunioes"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\tfromQRCode: fromQRCode,\r\n        overrideUser: usr,\r\n\t\tbuttonEn" +
"trada: {\r\n\t\t\thtml: \"");

            
            #line 99 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
              Write(MvcExtensions.Raw(Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tattr: {\r\n\t\t\t\tname: \"data-sige-direction-value\",\r\n\t\t\t\tvalue: \"" +
"");

            
            #line 101 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                 Write((int)DirecaoRegistoFuncionario.Entrada);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t}\r\n\t\t},\r\n\t\tbuttonSaida: {\r\n\t\t\thtml: \"");

            
            #line 104 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
              Write(MvcExtensions.Raw(Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tattr: {\r\n\t\t\t\tname: \"data-sige-direction-value\",\r\n\t\t\t\tvalue: \"" +
"");

            
            #line 106 "..\..\Views\WizardReunioes\_ReunioesWizardForm.cshtml"
                 Write((int)DirecaoRegistoFuncionario.Saida);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t}\r\n\t\t},\r\n\t});\r\n\r\n\tif (fromQRCode) {\r\n\t\t$(\'#autoJumpConfirmar" +
"\').trigger(\'click\');\r\n    }\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
