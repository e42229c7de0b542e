namespace SIGEPorteiro.Views.WizardChamadaAutomaticaAcompanhado {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    using System.Web.UI;
    using QuabeLor.Pages.MVC.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardChamadaAutomaticaAcompanhado/_SaidaAcompanhadaAutomaticaWizardForm" +
        ".cshtml")]
    public class _SaidaAcompanhadaAutomaticaWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGEPorteiro.ViewModels.SaidaAcompanhadaViewModel> {
        public _SaidaAcompanhadaAutomaticaWizardForm() {
        }
        public override void Execute() {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var _data;\r\n    function saidaClick()\r\n    {\r\n        console.log(\"ss\" + _da" +
"ta.userId);\r\n        var grid = $(\"#pendentes\").data(\"kendoGrid\");\r\n        var se" +
"lecteds = grid.select();\r\n       \r\n        for(i=0;i<selecteds.length;i++)\r\n  " +
"      {\r\n            $.connection.hardwareHub.server.darSaidaAcompanhados(grid.d" +
"ataItem(selecteds[i]).ID);\r\n            \r\n           \r\n        }\r\n        gri" +
"d.dataSource.read();\r\n        grid.refresh();\r\n    }\r\n    function onResultCallb" +
"ack(data, status, xhr) {\r\n        \r\n        _data = data;\r\n        if (data.O" +
"k) {\r\n            hideMenuContentAjax();\r\n            for (var i = 0; i < data.V" +
"alue.length; i++) {\r\n                try {\r\n                    if (quabelor.timeli" +
"ne.parameters.ChamadaAcompanhaRegistaSaida) {\r\n                        data.Value[i" +
"].nomeAcompanhante = data.Value[i].nomeAcompanhante.trim();\r\n                 " +
"       quabelor.timeline.newTimelinePass(data.Value[i]);\r\n                       " +
"\r\n                    }\r\n                  //  $.connection.hardwareHub.server.c" +
"hamadaAcompanhadosByID(data.Value[i].userId, data.Value[i].nomeAcompanhante, data." +
"Value[i].acompanhanteID);\r\n                }\r\n                catch (e) {\r\n     " +
"               console.log(e);\r\n                }\r\n            }\r\n        } else {" +
"\r\n            quabelor.showAlertError(data.Message);\r\n        }\r\n    }\r\n\r\n   \r\n" +
"    // init custom wizard plugin\r\n    $(\'#mio-wizard-form\').wizard();\r\n\r\n    // c" +
"onfigure submit button to clear the result div before send to server\r\n    $(\':su" +
"bmit\').on(\'click\', function () {\r\n        $(\'#ajax-result-test\').html(\"\");\r\n    });" +
"\r\n    \r\n    $(\"#mio-wizard-form\").submit(function () {\r\n        var grid = $(\"#gri" +
"d-utilizadores-acompanhados-by-acompanhante\").data(\"kendoGrid\");\r\n        var da" +
"ta = grid.select();\r\n        $(this).find(\"input[name^='SelectedAcompanhadosIDs']\").remove();\r\n        for(i=0;i<data.length;i++){\r\n            $(this)." +
"append(\"<input type=\'hidden\' name=\'SelectedAcompanhadosIDs[\" + i + \"]\' value=\'" +
"\" + grid.dataItem(data[i]).ID + \"\'>\");\r\n        }\r\n    });\r\n\r\n   \r\n</script>\r" +
"\n\r\n");


            
            #line 65 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
   using(Ajax.BeginForm("ValidarSubmeter", "WizardSaidaAcompanhada", new object { }, new AjaxOptions {
        UpdateTargetId = "ajax-result-test",
        InsertionMode = InsertionMode.Replace,
        HttpMethod = "POST",
        OnSuccess = "onResultCallback(data, status, xhr)",
        OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_saida_acompanhada + "');"
    }, new { id = "mio-wizard-form", @class = "mio-wizard-form" })) { 

            
            #line default
            #line hidden
WriteLiteral("    <fieldset>\r\n        <legend></legend>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"5\"");

WriteLiteral(">\r\n");


            
            #line 72 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
            
            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Html.RenderPartial("~/Views/WizardChamadaAutomaticaAcompanhado/_Step1.cshtml");

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteLiteral(" ");

WriteLiteral(" value=\"");


                    
                    #line 83 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                    Write(MioResources.Strings.Voltar.Raw());

                    
                    #line default
                    #line hidden
WriteLiteral("\" />\r\n                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"direction\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3204), Tuple.Create("\"", 3234)
            , Tuple.Create(Tuple.Create("", 3212), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Entrada.Raw()
            , 3212), false)
);

WriteLiteral(" data-step-filter=\"acompanhante\"");

WriteLiteral(" />\r\n");


                
                #line 86 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                 if (SIGE.Business.Apps.App.Parametros.Acessos.AcompanhantesComChamada) {

                    
                    #line default
                    #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"chamar()\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3456), Tuple.Create("\"", 3485)
            , Tuple.Create(Tuple.Create("", 3464), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Chamar.Raw()
            , 3464), false)
);

