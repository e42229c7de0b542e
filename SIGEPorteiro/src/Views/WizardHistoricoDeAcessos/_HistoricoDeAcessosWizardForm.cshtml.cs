namespace SIGEPorteiro.Views.WizardHistoricoDeAcessos
{
    #line 1 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.IO;
    using QuabeLor.Pages.MVC.Views;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using SIGEPorteiro.Models.Wizards;
    
    #line 5 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
    using SIGEPorteiro.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Async;
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.ComponentModel.DataAnnotations;
    
    #line 1 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardHistoricoDeAcessos/_HistoricoDeAcessosWizardForm.cshtml")]
    public class _HistoricoDeAcessosWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<System.Collections.Generic.IEnumerable<SIGEPorteiro.Models.PorteiroAcessosViewModel>>
    {
        public _HistoricoDeAcessosWizardForm()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    // init custom wizard plugin\r\n    $(\'#mio-wizard-form\').wizard();\r\n</scrip" +
"t>\r\n");

            
            #line 11 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
                                                                                                                                                                                                                                                                                                              using (Ajax.BeginForm("Submeter", "WizardHistoricoDeAcessos", new { }, new AjaxOptions { UpdateTargetId = "ajax-result-test", InsertionMode = InsertionMode.Replace, HttpMethod = "POST", OnSuccess = "onResultCallback(data, status, xhr)", OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_entrada_manual + "');" }, new { id = "mio-wizard-form", name = "mio-wizard-form" }))
{

            
            #line default
            #line hidden
WriteLiteral("        <fieldset>\r\n            <legend></legend>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"horario\"");

WriteLiteral(">\r\n");

            
            #line 17 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
           Html.RenderPartial("_Step1");

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(" data-step-filter=\"user\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
           Html.RenderPartial("_Step2", new HistoricoDeAcessosWizardModel());

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1301), Tuple.Create("\"", 1330)
, Tuple.Create(Tuple.Create("", 1309), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)
, 1309), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"3\"");

WriteLiteral(">\r\n");

            
            #line 25 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
           Html.RenderPartial("_GenericWizardStepHorarioUser");

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1640), Tuple.Create("\"", 1669)
, Tuple.Create(Tuple.Create("", 1648), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)
, 1648), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"4\"");

WriteLiteral(">\r\n");

            
            #line 30 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
           Html.RenderPartial("_GenericWizardStepHistoricoAcessosByUtilizador");

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1996), Tuple.Create("\"", 2025)
, Tuple.Create(Tuple.Create("", 2004), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)
, 2004), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n        </fieldset>\r\n");

            
            #line 34 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var wizCA = new quabelor.WizardHistoricoDeAcessos();\r\n    wizCA.init({\r\n    " +
"    ajaxUrl: \"");

            
            #line 39 "..\..\Views\WizardHistoricoDeAcessos\_HistoricoDeAcessosWizardForm.cshtml"
             Write(Url.Action("GetInfoUtilizador", "WizardHistoricoDeAcessos"));

            
            #line default
            #line hidden
WriteLiteral(@"""
    });

    // caso tenha sido configurado o trigger ele é accionado aqui após o carregamento total da view
    $(document).ready(function () {
        $(document).trigger(""RedirectHistoricoDeAcessos"");
    });

    </script>
");

        }
    }
}
#pragma warning restore 1591
