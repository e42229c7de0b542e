namespace SIGEPorteiro.Views.WizardSubstituirCartao
{
using System;

using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

using System.Web.WebPages;

#line 8 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
using MioResources;

#line default
#line hidden

#line 9 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardSubstituirCartao/_WizardSubstituirCartaoForm.cshtml")]
    public class _WizardSubstituirCartaoForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SubstituirCartaoViewModel>
    {
        public _WizardSubstituirCartaoForm()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tfunction ajaxSucessCallback(data, status, xhr) {\r\n\t\t//data - your data\r" +
"\n\t\t//status - the response text, ex. \"success\"\r\n\t\t//xhr - the ajax response" +
"\r\n\t\tif (data.Ok) {\r\n\t\t    hideMenuContentAjax();\r\n\t\t    if (data.Message)\r" +
"\n\t\t        quabelor.showAlertSuccess(data.Message);\r\n\t\t} else {\r\n\t\t    mic" +
"roio.showAlertError(data.Message);\r\n\t\t}\r\n\t}\r\n\r\n\t// init custom wizard plug" +
"in\r\n\t$(\'#mio-wizard-form\').wizard();\r\n\t//$(\'#mio-wizard-form\').wizard({ stepsC" +
"lass: \'.wizard-step\', jumpButtonClass: \'.wizard-jump\', animation: {} });\r\n\r\n\t/" +
"/ configure submit button to clear the result div before send to server\r\n\t//\t$(\'" +
".wizard-nav > .k-button\').on(\'click\', function () {\r\n\t//\t\t$(\'#ajax-submit-feedba" +
"ck\').html(\"\");\r\n\t//\t});\r\n</script>\r\n\r\n");

            
            #line 45 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
using (Ajax.BeginForm("Validar", "WizardSubstituirCartao", new {}, 
	new AjaxOptions
	{
	    UpdateTargetId = "ajax-submit-feedback",
	    InsertionMode = InsertionMode.Replace,
	    HttpMethod = "POST",
	    OnSuccess = "ajaxSucessCallback(data, status, xhr)",
	    OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_substituicao_de_cartao + "');"
	},
    new { id = "mio-wizard-form", @class = "mio-wizard-form" }))
{

#line default
#line hidden


WriteLiteral("\t<fieldset>\r\n\t\t<legend></legend>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"atribuir devolver\"");

WriteLiteral(">\r\n");

            
            #line 54 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
            Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"command\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1591), Tuple.Create("\"", 1616)
           
#line 56 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
, Tuple.Create(Tuple.Create("", 1599), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Devolver
           
#line default
#line hidden
, 1599), false)
);

WriteLiteral(" data-step-filter=\"devolver\"");

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-call-function=\"wizSC.accessButtonSubstituir\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1815), Tuple.Create("\"", 1842)
           
#line 58 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
, Tuple.Create(Tuple.Create("", 1823), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Substituir
           
#line default
#line hidden
, 1823), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(" data-step-filter=\"atribuir\"");

WriteLiteral(">\r\n");

            
            #line 61 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
            Html.RenderPartial("_Step2");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2084), Tuple.Create("\"", 2107)
           
#line 63 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
, Tuple.Create(Tuple.Create("", 2092), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Voltar
           
#line default
#line hidden
, 2092), false)
);

WriteLiteral(" />\r\n\t\t\t\t<input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"command\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2187), Tuple.Create("\"", 2212)
           
#line 64 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
, Tuple.Create(Tuple.Create("", 2195), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Atribuir
           
#line default
#line hidden
, 2195), false)
);

WriteLiteral(" data-step-filter=\"atribuir\"");

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"3\"");

WriteLiteral(">\r\n");

            
            #line 67 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
            Html.RenderPartial("_GenericWizardStepHorarioUser");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2475), Tuple.Create("\"", 2498)
           
#line 69 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
, Tuple.Create(Tuple.Create("", 2483), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Voltar
           
#line default
#line hidden
, 2483), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"4\"");

WriteLiteral(">\r\n");

            
            #line 71 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
            Html.RenderPartial("_GenericWizardStepHistoricoAcessosByUtilizador");

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2756), Tuple.Create("\"", 2779)
           
#line 73 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
, Tuple.Create(Tuple.Create("", 2764), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Voltar
           
#line default
#line hidden
, 2764), false)
);

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</fieldset>\r\n");

            
            #line 76 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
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

WriteLiteral(">\r\n\r\n\tvar wizSC = new quabelor.WizardSubstituirCartao();\r\n\twizSC.init({\r\n\t\t$" +
"grid: $(\'#users-grid\').data(\'kendoGrid\'),\r\n\t\t$fieldUser: $(\"#WizardUserId\"),\r\n" +
"\t\tajaxUrl: \"");

            
            #line 95 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
             Write(Url.Action("UtilizadorSelecionado_Info", "WizardSubstituirCartao"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\tajaxCardsUrl: \"");

            
            #line 96 "..\..\Views\WizardSubstituirCartao\_WizardSubstituirCartaoForm.cshtml"
             Write(Url.Action("getCartoesDeSubstituicao_Counter", "WizardSubstituirCartao"));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t});\r\n\r\n</script>");

        }
    }
}
