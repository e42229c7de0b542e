namespace JalroDex.Views.Sigebox
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 1 "..\..\Views\Sigebox\Index.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Sigebox/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
WriteLiteral("\r\n<style>\r\n    /*    #sg-grid-candidaturas-disponiveis .k-grid-header {\r\n        display: " +
"block;\r\n    }\r\n\r\n    .swal-btn-red {\r\n        background: #fc4136 !important;\r\n    }\r\n" +
"\r\n    .swal2-close:focus {\r\n        outline: none !important;\r\n    }*/\r\n\r\n\r\n    .tit" +
"ulo {\r\n        color: #46C2EC; /*#a3cc00*/\r\n        font-size: 2.5em;\r\n        margin: " +
"0;\r\n    }\r\n\r\n    .title-text {\r\n        display: grid;\r\n        justify-content: cent" +
"er;\r\n        text-align: center;\r\n    }\r\n\r\n    .subtitle {\r\n        font-size: 1.15em" +
";\r\n    }\r\n\r\n    .reservas-sigebox-container {\r\n        display: flex;\r\n        flex-w" +
"rap: wrap;\r\n        background-color: #fff;\r\n        max-width: 279.7px;\r\n        max-h" +
"eight: 400px;\r\n        font-family: Helvetica;\r\n    }\r\n\r\n    .reservas-sigebox-main {\r\n" +
"        padding: 20px 20px 10px 20px;\r\n        display: flex;\r\n        flex-direction: c" +
"olumn;\r\n        width: 100%;\r\n    }\r\n\r\n    .reservas-sigebox-border {\r\n        border" +
"-color: #46C2EC; /*#97c122*/\r\n        border-style: solid;\r\n        border-width: 1px;\r\n" +
"    }\r\n\r\n    .reservas-sigebox-actions {\r\n        background-color: #46C2EC;\r\n        /" +
"* padding: 10px; */\r\n        display: flex;\r\n        justify-content: space-between;\r\n  " +
"      align-items: center;\r\n        /* height: 12.8%; */\r\n        padding: 2px 10px;\r\n " +
"       height: 48px;\r\n        width: 100%;\r\n    }\r\n\r\n    .ListCards {\r\n        display: " +
"flex;\r\n        gap: 10px;\r\n        width: 100%;\r\n    }\r\n\r\n    .height100 {\r\n        h" +
"eight: 100%;\r\n    }\r\n\r\n    .container-sigebox-main {\r\n        justify-content: space-a" +
"round;\r\n        display: flex;\r\n    }\r\n\r\n    .reservas-sigebox-main-header {\r\n        f" +
"ont-size: 1.4em;\r\n        font-weight: bold;\r\n    }\r\n\r\n    .reservas-sigebox-main-body {" +
"\r\n        -webkit-text-stroke-width: 0.25px;\r\n        -webkit-text-stroke-color: black;\r\n" +
"        font-size: 1em;\r\n        height: 100px;\r\n        display: grid;\r\n        /* ga" +
"p: 1.2px;*/\r\n    }\r\n\r\n    .reservas-sigebox-main-time {\r\n        display: flex;\r\n      " +
"  flex-wrap: nowrap;\r\n        justify-content: space-between;\r\n        font-size: 1.1em;\r" +
"\n        align-items: center;\r\n    }\r\n\r\n    .day {\r\n        background: #46C2EC 0% 0% no-" +
"repeat padding-box;\r\n        border-radius: 13px;\r\n        opacity: 1;\r\n        color: whi" +
"te;\r\n        padding: 5px;\r\n        width: 45px;\r\n        text-align: center;\r\n        p" +
"adding: 2px;\r\n    }\r\n\r\n    .reservas-sigebox-main-value {\r\n        color: #46C2EC;\r\n   " +
"     font-size: 2em;\r\n        text-align: right;\r\n        margin-top: 20px;\r\n    }\r\n\r\n   " +
" .reservas-value {\r\n        color: #46C2EC;\r\n        font-size: 1.5em;\r\n        text-align" +
": center;\r\n    }\r\n\r\n    .ListView {\r\n        display: flex;\r\n        gap: 15px;\r\n        j" +
"ustify-content: center;\r\n        max-width: 100%;\r\n        max-height: 100%;\r\n        f" +
"lex-wrap: wrap;\r\n        margin-top: 20px;\r\n    }\r\n\r\n    .BoxButton {\r\n        border: " +
"2px solid #FFFFFF;\r\n        border-radius: 20px;\r\n        opacity: 1;\r\n        background-" +
"color: #46C2EC;\r\n        color: white;\r\n        /* width: 105px; */\r\n        padding: 6px" +
";\r\n        margin-left: 21px;\r\n        /* top: 775px; */\r\n        /* left: 969px; */\r\n  " +
"      width: 115px;\r\n        height: 33px;\r\n        display: flex;\r\n        align-items: " +
"center;\r\n        justify-content: center;\r\n        font-size: 16px;\r\n    }\r\n\r\n        .B" +
"oxButton:hover {\r\n            background-color: #FFFFFF;\r\n            color: #46C2EC;\r\n   " +
"         border: 2px solid #FFFFFF;\r\n        }\r\n\r\n        .BoxButton:active {\r\n            " +
"background-color: #FFFFFF;\r\n            color: #46C2EC;\r\n            border: 2px solid #FF" +
"FFFF;\r\n        }\r\n\r\n    .VerButton {\r\n        border: 2px solid #46C2EC;\r\n        borde" +
"r-radius: 18px;\r\n        opacity: 1;\r\n        background-color: #FFFFFF;\r\n        color:" +
" #46C2EC;\r\n        width: 57px;\r\n        padding: 0px;\r\n        margin: 5px;\r\n    }\r\n\r\n    " +
"    .VerButton:hover {\r\n            background-color: #46C2EC;\r\n            color: #FFFFFF;" +
"\r\n            border: 2px solid #46C2EC;\r\n        }\r\n\r\n        .VerButton:active {\r\n   " +
"         background-color: #46C2EC;\r\n            color: #FFFFFF;\r\n            border: 2px s" +
"olid #46C2EC;\r\n        }\r\n\r\n    .quantity {\r\n        display: flex;\r\n        justify-cont" +
"ent: center;\r\n        align-items: center;\r\n        height: 100%;\r\n    }\r\n\r\n    .Box-qu" +
"antity {\r\n        background: #FFFFFF80 0% 0% no-repeat padding-box;\r\n        border: 1px" +
" solid #FFFFFF;\r\n        border-radius: 18px;\r\n        opacity: 1;\r\n        /*width: 27." +
"4%;*/\r\n        font-size: 1.72em;\r\n/*        height: 80%;*/\r\n        /*top: 775px;\r\n     " +
"   left: 1158px;*/\r\n        width: 47px;\r\n        height: 33px;\r\n    }\r\n\r\n    .box-ac" +
"tion {\r\n        display: flex;\r\n        height: 100%;\r\n        width: 100%;\r\n        gap" +
": 5px;\r\n        justify-content: space-between;\r\n        align-items: center;\r\n    }\r\n\r\n" +
"    .ListAlerg {\r\n        display: flex;\r\n        gap: 3px;\r\n        height: 55px;\r\n      " +
"  margin: 15px 0 15px 0;\r\n        flex-wrap: wrap;\r\n        max-height: 60px;\r\n        m" +
"in-height: 15px;\r\n        align-items: center;\r\n        overflow: hidden;\r\n    }\r\n\r\n    ." +
"EmptyMessage {\r\n        height: 384px;\r\n        display: flex;\r\n        justify-content:" +
" center;\r\n        align-items: center;\r\n        font-size: 2em;\r\n    }\r\n\r\n    .box-actio" +
"n > div {\r\n       /* flex: 1;*/\r\n        display: flex;\r\n        justify-content: center;" +
"\r\n    }\r\n\r\n    .box-action img {\r\n        width: 100%; /* A imagem ocupa toda a largura d" +
"a div pai */\r\n        height: auto; /* A altura é ajustada automaticamente */\r\n    }\r\n\r\n   " +
" .reservadas-container {\r\n        display: flex;\r\n        justify-content: center;\r\n      " +
"  margin: 10px 0 15px;\r\n    }\r\n\r\n    .reservadas-cont {\r\n        height: 48px;\r\n        d" +
"isplay: flex;\r\n        align-items: center;\r\n        justify-content: center;\r\n        g" +
"ap: 5px;\r\n        width: 279px;\r\n    }\r\n</style>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n   " +
" function decreaseCount(id) {\r\n        var currentCount = parseInt($(\"#quantity-\" + id).te" +
"xt());\r\n\r\n        if (currentCount === 0) return;\r\n\r\n        $(\"#quantity-\" + id).text(cur" +
"rentCount - 1);\r\n    }\r\n\r\n   // function increaseCount(id) {\r\n   //     var currentCount" +
" = parseInt($(\"#quantity-\" + id).text());\r\n   //     $(\"#quantity-\" + id).text(currentCoun" +
"t + 1);\r\n   // }\r\n    function increaseCount(id) {\r\n        var currentCount = parseInt($(" +
"\"#quantity-\" + id).text());\r\n        var disponiveis = parseInt($(\"#disponiveis-\" + id).te" +
"xt());\r\n\r\n        if (currentCount < disponiveis) {\r\n            $(\"#quantity-\" + id).text" +
"(currentCount + 1);\r\n        }\r\n    }\r\n\r\n\r\n    function formatarHora(dateStr) {\r\n        " +
"var milliseconds = parseInt(dateStr.replace(/\\/Date\\((-?\\d+)\\)\\//, \'$1\'));\r\n        var da" +
"te = new Date(milliseconds);\r\n        var hour = date.getHours().toString().padStart(2, \'0\'" +
");\r\n        var minute = date.getMinutes().toString().padStart(2, \'0\');\r\n        return hou" +
"r + \':\' + minute;\r\n    }\r\n\r\n\r\n    function popUpWindow(boxid) {\r\n\r\n        var item = " +
"$(\".reservas-sigebox-container[data-id=\'\" + boxid + \"\']\");\r\n\r\n        var BoxID = boxid;\r" +
"\n        var NomeAgenda = item.find(\'.sigebox-data-Nome\').text();\r\n        var HoraInicioLev" +
"antamento = item.find(\'.HoraInicioLevantamentoID\').text();\r\n        var HoraFimLevantamento " +
"= item.find(\'.HoraFimLevantamentoID\').text();\r\n        var Quantidade = item.find(\'.quantity" +
"\').text();\r\n        var CustoBox = item.find(\'.sigebox-data-CustoBox\').text();\r\n        var" +
" disponiveis = parseInt($(\"#disponiveis-\" + boxid).text());\r\n\r\n        var routeData = {\r\n" +
"            boxid: BoxID,\r\n            nomeAgenda: NomeAgenda,\r\n            horaInicio: Hora" +
"InicioLevantamento,\r\n            horaFim: HoraFimLevantamento,\r\n            quantidade: Quan" +
"tidade,\r\n            custo: CustoBox\r\n        };\r\n\r\n        if (disponiveis > 0) {\r\n      " +
"      if (Quantidade > 0 && Quantidade <= disponiveis) {\r\n            quabelor.widget.showWind" +
"owAjaxPartialView({\r\n                windowId: \"Conf-compra\",\r\n                width: \"100%\"" +
",\r\n                minWidth: 279,\r\n                maxWidth: 300,\r\n                height: 34" +
"9,\r\n                controller: \'SigeBoxes\',\r\n                action: \'ConfCSigeBox\',\r\n     " +
"           routeData: routeData\r\n            });\r\n            } else if (Quantidade > disponi" +
"veis) {\r\n            quabelor.showAlertError(\"Quantidade selecionada é superior à disponível." +
"\");\r\n        } else {\r\n            quabelor.showAlertError(\"");
            
            #line 380 "..\..\Views\Sigebox\Index.cshtml"
                                                    Write(MioResources.Strings.NaoFoiSeleccionadoQualquerItem.Raw());
            
            #line default
            #line hidden
