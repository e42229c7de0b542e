namespace SIGEPorteiro.Views.WizardSaidaAcompanhada
{
    #line 1 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using System;

    #line default
    #line hidden
    #line 2 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"

    #line default
    #line hidden
    #line 3 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"

    #line default
    #line hidden
    #line 4 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"

    #line default
    #line hidden
    #line 5 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using System.Web.Mvc;

    #line default
    #line hidden
    #line 6 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using System.Web.Mvc.Ajax;

    #line default
    #line hidden
    #line 7 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using System.Web.Mvc.Html;

    #line default
    #line hidden
    #line 8 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using System.Web.Routing;

    #line default
    #line hidden
    #line 9 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using MioResources;

    #line default
    #line hidden
    #line 10 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    #line 11 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using Kendo.Mvc.UI.Fluent;

    #line default
    #line hidden
    #line 12 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"

    #line default
    #line hidden
    #line 13 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using QuabeLor.Core.Extensions;

    #line default
    #line hidden
    #line 14 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using MioResources;

    #line default
    #line hidden
    #line 15 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using QuabeLor.Core.Utils;

    #line default
    #line hidden
    #line 16 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using SIGEPorteiro.ViewModels;

    #line default
    #line hidden
    #line 17 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"

    #line default
    #line hidden
    #line 18 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using QuabeLor.Core.Extensions;

    #line default
    #line hidden
    #line 19 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
    using QuabeLor.Pages.MVC.Extensions;

    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardSaidaAcompanhada/_SaidaAcompanhadaWizardForm.cshtml")]
    public partial class _SaidaAcompanhadaWizardForm : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SaidaAcompanhadaViewModel>
    {
        public _SaidaAcompanhadaWizardForm()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"

    Model.SelectedPath = 2;
    bool chamada = SIGE.Business.Apps.App.Parametros.Acessos.AcompanhantesComChamada;
    Int64 postoID = SIGE.Business.Apps.App.PostoID;

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n  \r\n\r\n    function saida() {\r\n        var idsSelecionados = [];\r\n        var grid = $(\"#gr" +
"id-chamada-acompanhantes\").data(\"kendoGrid\");\r\n        var selecteds = grid.se" +
"lect();\r\n\r\n        for (i = 0; i < selecteds.length; i++) {\r\n            var it" +
"em = grid.dataItem(selecteds[i]);\r\n            idsSelecionados.push(item.ID);" +
"\r\n        }\r\n\r\n        if (!idsSelecionados || idsSelecionados.length == 0)" +
" {\r\n            return;\r\n        }\r\n\r\n        var url = \"");

            
            #line 40 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
             Write(Url.Action("DarSaida", "ChamadaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral(@""",
            data = { ids: idsSelecionados, notifyHub: true },
            blockCallSubmitObject = { type: ""POST"" };

        quabelor.ajax.blockCall(url, data, null, blockCallSubmitObject).done(function (result) {
            if (result.Ok) {
                avisaClientesSaida(result.Value);
                hideMenuContentAjax();
            } else {
                quabelor.showAlertError(result.Message);
            }
        });
    }

    function saidaPesquisaAcompanhantes() {
        var idsSelecionados = [];
        var grid = $(""#grid-utilizadores-acompanhados-by-acompanhante"").data(""kendoGrid"");
           var selecteds = grid.select();

        for (i = 0; i < selecteds.length; i++) {
            var item = grid.dataItem(selecteds[i]);
            idsSelecionados.push(item.ID);
         
           }

        if (!idsSelecionados || idsSelecionados.length == 0) {
            return quabelor.showAlertError(""Não selecionou nenhum acompanhado."");
        }

        var url = """);

            
            #line 74 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
             Write(Url.Action("DarSaidaPesquisaUtilizadores", "ChamadaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral(@""",
            data = { ids: idsSelecionados},
            blockCallSubmitObject = { type: ""POST"" };

        quabelor.ajax.blockCall(url, data, null, blockCallSubmitObject).done(function (result) {
            if (result.Ok) {
                hideMenuContentAjax();
            } else {
                quabelor.showAlertError(result.Message);
            }
        });
    }


    function avisaClientesSaida(items) {
        //Enviar notificação para cada lista de alunos de cada posto

        //agrupar por posto
        var grouped = items.reduce(function (r, a) {
            r[a.PostoID] = r[a.PostoID] || [];
            r[a.PostoID].push(a.ChamadaID);
            return r;
        }, Object.create(null));

        //Percorrer as keys (posto)
        Object.keys(grouped).forEach(function (key) {
            var postoid = key;
            var chamadaids = grouped[key];

            quabelor.hardware.chamadaAcompanhadaSaida(postoid, chamadaids).done(function () {
                $(""#grid-chamada-acompanhantes"").data(""kendoGrid"").dataSource.read();
            }).fail(function (error) {
                quabelor.showAlertError('Invocation of UserNameInUsefailed. Error: ' + error);
            });

        });
    }

    var _data;
    function onResultCallback(data, status, xhr) {
        if (data.Ok) {
            _data = data;
            hideMenuContentAjax();
            for (var i = 0; i < data.Value.length; i++) {
                try {
                    if (quabelor.timeline.parameters.ChamadaAcompanhaRegistaSaida) {
                        quabelor.timeline.newTimelinePass(data.Value[i]);
                    }

                    //$.connection.hardwareHub.server.chamadaAcompanhadosByID(data.Value[i].userId, data.Value[i].nomeAcompanhante, data.Value[i].acompanhanteID).fail(function (result) {
                    //    console.log(""ChamadaAcompanhadosByID failed, result: "" + result);
                    //}).then(function (result) {
                    //    console.log(""then"")
                    //    //console.log(""NewLinha1ToDisplay then, result: "" + result);
                    //}).done(function (result) {
                    //    console.log(""done"")
                    //    //console.log(""NewLinha1ToDisplay done, result: "" + result);
                    //});
                }
                catch (e) {
                    console.log(e);
                }
            }
        } else {
            quabelor.showAlertError(data.Message);
        }
    }

    function gk_acessosaAcompanhados_select(id) {
        if (id == 0) {
            quabelor.showAlertError(""");

            
            #line 154 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                               Write(MioResources.Strings.UtilizadorNaoTemCartaoRegistado);

            
            #line default
            #line hidden
WriteLiteral(@""");
        }
        var options = {
            destinationStep: 5,
            requireValidation: false,
            selectedUserId: id
        };
        $('#mio-wizard-form').wizard(""jump"", options.destinationStep, options.requireValidation, selectUser(options.selectedUserId));
    };

    function selectUser(id) {

        var data = $(""#acompanhantes-grid"").data(""kendoGrid"");
        var f = data.dataItems().filter(function (a) {
            return a.ID == id;
        });
        if (f.length > 0) {
            var s = data.table.find(""tr[data-uid='"" + f[0].uid + ""']"");
            data.select(s);
            wizSA.accessButtonAcompanhante();
        }
    }
    // init custom wizard plugin
    $('#mio-wizard-form').wizard();

    // configure submit button to clear the result div before send to server
    $(':submit').on('click', function () {
        $('#ajax-result-test').html("""");
    });

    $(""#mio-wizard-form"").submit(function () {
        var grid = $(""#grid-utilizadores-acompanhados-by-acompanhante"").data(""kendoGrid"");
        var data = grid.select();
        $(this).find(""input[name^='SelectedAcompanhadosIDs']"").remove();
        for(i=0;i<data.length;i++){
            $(this).append(""<input type='hidden' name='SelectedAcompanhadosIDs["" + i + ""]' value='"" + grid.dataItem(data[i]).ID + ""'>"");
        }

        var grid2 = $(""#grid-utilizadores-acompanhantes-by-acompanhado"").data(""kendoGrid"");
        var data2 = grid2.select();
        $(this).find(""input[name^='SelectedAcompanhantesIDs']"").remove();
        for (i = 0; i < data2.length; i++) {
            $(this).append(""<input type='hidden' name='SelectedAcompanhantesIDs["" + i + ""]' value='"" + grid2.dataItem(data2[i]).ID + ""'>"");
        }
    });

    function pesquisaCartao() {
        var nCartao = Number($(""#CardNumber"").val());
        if (isNaN(nCartao)) return;

        quabelor.ajax.blockCall(""");

            
            #line 207 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                          Write(Url.Action("PesquisaCartao", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                { numeroCartao: nCartao },\r\n                { messa" +
"ge: \"");

            
            #line 209 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                               Write(MioResources.Strings.A_executar_pedido);

            
            #line default
            #line hidden
WriteLiteral(@""" },
                { contentType: ""application/x-www-form-urlencoded; charset=UTF-8"", type: 'POST', }
        ).done(function (result) {
            if (result.Ok) {
                if (result.Value.IsAcompanhante) {
                    wizSA.accessAcompanhantePesquisa(result.Value.Nome, result.Value.NumCartao, result.Value.RefImagemUtilizador, result.Value.IdUtilizador);
                } else {
                    wizSA.accessAcompanhadoPesquisa(result.Value.Nome, result.Value.NumCartao, result.Value.RefImagemUtilizador, result.Value.IdUtilizador);
                }
            }
            else {
                quabelor.ajax.handleResultAlertMessages(result);
            }
        });
    }

    function chamar() {
        var refAcompanhados = [];
        var refAcompanhante = null;

        if (wizSA.isAcompanhantes()) {
            refAcompanhante = Number($('#WizardUserAcompanhanteId').val());
            var grid = $(""#grid-utilizadores-acompanhados-by-acompanhante"").data(""kendoGrid"");
            var selecteds = grid.select();

            for (i = 0; i < selecteds.length; i++) {
                refAcompanhados.push(grid.dataItem(selecteds[i]).ID);
            }
        }
        else {
            var grid = $(""#grid-utilizadores-acompanhantes-by-acompanhado"").data(""kendoGrid"");
            var selecteds = grid.select();

            if (selecteds.length > 0) {
                refAcompanhante = grid.dataItem(selecteds[0]).ID
            }
            refAcompanhados.push(Number($('#WizardUserAcompanhadoId').val()));
        }


        var url = """);

            
            #line 252 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
             Write(Url.Action("Chamar", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral(@""";
        var dataToSend = { refAcompanhante: refAcompanhante, refAcompanhados: refAcompanhados };
      
        quabelor.WizardSaidaAcompanhada.chamar(url, dataToSend);


       
    }
</script>

");

            
            #line 261 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
using (Ajax.BeginForm("ValidarSubmeter", "WizardSaidaAcompanhada", new { @FinalStep = true }, new AjaxOptions
{
    UpdateTargetId = "ajax-result-test",
    InsertionMode = InsertionMode.Replace,
    HttpMethod = "POST",
    OnSuccess = "onResultCallback(data, status, xhr)",
    OnFailure = "quabelor.showAlertError('" + MioResources.Strings.Nao_foi_possivel_efectuar_a_saida_acompanhada + "');",
}, 
    new { id = "mio-wizard-form", name="mio-wizard-form" }))
{

            
            #line default
            #line hidden
WriteLiteral("    <fieldset>\r\n        <legend></legend>\r\n\r\n        \r\n\r\n\r\n        <div" +
" class=\"mio-wizard-step wizard-step-only-nav-buttons\"");

WriteLiteral(" data-step=\"1\"");

WriteLiteral(" data-step-filter=\"\"");

WriteLiteral(" >\r\n            <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(" id=\"chamada-acompanhada\"");

WriteLiteral(" style=\"display: flex; flex-direction: column; align-items: center; height: 100" +
"%; top: 50% !important; \"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" style=\"margin-right: 0%; margin-bottom: 5%; display: flex; align-items: cente" +
"r;\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 288 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
               Write(Html.LabelFor(m => m.CardNumber, new { style = "margin-right: 10px" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #line 289 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
               Write(Html.TextBoxFor(m => m.CardNumber, new { style = "margin-right: 10px; width: 145px; height: 25px;", type = "number", min = "0" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" style=\"width: 140px;\"");

WriteLiteral(" onclick=\"pesquisaCartao()\"");

WriteLiteral(">");

            
            #line 291 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                             Write(MioResources.Strings.PesquisarCartao.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                </div>\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" style=\"margin-right: 0%; margin-bottom: 5%; width: 50%; height: 25%;\"");

WriteLiteral(" data-jump=\"2\"");

WriteLiteral(" data-requires-validation=\"false\"");

WriteAttribute("value", Tuple.Create(" value=\"", 10139), Tuple.Create("\"", 10184)
            
            #line 293 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 10147), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.PesquisarAcompanhantes.Raw()
            
            #line default
            #line hidden
, 10147), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" style=\"margin-right: 0%; margin-bottom: 5%; width: 50%; height: 25%;\"");

WriteLiteral(" data-jump=\"3\"");

WriteLiteral(" data-requires-validation=\"false\"");

WriteAttribute("value", Tuple.Create(" value=\"", 10376), Tuple.Create("\"", 10414)
            
            #line 294 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 10384), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.PesquisarAlunos.Raw()
            
            #line default
            #line hidden
, 10384), false)
);

WriteLiteral(" />\r\n");

            
            #line 295 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    if (chamada)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" style=\"margin-right: 0%; margin-bottom: 5%; width: 50%; height: 25%;\"");

WriteLiteral(" data-jump=\"6\"");

WriteLiteral(" data-requires-validation=\"false\"");

WriteAttribute("value", Tuple.Create(" value=\"", 10676), Tuple.Create("\"", 10712)
            
            #line 298 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 10684), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.RegistarSaida.Raw()
            
            #line default
            #line hidden
, 10684), false)
);

WriteLiteral(" />\r\n");

            
            #line 299 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n            ");

WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"2\"");

WriteLiteral(" data-step-filter=\"acompanhante\"");

WriteLiteral(">\r\n");

            
            #line 304 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
Html.RenderPartial("_Step2");

            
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

            
            #line 306 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                         Write(MioResources.Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"5\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteLiteral(" data-call-function=\"wizSA.accessButtonAcompanhante\"");

WriteAttribute("value", Tuple.Create(" value=\"", 12565), Tuple.Create("\"", 12625)
            
            #line 307 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 12573), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.Resources.QuabeLorPages.Seguinte.Raw()
            
            #line default
            #line hidden
, 12573), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"3\"");

WriteLiteral(" data-step-filter=\"acompanhado\"");

WriteLiteral(">\r\n");

            
            #line 311 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
Html.RenderPartial("_Step3");

            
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

            
            #line 313 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                         Write(MioResources.Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"4\"");

WriteLiteral(" data-requires-validation=\"true\"");

WriteLiteral(" data-call-function=\"wizSA.accessButtonAcompanhado\"");

WriteAttribute("value", Tuple.Create(" value=\"", 13157), Tuple.Create("\"", 13217)
            
            #line 314 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 13165), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.Resources.QuabeLorPages.Seguinte.Raw()
            
            #line default
            #line hidden
, 13165), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"4\"");

WriteLiteral(">\r\n");

            
            #line 317 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
Html.RenderPartial("_Step4");

            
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

            
            #line 319 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                         Write(MioResources.Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"direction\"");

WriteAttribute("value", Tuple.Create(" value=\"", 13640), Tuple.Create("\"", 13670)
            
            #line 320 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                                 , Tuple.Create(Tuple.Create("", 13648), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Entrada.Raw()
            
            #line default
            #line hidden
, 13648), false)
);

WriteLiteral(" data-step-filter=\"acompanhado\"");

WriteLiteral(" />\r\n");

            
            #line 321 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    if (chamada)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"chamar()\"");

WriteAttribute("value", Tuple.Create(" value=\"", 13849), Tuple.Create("\"", 13878)
            
            #line 324 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 13857), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Chamar.Raw()
            
            #line default
            #line hidden
, 13857), false)
);

WriteLiteral(" />\r\n");

            
            #line 325 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    }
                    else
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"direction\"");

WriteAttribute("value", Tuple.Create(" value=\"", 14036), Tuple.Create("\"", 14064)
            
            #line 327 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 14044), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Saida.Raw()
            
            #line default
            #line hidden
, 14044), false)
);

WriteLiteral(" data-step-filter=\"acompanhado\"");

WriteLiteral(" />\r\n");

            
            #line 328 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"5\"");

WriteLiteral(">\r\n");

            
            #line 331 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
Html.RenderPartial("_Step5");

            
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

            
            #line 333 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                         Write(MioResources.Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"direction\"");

WriteAttribute("value", Tuple.Create(" value=\"", 14537), Tuple.Create("\"", 14567)
            
            #line 334 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                                 , Tuple.Create(Tuple.Create("", 14545), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Entrada.Raw()
            
            #line default
            #line hidden
, 14545), false)
);

WriteLiteral(" data-step-filter=\"acompanhante\"");

WriteLiteral(" />\r\n");

            
            #line 335 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    if (chamada)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"saidaPesquisaAcompanhantes()\"");

WriteAttribute("value", Tuple.Create(" value=\"", 14767), Tuple.Create("\"", 14795)
            
            #line 338 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 14775), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Saida.Raw()
            
            #line default
            #line hidden
, 14775), false)
);

WriteLiteral(" />\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"chamar()\"");

WriteAttribute("value", Tuple.Create(" value=\"", 14877), Tuple.Create("\"", 14906)
            
            #line 340 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 14885), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Chamar.Raw()
            
            #line default
            #line hidden
, 14885), false)
);

WriteLiteral(" />\r\n");

            
            #line 341 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    }
                    else
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"mio-wizard-submit k-button\"");

WriteLiteral(" name=\"direction\"");

WriteAttribute("value", Tuple.Create(" value=\"", 15064), Tuple.Create("\"", 15092)
            
            #line 343 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 15072), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Saida.Raw()
            
            #line default
            #line hidden
, 15072), false)
);

WriteLiteral(" data-step-filter=\"acompanhante\"");

WriteLiteral(" />\r\n");

            
            #line 344 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n");

            
            #line 347 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
            if (chamada)
            {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"mio-wizard-step\"");

WriteLiteral(" data-step=\"6\"");

WriteLiteral(">\r\n");

            
            #line 349 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
Html.RenderPartial("_Step6");

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"wizard-nav\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"mio-wizard-jump k-button\"");

WriteLiteral(" data-jump=\"-1\"");

WriteLiteral(" ");

WriteLiteral(" value=\"");

            
            #line 351 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                                                                             Write(MioResources.Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"saida()\"");

WriteAttribute("value", Tuple.Create(" value=\"", 15619), Tuple.Create("\"", 15647)
            
            #line 352 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
, Tuple.Create(Tuple.Create("", 15627), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Saida.Raw()
            
            #line default
            #line hidden
, 15627), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n");

            
            #line 355 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 356 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
   Write(Html.Hidden("SelectedPath", 2));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 357 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
   Write(Html.ValidationMessageFor(vm => vm.SelectedPath));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </fieldset>\r\n");

            
            #line 359 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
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

WriteLiteral(">\r\n\r\n    var wizSA = new quabelor.WizardSaidaAcompanhada();\r\n    wizSA.init({\r\n        " +
"$fieldSelectedPath: $(\"#SelectedPath\"),\r\n        $gridAcompanhantes: $(\'#acompa" +
"nhantes-grid\').data(\'kendoGrid\'),\r\n        $gridAcompanhados: $(\'#acompanhados" +
"-grid\').data(\'kendoGrid\'),\r\n        $fieldAcompanhante: $(\"#WizardUserAcompanh" +
"anteId\"),\r\n        $fieldAcompanhado: $(\"#WizardUserAcompanhadoId\"),\r\n        $" +
"fieldNomeAcompanhanteSelecionado: $(\"#nome-acompanhante-selecionado\"),\r\n        " +
"$fieldFotoAcompanhanteSelecionado: $(\"#foto-acompanhante-selecionado\"),\r\n        " +
"$fieldNumCartaoAcompanhanteSelecionado: $(\"#num-cartao-acompanhante-selecionado\")," +
"\r\n        $fieldNomeAcompanhadoSelecionado: $(\"#nome-acompanhado-selecionado\")," +
"\r\n        $fieldFotoAcompanhadoSelecionado: $(\"#foto-acompanhado-selecionado\")," +
"\r\n        $fieldNumCartaoAcompanhadoSelecionado: $(\"#num-cartao-acompanhado-selec" +
"ionado\"),\r\n        $gridAcompanhadosDoAcompanhanteSelecionado: $(\'#grid-utiliz" +
"adores-acompanhados-by-acompanhante\').data(\'kendoGrid\'),\r\n        $gridAcompan" +
"hantesDoAcompanhadoSelecionado: $(\'#grid-utilizadores-acompanhantes-by-acompanhad" +
"o\').data(\'kendoGrid\'),\r\n        $gridGridChamadaAcompanhantes: $(\'#grid-chamad" +
"a-acompanhantes\').data(\'kendoGrid\'),\r\n        ajaxUrlAcompanhadosByAcompanhante" +
"ID: \"");

            
            #line 386 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
          Write(Url.Action("AcompanhadosByAcompanhanteID_Read", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        ajaxUrlAcompanhantesByAcompanhadoID: \"");

            
            #line 387 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
          Write(Url.Action("AcompanhantesByAcompanhadoID_Read", "WizardSaidaAcompanhada"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        imageUrlBase: \"");

            
            #line 388 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                  Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        emptyGridAcompanhantesByAcompanhadoMsg: \"");

            
            #line 389 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                           Write(MioResources.Strings.Nenhum_acompanhante_cartao_activo);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        emptyGridAcompanhadosByAcompanhanteMsg: \"");

            
            #line 390 "..\..\Views\WizardSaidaAcompanhada\_SaidaAcompanhadaWizardForm.cshtml"
                                           Write(MioResources.Strings.Nenhum_acompanhado_cartao_activo);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    });\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
