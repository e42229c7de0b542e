namespace SIGEPorteiro.Views.WizardVisitantes
{
	#line 4 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using System;
	
	#line default
	#line hidden
	
	#line 1 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
    using System.IO;

	#line 7 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 2 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 6 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 5 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using System.Web;
	
	#line default
	#line hidden
	
	#line 3 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using System.Web.UI;
	
	#line default
	#line hidden
	
	using System.Web.WebPages;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;

	#line 15 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using QuabeLor.Pages.Resources;
	
	#line default
	#line hidden
	
	#line 12 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 18 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using SIGEPorteiro;
	
	#line default
	#line hidden
	
	#line 19 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 11 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using IntegracoesDeDados;
	
	#line default
	#line hidden
	
	#line 8 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 20 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 14 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using MioResources;
	
	#line default
	#line hidden
	
	#line 199 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using SIGEPorteiro.Controllers.Base;
	
	#line default
	#line hidden
	
	#line 9 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 17 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 23 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 21 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 13 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 10 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
	
	#line default
	#line hidden
	
	#line 22 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardVisitantes/_WizardVisitantesForm.cshtml")]
	public class _WizardVisitantesForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.VisitantesViewModel>
	{
    public _WizardVisitantesForm()
    {
    }
    public override void Execute()
    {

WriteLiteral("\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function ajaxSucessCallback(data, status, xhr) {\r\n        \r\n        //data" +
" - your data\r\n        //status - the response text, ex. \"success\"\r\n        //xhr" +
" - the ajax response\r\n        if (data.Ok) {\r\n            $(\'#left-menu-ajax-wrapper" +
"\').hide();\r\n            quabelor.timeline.newTimelinePass(data.Value);\r\n           " +
" if(data.Message)\r\n                quabelor.showAlertSuccess(data.Message);\r\n  " +
"      } else {\r\n            quabelor.showAlertError(data.Message);\r\n        }\r\n   " +
" }\r\n\r\n    // init custom wizard plugin\r\n    var wizV = $(\'#mio-wizard-complete-" +
"form\').wizard();\r\n    //$(\'#mio-wizard-form\').wizard({ stepsClass: \'.wizard-step" +
"\', jumpButtonClass: \'.wizard-jump\', animation: {} });\r\n\r\n    // configure submi" +
"t button to clear the result div before send to server\r\n    //\t$(\'.wizard-nav > ." +
"k-button\').on(\'click\', function () {\r\n    //\t\t$(\'#ajax-submit-feedback\').html(\"" +
"\");\r\n    //\t});\r\n    $(\"#mio-wizard-form\").submit(function () {\r\n\r\n        var " +
"idCartao = tryGetSelectedCartaoIds(\"#SelectCartao\");\r\n        if (!idCartao) {\r\n" +
"            idCartao = tryGetSelectedCartaoIds(\"#SelectCartoes\");\r\n        }\r\n  " +
"      $(\"#UnassignedCardId\").val(idCartao);\r\n\r\n    })\r\n\r\n\r\n    function tryGetSele" +
"ctedCartaoIds");

WriteLiteral("(multiCheckSelector) {\r\n        var x = $(multiCheckSelector).data(" +
"\'quabelorMultiselectCheckbox\').getSelectedIds();\r\n        if (x.length == 1) {\r\n" +
"            return x[0];\r\n        }\r\n    }\r\n    \r\n</script>\r\n\r\n\r\n<div");

WriteLiteral(" id=\"mio-wizard-complete-form\"");

WriteLiteral(" class=\"height100\"");

WriteLiteral(">\r\n\r\n\r\n    <div");

WriteLiteral(" class=\"mio-wizard-step height100\"");

WriteLiteral(" data-step=\"5\"");

WriteLiteral(" data-step-filter=\"newVisitor\"");

WriteLiteral(">\r\n        ");

WriteLiteral("\r\n");

	
	#line 92 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
   Html.RenderPartial("_StepAdicionarVisitante", Model.NewVisitor);

	
	#line default
	#line hidden
WriteLiteral("\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"mio-wizard-step height100\"");

WriteLiteral(" data-step=\"11\"");

WriteLiteral(">\r\n        ");

WriteLiteral("\r\n");

	
	#line 97 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
   Html.RenderPartial("_StepEntrarVisitante", Model.ExistingVisitor);

	
	#line default
	#line hidden
WriteLiteral("\r\n    </div>\r\n\r\n");


	
	#line 100 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
     using (Ajax.BeginForm("Validar", "WizardVisitantes", new { }, new AjaxOptions { UpdateTargetId = "ajax-submit-feedback", InsertionMode = InsertionMode.Replace, HttpMethod = "POST", OnSuccess = "ajaxSucessCallback(data, status, xhr)", OnFailure = "quabelor.showAlertError('"+Strings.Nao_foi_possivel_efectuar_a_entrada_ou_saida_do_visitante+"');"}, new { id = "mio-wizard-form", name = "mio-wizard-form" }))
     {
	
	#line default
	#line hidden
       Write(Html.HiddenFor(m => m.VisitorId));

       Write(Html.HiddenFor(m => m.PathTaken));

       Write(Html.HiddenFor(m => m.UnassignedCardId));

       Write(Html.HiddenFor(m => m.AssignedCardId));

WriteLiteral("        <fieldset>\r\n            <legend></legend>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step wizard-step-only-nav-buttons\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"2\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3456), Tuple.Create("\"", 3486)
            
            #line 105 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 3464), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Entrada)

            
            #line default
            #line hidden
, 3464), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"7\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3579), Tuple.Create("\"", 3607)
            
            #line 106 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 3587), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Saida)

            
            #line default
            #line hidden
, 3587), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step wizard-step-only-nav-buttons\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3914), Tuple.Create("\"", 3943)
            
            #line 110 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 3922), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 3922), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"3\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4036), Tuple.Create("\"", 4067)
            
            #line 111 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 4044), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Pesquisa)

            
            #line default
            #line hidden