WriteLiteral("\");\r\n        }\r\n    } else {\r\n        quabelor.showAlertError(\"Nenhuma quantidad" +
"e disponível.\");\r\n    }\r\n\r\n    }\r\n    function onListViewDataBound() {\r\n        var l" +
"istView = $(\"#listView\").data(\"kendoListView\");\r\n        if (listView.dataSource.total() =" +
"== 0) {\r\n            console.log(\"A lista está vazia.\");\r\n            $(\"#emptyListViewMe" +
"ssage\").show();\r\n        } else {\r\n            console.log(\"A lista contém itens.\");\r\n  " +
"          $(\"#emptyListViewMessage\").hide();\r\n        }\r\n\r\n    }\r\n    function Reservas" +
"UtilizadorPopUp() {\r\n        quabelor.widget.showWindowAjaxPartialView({\r\n            windo" +
"wId: \"ReservasPorUtilizador\",\r\n            width: \"100%\",\r\n            minWidth: 500,\r\n   " +
"         maxWidth: 549,\r\n          /*  height: 240,*/\r\n            controller: \'SigeBoxes\'," +
"\r\n            action: \'showReservasPorUtilizador\'\r\n            //  routeData: routeData\r\n " +
"       });\r\n    }\r\n</script>\r\n\r\n<div class=\"row candidaturas\">\r\n    <div class=\"col-md" +
"-2\"></div>\r\n    <div class=\"col-md-8 sg-container sg-grid-container\">\r\n        <div>\r\n    " +
"        <div class=\"sg-container-top-icon\">\r\n                <span class=\"sg-btn-floating sg" +
"-btn-sigebox sg-btn-large\"");
WriteAttribute("title", Tuple.Create(" title=\"", 9663), Tuple.Create("\"", 9694)
            
            #line 484 "..\..\Views\Sigebox\Index.cshtml"
, Tuple.Create(Tuple.Create("", 9671), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Sige_Box.Raw()
            
            #line default
            #line hidden
, 9671), false)
);
WriteLiteral(" />\r\n            </div>\r\n            <div class=\"sg-container-content\">\r\n        " +
"        <div class=\"sg-container-content-header\">\r\n                </div>\r\n                <" +
"div class=\"sg-container-content-body\">\r\n\r\n                    <div class=\"title-text\">\r\n   " +
"                     <p class=\"titulo\">");
            
            #line 490 "..\..\Views\Sigebox\Index.cshtml"
                                     Write(MioResources.Strings.Sige_Box.Raw());
            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                        <span class=\"subtitle\">Encontre aqui a sua BoxMenu. </sp" +
