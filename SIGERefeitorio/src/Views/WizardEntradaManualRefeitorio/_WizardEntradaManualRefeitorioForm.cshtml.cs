#pragma warning disable 1591

namespace SIGERefeitorio.Views.WizardEntradaManualRefeitorio
{
    #line 1 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System.IO;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using Kendo.Mvc.Extensions;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    
    #line default
    #line hidden
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 15 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using QuabeLor.Pages.Resources;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using SIGERefeitorio.ViewModels;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    using SIGERefeitorio.Views.WizardEntradaManualRefeitorio;
    
    #line default
    #line hidden
    /// <summary>
    /// Strongly-typed view for SIGERefeitorio.ViewModels.EntradaManualViewModel
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardEntradaManualRefeitorio/_WizardEntradaManualRefeitorioForm.cshtml")]
    public class _WizardEntradaManualRefeitorioForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGERefeitorio.ViewModels.EntradaManualViewModel>
    {
        public _WizardEntradaManualRefeitorioForm()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function onResultCallback(data, status, xhr) {\r\n        if (data.Ok) {\r\n            h" +
"ideMenuContentAjax();\r\n            quabelor.timeline.newTimelinePass(data.Value);\r\n " +
"       } else {\r\n            var message = data.Message;\r\n            if (" +
"message != \"MULTIREF\") {\r\n                quabelor.showAlertError(data.Message);" +
"\r\n                $(\'#ajax-result-test\').html(data.Message);\r\n            } els" +
"e {\r\n                var podeMarcar = data.Value;\r\n\r\n                if (podeMarc" +
"ar > 0) {\r\n                    quabelor.widget.showPromptInteger({\r\n              " +
"          windowTitle:\"");

            
            #line 46 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
                  Write(MvcExtensions.Raw(MioResources.Strings.ConsumirRefeicoes));

            
            #line default
            #line hidden
WriteLiteral("\" + \" (Max: \"+podeMarcar+\")\",\r\n                        startValue: 1,\r\n    " +
"                    maxValue: podeMarcar\r\n                    }, function (val" +
"ue) {\r\n                        if (value != false && !isNaN(value)) {\r\n        " +
"                    $(\"#RefNumber\").val(value);\r\n                            $(" +
"\"#mio-wizard-form\").submit();\r\n                        } else {\r\n             " +
"               quabelor.showAlertInfo(\"");

            
            #line 53 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
                                            Write(MioResources.Strings.Operacao_cancelada_pelo_utilizador);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                        }\r\n                    });\r\n             " +
"   }\r\n            }\r\n        }\r\n    }\r\n\r\n    // configure submit button to clea" +
"r the result div before send to server\r\n    $(\':submit\').on(\'click\', function () " +
"{\r\n        $(\'#ajax-result-test\').html(\"\");\r\n        $(\"#refeitorioId\").val(microi" +
"o.getSessionObject(\"RefeitorioIDSelected\"));\r\n        $(\"#periodoId\").val(quabelor" +
".getSessionObject(\"RefeitorioPeriodoIdSelected\"));\r\n        $(\"#turnoId\").val(micr" +
"oio.getSessionObject(\"RefeitorioTurnoIdSelected\"));\r\n        $(\"#RefNumber\").val(" +
"\"\");\r\n    });\r\n</script>\r\n\r\n");

            
            #line 70 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
  
    using (Ajax.BeginForm("ValidarSubmeter", "WizardEntradaManualRefeitorio", new { }, new AjaxOptions
    {
        UpdateTargetId = "ajax-result-test",
        InsertionMode = InsertionMode.Replace,
        HttpMethod = "POST",
        OnSuccess = "onResultCallback(data, status, xhr)",
        OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_entrada_manual + "');",
    }, new { id = "mio-wizard-form", name = "mio-wizard-form" }))
    {
        

            
            #line default
            #line hidden
WriteLiteral("    <fieldset>\r\n        <legend></legend>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"\"");

WriteLiteral(">\r\n");

            
            #line 90 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
            Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n\r\n                <div");

WriteLiteral(" class=\"process-card-filter-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"process-card-filter-dropdown-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 97 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
                   Write(
                                Html.Kendo().DropDownList()
                                    .Name("users-grid-process-card-toolbar")
                                    .DataTextField("Name")
                                    .OptionLabel(QuabeLorPages.Seleccionar)
                                    .DataValueField("ID")
                                    .AutoBind(false)
                                    .SelectedIndex(0)
                                    .Events(e => e.Change("gridProcuraUtilizadoresRefeitorio.filterChange"))
                                    .DataSource(ds => ds.Read("GetPesquisaProcessoCartao", "Refeitorio")));
                            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"process-card-filter-input-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 113 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
                   Write(
                                Html.Kendo().AutoComplete()
                                    .Name("users-grid-search-process-card-toolbar")
                                    .DataTextField("Name")
                                    .Filter("contains")
                                    .Events(e => e.DataBound("gridProcuraUtilizadoresRefeitorio.filterChange")
                                                  .Change("gridProcuraUtilizadoresRefeitorio.filterChange"))
                                    .HtmlAttributes(new {style = "width:100%"})
                                    .Delay(1000)
                                    .HtmlAttributes(new {onkeypress = "return event.charCode >= 48 && event.charCode <= 57"}));
                            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                </div>\r\n\r\n                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4309), Tuple.Create("\"", 4363)
            
            #line 128 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
, Tuple.Create(Tuple.Create("", 4317), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLorPages.Ok)
            
            #line default
            #line hidden
, 4317), false)
);

WriteLiteral(" />\r\n            </div>\r\n");

WriteLiteral("            ");

            
            #line 130 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
       Write(Html.HiddenFor(m => m.RefNumber));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 131 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
       Write(Html.Hidden("refeitorioId"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 132 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
       Write(Html.Hidden("periodoId"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 133 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
       Write(Html.Hidden("turnoId"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </fieldset>\r\n");

            
            #line 136 "..\..\Views\WizardEntradaManualRefeitorio\_WizardEntradaManualRefeitorioForm.cshtml"
    }
    

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"ajax-submit-feedback-container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"ajax-result-test\"");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