, 4044), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"5\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4160), Tuple.Create("\"", 4196)
            
            #line 112 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 4168), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.NovoVisitante)

            
            #line default
            #line hidden
, 4168), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"3\"");

WriteLiteral(" data-step-filter=\"entradaComCartao entradaSemCartao\"");

WriteLiteral(" data-partial-view-url=\"WizardVisitantes/GetWizardStep\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"partial-content  wizard-step-container-generic\"");

WriteLiteral(" />\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4731), Tuple.Create("\"", 4760)
            
            #line 117 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 4739), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 4739), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"11\"");

WriteLiteral(" data-call-function=\"wizV.accessButtonExisting()\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4935), Tuple.Create("\"", 4964)
            
            #line 118 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 4943), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Entrar)

            
            #line default
            #line hidden
, 4943), false)
);

WriteLiteral(" />\r\n                    ");

WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step wizard-step-only-nav-buttons\"");

WriteLiteral(" data-step=\"4\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5512), Tuple.Create("\"", 5541)
            
            #line 125 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 5520), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 5520), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"10\"");

WriteLiteral(" data-call-function=\"wizV.accessButtonEntrar(");


Write(
(int)MioExtensions.EnumEntrar.EntradaEntidadeGenerica

);

WriteLiteral(")\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5783), Tuple.Create("\"", 5812)
            
            #line 126 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 5791), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Entrar)

            
            #line default
            #line hidden
, 5791), false)
);

WriteLiteral(" />\r\n                    ");

WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"6\"");

WriteLiteral(" data-step-filter=\"entradaComCartao\"");

WriteLiteral(" data-partial-view-url=\"WizardVisitantes/GetWizardStep\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"partial-content  wizard-step-container-generic\"");

WriteLiteral(" />\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6502), Tuple.Create("\"", 6531)
            
            #line 132 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 6510), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 6510), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"10\"");

WriteLiteral(" data-call-function=\"wizV.accessButtonEntrar(");


Write(
(int)MioExtensions.EnumEntrar.TemCartao

);

WriteLiteral(")\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6773), Tuple.Create("\"", 6833)
            
            #line 133 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 6781), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Seguinte)

            
            #line default
            #line hidden
, 6781), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step wizard-step-only-nav-buttons\"");

WriteLiteral(" data-step=\"7\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7138), Tuple.Create("\"", 7167)
            
            #line 138 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 7146), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 7146), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"8\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7260), Tuple.Create("\"", 7287)
            
            #line 139 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 7268), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Sair)

            
            #line default
            #line hidden