"an>\r\n                    </div>\r\n\r\n\r\n");
            
            #line 495 "..\..\Views\Sigebox\Index.cshtml"
                     int reservas = (ViewBag.Reservas as int?).GetValueOrDefault();
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");
                     if (reservas != 0)
                    {
            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"reservadas-container\">\r\n                      " +
"      <div class=\"reservas-sigebox-border reservadas-cont\">\r\n                             " +
"   <span class=\"reservas-value\">");
            
            #line 500 "..\..\Views\Sigebox\Index.cshtml"
                                                    Write(reservas);
            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                <span style=\"font-size: 1em; padding: 5px;" +
"\"> BoxMenu encomendadas</span>\r\n");
WriteLiteral("                                ");
            
            #line 506 "..\..\Views\Sigebox\Index.cshtml"
                           Write(Html.Kendo().Button().Name("Ver_button").HtmlAttributes(new { @class = "k-button VerButton" }).Content("Ver").Events(e => e.Click("ReservasUtilizadorPopUp")));
            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n");
            
            #line 509 "..\..\Views\Sigebox\Index.cshtml"
                    }
            
            #line default
            #line hidden
WriteLiteral("\r\n                    <div class=\"container-sigebox-main\">\r\n\r\n\r\n                     " +
"   <script type=\"text/x-kendo-tmpl\" id=\"template\">\r\n\r\n                     <div class=" +
"\"reservas-sigebox-container\" data-id=\"#= BoxID #\">\r\n                         <div class=" +
"\"reservas-sigebox-main reservas-sigebox-border\">\r\n                             <div clas" +
"s=\"reservas-sigebox-main-header sigebox-data\">\r\n\r\n                                 <p clas" +
"s= \"sigebox-data-Nome\"> #= NomeAgenda #</p>\r\n\r\n                             </div>\r\n\r\n     " +
"                        <div class=\"reservas-sigebox-main-body\">\r\n                        " +
"          <span>#= Prato1 ? Prato1 : \"\" #</span>\r\n                                   <spa" +
"n>#= Prato2 ? Prato2 : \"\" #</span>\r\n                                   <span>#= Prato3 ? Pr" +
"ato3 : \"\" #</span>\r\n\r\n                                   <span>#= Prato4 ? Prato4 : \"\" #</span>" +
"\r\n                                   <span>#= Prato5 ? Prato5 : \"\" #</span>\r\n               " +
"              </div>\r\n\r\n                             <div class=\"ListAlerg\">\r\n              " +
"                   <span>Alergénicos</span>\r\n\r\n                           # for (var j = 0; j" +
" < Alergenicos.length; j++) { #\r\n                                ");
WriteLiteral("\r\n\r\n                                       <span class=\"sg-btn sg-alergenico-#= Aler" +
"genicos[j].Categoria # sg-btn-small\" title=\"#= Alergenicos[j].Valor #: #= Alergenicos[j].Descr" +
"icao #\"></span>\r\n\r\n                            ");
WriteLiteral("\r\n                          # } #\r\n\r\n\r\n                             </div>\r\n\r\n       " +
"                      <div class=\"reservas-sigebox-main-time\">\r\n                             " +
"       <div>\r\n                                       <span>Recolha:\r\n                       " +
"                 <span class=\"HoraInicioLevantamentoID\"> #= formatarHora(HoraInicioLevantament" +
"o)# </span>\r\n                                        -\r\n                                     " +
"   <span class=\"HoraFimLevantamentoID\">#= formatarHora(HoraFimLevantamento) #</span>\r\n         " +
"                               </span>\r\n                                    </div>\r\n      " +
"                              <div class=\"day\">\r\n                                      <span> " +
"hoje </span>\r\n                                    </div>\r\n                            </div>\r" +
"\n                                     <div>\r\n                                        <span" +
">#= Refeitorio  #</span>\r\n\r\n                                    </div>\r\n\r\n                        " +
"     <div class=\"reservas-sigebox-main-value\">\r\n\r\n                                        <s" +
"pan> #= kendo.toString(preco, \'c2\') #</span>\r\n\r\n\r\n                                        <div style=\"Display:none" +
"\">\r\n                                           <span class=\"sigebox-data-CustoBox\">#=preco#</sp" +
"an>\r\n                                         </div>\r\n                  ");
WriteLiteral("\r\n\r\n                             </div>\r\n\r\n                         </div>\r\n\r\n\r" +
"\n                         <div class=\"reservas-sigebox-actions\">\r\n                         " +
"<div style=\"display:none\">\r\n                            <span id=\"disponiveis-#= BoxID #\">#= Qua" +
"ntidade #</span>\r\n                        </div>\r\n                        <div class=\"box-actio" +
"n\">\r\n                            <div style=\"height:80%\" class=\"height100\" onclick=\"decreaseCo" +
"unt(#= BoxID #);\">\r\n                                <img class=\"height100\" src=\"");
            
            #line 567 "..\..\Views\Sigebox\Index.cshtml"
                                                           Write(Url.Content("~/Content/icons/menus_info_banco.svg"));
            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                            </div>\r\n                            <div class=\"Box-" +
