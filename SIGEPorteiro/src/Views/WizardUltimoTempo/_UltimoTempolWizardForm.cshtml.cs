#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardUltimoTempo
{
    #line 2 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 3 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    
    #line default
    #line hidden
    using SIGEPorteiro.Models.Wizards;
    
    #line 4 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.WebPages;
    
    #line 6 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardUltimoTempo/_UltimoTempolWizardForm.cshtml")]
    public class _UltimoTempolWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<UltimoTempoWizardModel>
    {
        public _UltimoTempolWizardForm()
        {
        }
        public override void Execute()
        {
            WriteLiteral("<script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n\r\n\r\n    // caso tenha sido configurado o trigger ele é accionado aqui após o carr" +
"egamento total da view\r\n    $(document).ready(function () {\r\n        $(documen" +
"t).trigger(\"RedirectUltimoTempo\");\r\n    });\r\n\r\n\r\n\tfunction onResultCallbac" +
"k(data, status, xhr) {\r\n\t    if (data.Ok) {\r\n\t        console.log(\"onResult" +
"Callback:\" + JSON.stringify(data));\r\n\t\t    hideMenuContentAjax();\r\n\t\t    co" +
"nsole.log(\"ID:\" + data.userId);\r\n\t\t} else {\r\n\t\t    quabelor.showAlertError(" +
"data.Message);\r\n\t\t\t$(\'#ajax-result-test\').html(data.Message);\r\n\t\t}\r\n\t}\r\n\r" +
"\n\t// init custom wizard plugin\r\n\t$(\'#mio-wizard-form\').wizard();\r\n\r\n\t// conf" +
"igure submit button to clear the result div before send to server\r\n\t$(\':subm" +
"it\').on(\'click\', function () {\r\n\t    $(\'#ajax-result-test\').html(\"\");\r\n\t});\r\n<" +
"/script>\r\n\r\n");

#line 51 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
using (Ajax.BeginForm("ValidarSubmeter", "WizardUltimoTempo", new {  }, new AjaxOptions{ UpdateTargetId="ajax-result-test", InsertionMode = InsertionMode.Replace, HttpMethod = "POST", OnSuccess = "onResultCallback(data, status, xhr)", OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_entrada_manual + "');" }, new { @class = "mio-wizard-form", id = "mio-wizard-form" }))
{

            #line default
            #line hidden
            WriteLiteral("    <fieldset>\r\n        <legend></legend>\r\n        <div class=\"mio-wizard-st" +
"ep\" data-step=\"1\" data-step-filter=\"user\">\r\n");

#line 55 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
            Html.RenderPartial("~/Views/WizardUltimoTempo/_Step1.cshtml");

            #line default
            #line hidden
            WriteLiteral("\r\n            <div class=\"wizard-nav\">\r\n                <input type=\"button\" cl" +
"ass=\"mio-wizard-jump k-button step1-button-entrada\" data-jump=\"2\" data-call-fun" +
"ction=\"wizUT.novo\" data-requires-validation=\"true\" value=\"");

#line 57 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
Write(Raw(MioResources.Strings.Novo));

            #line default
            #line hidden
            WriteLiteral("\" />\r\n                <input type=\"button\" class=\"mio-wizard-jump k-button " +
"step1-button-saida\" data-jump=\"2\" data-call-function=\"wizUT.edit\" data-requires" +
"-validation=\"true\" value=\"");

#line 58 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
Write(Raw(MioResources.Strings.Editar));

            #line default
            #line hidden
            WriteLiteral("\" />\r\n                <input type=\"button\" class=\"mio-wizard-jump k-button " +
"step1-button-saida\" data-jump=\"1\" data-call-function=\"wizUT.del\" data-requires" +
"-validation=\"true\" value=\"");

#line 59 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
Write(Raw(MioResources.Strings.Apagar));

            #line default
            #line hidden
            WriteLiteral("\" />\r\n            </div>\r\n        </div>\r\n        ");

            WriteLiteral("\r\n        <div class=\"mio-wizard-step\" data-step=\"2\">\r\n");

#line 62 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
            Html.RenderPartial("~/Views/WizardUltimoTempo/_Step4.cshtml");

            #line default
            #line hidden
            WriteLiteral("\r\n            <div class=\"wizard-nav\">\r\n                <input type=\"submit\" cl" +
"ass=\"mio-wizard-submit k-button\" value=\"");

#line 64 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
Write(Raw(MioResources.Strings.Ok));

            #line default
            #line hidden
            WriteLiteral("\" />\r\n            </div>\r\n        </div>\r\n    </fieldset>\r\n");

#line 67 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
}

            #line default
            #line hidden

            WriteLiteral("\r\n<div class=\"ajax-submit-feedback-container\">\r\n    <div id=\"ajax-submit-fee" +
"dback\" class=\"k-error-colored\">\r\n    </div>\r\n</div>\r\n\r\n<script type=\"text/java" +
"script\">\r\n\r\n\r\n\tvar wizUT =  new quabelor.WizardUltimoTempo();\r\n\twizUT.init({\r\n  " +
"      $gridUltimoTempo: $(\'#ultimo-tempo-grid\').data(\'kendoGrid\'),\r\n        del" +
"Url:\"");

            #line 78 "..\..\Views\WizardUltimoTempo\_UltimoTempolWizardForm.cshtml"
            Write(Url.Action("Del", "WizardUltimoTempo"));

            #line default
            #line hidden
            WriteLiteral("\",\r\n\t});\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