, 7268), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"9\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7380), Tuple.Create("\"", 7417)
            
            #line 140 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 7388), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.LibertarCartao)

            
            #line default
            #line hidden
, 7388), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"8\"");

WriteLiteral(" data-step-filter=\"saidaSemCartao\"");

WriteLiteral(" data-partial-view-url=\"WizardVisitantes/GetWizardStep\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"partial-content  wizard-step-container-generic\"");

WriteLiteral(" />\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7947), Tuple.Create("\"", 7976)
            
            #line 145 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 7955), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 7955), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"10\"");

WriteLiteral(" data-call-function=\"wizV.accessButtonSair(");


Write(
(int)MioExtensions.EnumSair.SaidaEntidadeGenerica

);

WriteLiteral(")\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 8214), Tuple.Create("\"", 8274)
            
            #line 146 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 8222), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Seguinte)

            
            #line default
            #line hidden
, 8222), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"9\"");

WriteLiteral(" data-step-filter=\"libertarCartao\"");

WriteLiteral(" data-partial-view-url=\"WizardVisitantes/GetWizardStep\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n                ");

WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"partial-content  wizard-step-container-generic\"");

WriteLiteral(" />\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 8794), Tuple.Create("\"", 8823)
            
            #line 151 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 8802), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 8802), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"10\"");

WriteLiteral(" data-call-function=\"wizV.accessButtonLibertarCartao(");


Write(
(int)MioExtensions.EnumLibertarCartao.LibertarCartaoEntidadeGenerica

);

WriteLiteral(")\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteAttribute("value", Tuple.Create(" value=\"", 9071), Tuple.Create("\"", 9131)
            
            #line 152 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 9079), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Seguinte)

            
            #line default
            #line hidden
, 9079), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"10\"");

WriteLiteral(" data-step-filter=\"entradaComCartao entradaSemCartao saidaSemCartao libertarCa" +
"rtao\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n");

	
	#line 155 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
           Html.RenderPartial("_Step10");

	
	#line default
	#line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteAttribute("value", Tuple.Create(" value=\"", 9570), Tuple.Create("\"", 9599)
            
            #line 157 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 9578), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Voltar)

            
            #line default
            #line hidden
, 9578), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"command\"");

WriteAttribute("value", Tuple.Create(" value=\"", 9695), Tuple.Create("\"", 9749)
            
            #line 158 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
, Tuple.Create(Tuple.Create("", 9703), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Ok)

            
            #line default
            #line hidden
, 9703), false)
);

WriteLiteral(" data-step-filter-mode=\"script\"");

WriteLiteral(" data-step-filter=\"\"");

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n        </fieldset>\r\n");


	
	#line 163 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
     }

	
	#line default
	#line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"ajax-submit-feedback-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"ajax-submit-feedback\"");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n<script");