"quantity\">\r\n                                <p class=\"quantity\" id=\"quantity-#= BoxID #\">0</p>\r" +
"\n                            </div>\r\n                            <div style=\"height:80%\" cl" +
"ass=\"height100\" onclick=\"increaseCount(#= BoxID #);\">\r\n                                <img cl" +
"ass=\"height100\" src=\"");
            
            #line 573 "..\..\Views\Sigebox\Index.cshtml"
                                                           Write(Url.Content("~/Content/icons/mais_info_branco.svg"));
            
            #line default
            #line hidden
WriteLiteral("\" />\r\n                            </div>\r\n                        </div>\r\n         " +
"                       <div>\r\n                               <button class=\"k-button BoxButto" +
"n\" onclick=\"popUpWindow(#= BoxID #)\">Reservar</button>");
WriteLiteral("\r\n\r\n                                </div>\r\n                             ");
WriteLiteral("\r\n                         </div>\r\n\r\n                     </div>\r\n\r\n             " +
"           </script>\r\n                    </div>\r\n\r\n                    <div class=\"EmptyMe" +
"ssage\" id=\"emptyListViewMessage\" style=\"display:none;\">\r\n                        <p>Atualme" +
"nte não existem Boxes disponíveis.</p>\r\n                    </div>\r\n\r\n\r\n\r\n");
WriteLiteral("                    ");
            
            #line 624 "..\..\Views\Sigebox\Index.cshtml"
               Write(Html.Kendo().ListView<SIGE.Business.Data.Projections.BoxReservas>().Name("listView").HtmlAttributes(new { @class = "ListView" })
                    .TagName("div")
                    .ClientTemplateId("template")
                    .DataSource(dataSource => dataSource
                        .Read(read => read.Action("Detalhesbox", "SigeBoxes"))
                    ).Events(events => events.DataBound("onListViewDataBound"))
                );
            
            #line default
            #line hidden
WriteLiteral("\r\n                    ");
WriteLiteral("\r\n\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