WriteLiteral(" />\r\n");


                
                #line 88 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                } else {

                    
                    #line default
                    #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"direction\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3643), Tuple.Create("\"", 3671)
            , Tuple.Create(Tuple.Create("", 3651), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Saida.Raw()
            , 3651), false)
);

WriteLiteral(" data-step-filter=\"acompanhante\"");

WriteLiteral(" />\r\n");


                
                #line 90 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                }
                
                
                #line default
                #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");


WriteLiteral("            ");


            
            #line 94 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Write(Html.Hidden("SelectedPath", 1));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("            ");


            
            #line 95 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Write(Html.ValidationMessageFor(vm => vm.SelectedPath));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("            ");


            
            #line 97 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserAcompanhanteId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("            ");


            
            #line 98 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserAcompanhanteId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("            ");


            
            #line 100 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Write(Html.HiddenFor(m => m.WizardUserAcompanhadoId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("            ");


            
            #line 101 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
       Write(Html.ValidationMessageFor(m => m.WizardUserAcompanhadoId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </fieldset>\r\n");


            
            #line 104 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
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

WriteLiteral(">\r\n\r\n    var wizSA = new quabelor.WizardSaidaAcompanhada();\r\n    wizSA.init({\r\n  " +
"      $fieldSelectedPath: $(\"#SelectedPath\"),\r\n        $gridAcompanhantes: $(" +
"\'#acompanhantes-grid\').data(\'kendoGrid\'),\r\n        $gridAcompanhados: $(\'#acomp" +
"anhados-grid\').data(\'kendoGrid\'),\r\n        $fieldAcompanhante: $(\"#WizardUserAco" +
"mpanhanteId\"),\r\n        $fieldAcompanhado: $(\"#WizardUserAcompanhadoId\"),\r\n      " +
"  $fieldNomeAcompanhanteSelecionado: $(\"#nome-acompanhante-selecionado\"),\r\n     " +
"   $fieldFotoAcompanhanteSelecionado: $(\"#foto-acompanhante-selecionado\"),\r\n      " +
"  $fieldNumCartaoAcompanhanteSelecionado: $(\"#num-cartao-acompanhante-selecionado\")" +
",\r\n        $fieldNomeAcompanhadoSelecionado: $(\"#nome-acompanhado-selecionado\"),\r\n " +
"       $fieldFotoAcompanhadoSelecionado: $(\"#foto-acompanhado-selecionado\"),\r\n     " +
"   $fieldNumCartaoAcompanhadoSelecionado: $(\"#num-cartao-acompanhado-selecionado\"),\r" +
"\n        $gridAcompanhadosDoAcompanhanteSelecionado: $(\'#grid-utilizadores-acompan" +
"hados-by-acompanhante\').data(\'kendoGrid\'),\r\n        $gridAcompanhantesDoAcompanh" +
"adoSelecionado: $(\'#grid-utilizadores-acompanhantes-by-acompanhado\').data(\'kendoGr" +
"id\'),\r\n        ajaxUrlAcompanhadosByAcompanhanteID: \"");

            
            #line 122 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                                     Write(Url.Action( "AcompanhadosByAcompanhanteID_Read", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        ajaxUrlAcompanhantesByAcompanhadoID: \"");

            
            #line 123 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                                        Write(Url.Action( "AcompanhantesByAcompanhadoID_Read", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        imageUrlBase: \"");

            
            #line 124 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                  Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        emptyGridAcompanhantesByAcompanhadoMsg: \"");

            
            #line 125 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                                            Write(MioResources.Strings.Nenhum_acompanhante_cartao_activo);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        emptyGridAcompanhadosByAcompanhanteMsg: \"");

            
            #line 126 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
                                            Write(MioResources.Strings.Nenhum_acompanhado_cartao_activo);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    });\r\n\r\n    function chamar() {\r\n        var refAcompanhados = [];\r\n" +
"        var refAcompanhante = Number($(\'#WizardUserAcompanhanteId\').val());\r\n\r\n   " +
"     var grid = $(\"#grid-utilizadores-acompanhados-by-acompanhante\").data(\"kendoGr" +
"id\");\r\n        var selecteds = grid.select();\r\n\r\n        for (i = 0; i < selected" +
"s.length; i++) {\r\n            refAcompanhados.push(grid.dataItem(selecteds[i]).I" +
"D);\r\n        }\r\n\r\n\r\n        var url = \"");

            
            #line 137 "..\..\Views\WizardChamadaAutomaticaAcompanhado\_SaidaAcompanhadaAutomaticaWizardForm.cshtml"
          Write(Url.Action("Chamar", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        var dataToSend = { refAcompanhante: refAcompanhante, refAcompanhado" +
"s: refAcompanhados };\r\n\r\n        quabelor.WizardSaidaAcompanhada.chamar(url, data" +
"ToSend);\r\n\r\n    }\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