WriteLiteral(" id=\"config-visitante-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div class=\"container\">\r\n        <div class=\"validation-summary-errors\" d" +
"ata-valmsg-summary=\"true\">\r\n            <ul><li style=\"display:none; float:left" +
"\"></li></ul>\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div cl" +
"ass=\"col-sm-12\">\r\n                <div class=\"form-group\">\r\n                   " +
" <div class=\"editor-field\" style=\"margin-top: 5%;\">\r\n                       " +
"    <span \"class=\"message\">Já existe um utilizador com o mesmo CC. O que deseja fa" +
"zer?</span>\r\n                    </div>\r\n                </div>\r\n            <" +
"/div>\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"" +
"col-sm-12 text-right\" style=\"margin-top: 10%;\">\r\n                <input type=\"" +
"button\" class=\"btn btn-primary k-button\" style=\"margin-right: 10%;\" value=\"Cri" +
"ar novo\" id=\"new-submit\">\r\n                <input type=\"button\" class=\"btn btn" +
"-primary k-button\" value=\"Atualizar existente\" id=\"update-submit\">\r\n            " +
"</div>\r\n        </div>\r\n    </div>\r\n</script>\r\n\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    var wizV = new quabelor.WizardVisitantes();\r\n    wizV.init({\r\n        ajax" +
"Url: \"");

            
            #line 206 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
           Write(Url.Action("VisitanteSelecionado_Info", "WizardVisitantes"));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t});\r\n    $(function () {\r\n        var me = false;\r\n\r\n        $(\"#mio-f" +
"orm-visitor\").on(\"click\", \".mio-wizard-submit\", function (e) {\r\n            e.p" +
"reventDefault();\r\n            me = true;\r\n            var id = $(\"#SelectCartoes" +
"\").data(\'quabelorMultiselectCheckbox\').getSelectedIds();\r\n            if (id.len" +
"gth == 1) {\r\n                $(\"#SelectCartoes\").val(id[0]);\r\n                w" +
"izV.accessButtonEntrar(");

            
            #line 218 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
                                  Write((int)MioExtensions.EnumEntrar.TemCartao);

            
            #line default
            #line hidden
WriteLiteral(")\r\n            }\r\n            else {\r\n                wizV.accessButtonEntr" +
"ar(");

            
            #line 221 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
                      Write((int)MioExtensions.EnumEntrar.EntradaEntidadeGenerica);

            
            #line default
            #line hidden
WriteLiteral(")\r\n            }\r\n            $(\"#mio-form-visitor\").submit();\r\n        });" +
"\r\n\r\n        $(\"#mio-form-new-visitor\").on(\"click\", \".mio-wizard-submit\", function" +
" (e) {\r\n            e.preventDefault();\r\n            me = true;\r\n            $.get" +
"(\"");

            
            #line 226 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
Write(Url.Action("UtilizadorExiste", "WizardVisitantes"));

            
            #line default
            #line hidden
WriteLiteral("\"+\"?BI=\" + $(\"#NewVisitor_BI\").val(), function (data) {\r\n                if (" +
"data) {\r\n\r\n                quabelor.widget.showWindowAjaxForm({\r\n                " +
"    windowId: \"config-visitante-window\",\r\n                    windowTitle: \"\",\r\n" +
"                    formContentTemplateId: \"config-visitante-template\"\r\n          " +
"      });\r\n\r\n                clickHandling();\r\n\r\n\r\n                } else {\r\n    " +
"                var isNew = true;\r\n                    submitforms(isNew);\r\n         " +
"       }\r\n            });\r\n        })\r\n    });\r\n\r\n\r\n\r\n    function clickHandling()" +
" {\r\n        $(\"#update-submit\").on(\"click\", function () {\r\n            $(\"#Upda" +
"te\").val(true);\r\n\r\n            var isNew = false;\r\n            submitforms(isNew)" +
";\r\n            closeKendoWindow();\r\n\r\n        });\r\n\r\n        $(\"#new-submit\")." +
"on(\"click\", function () {\r\n\r\n            var isNew = true;\r\n            submitfo" +
"rms(isNew);\r\n            closeKendoWindow();\r\n\r\n        });\r\n\r\n    }\r\n\r\n\r\n\r\n    f" +
"unction submitforms(isNew) {\r\n        var id = $(\"#SelectCartao\").data(\'quabelor" +
"MultiselectCheckbox\').getSelectedIds();\r\n        if (id.length == 1) {\r\n        " +
"    if (isNew) {\r\n                $(\"#SelectCartao\").val(id[0]);\r\n              " +
"   wizV.accessButtonEntrar(");

            
            #line 272 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
                                      Write((int)MioExtensions.EnumEntrar.TemCartao);

            
            #line default
            #line hidden
WriteLiteral(")\r\n            } else {\r\n                $(\"#SelectCartao\").val(id[0]);\r\n                 wizV.accessButtonEntrar(");

            
            #line 274 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
                               Write((int)MioExtensions.EnumEntrar.TemCartao);

            
            #line default
            #line hidden
WriteLiteral(")\r\n            }\r\n\r\n          }\r\n          else {\r\n              wizV.accessButtonEntrar(");

            
            #line 278 "..\..\Views\WizardVisitantes\_WizardVisitantesForm.cshtml"
                                Write((int)MioExtensions.EnumEntrar.EntradaEntidadeGenerica);

            
            #line default
            #line hidden
WriteLiteral(")\r\n          }\r\n          $(\"#mio-form-new-visitor\").submit();\r\n\r\n    }\r\n\r\n\r\n" +
"    function closeKendoWindow() {\r\n        $(\"#config-visitante-window\").data(\"kendoWindow\").close();\r\n" +
"    }\r\n\r\n</script>\r\n\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
