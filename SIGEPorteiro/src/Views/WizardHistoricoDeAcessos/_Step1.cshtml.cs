#pragma warning disable 1591

namespace SIGEPorteiro.Views.WizardHistoricoDeAcessos
{
    #line 1 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    
    #line 2 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System.Linq;
    
    #line default
    #line hidden
    
    #line 3 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System.Web;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    
    #line 4 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    
    #line 5 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 6 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System.Web.Security;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 7 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using System.Web.WebPages;
    
    #line default
    #line hidden
    using Kendo.Mvc;
    
    #line 8 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI.Fluent;
    
    #line 9 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
using QuabeLor.Pages.MVC.Attributes;
    
    #line default
    #line hidden
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 10 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 11 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
    
    #line default
    #line hidden
    using SIGEPorteiro.Controllers;
    
    #line 12 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
    
    #line default
    #line hidden
    
    #line 14 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
    using MioResources;    
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardHistoricoDeAcessos/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<IEnumerable<SIGEPorteiro.Models.PorteiroAcessosViewModel>>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
            
            #line 16 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
Write(Html.Kendo().Window()
    .Name("acesso-camaras-window")
    .Title("")
    .Modal(false)
    .Width(450)
    .Height(475)
    .Position(p => p.Left(180).Top(200))
    .Visible(false));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    // Apply filtering in the listview\r\n    function gk_filterList(type, granted" +
", direction) {\r\n        $filter = new Array();\r\n\r\n        if (type == \"ACCESS\")" +
"\r\n        {\r\n            if (granted !== null) $filter.push({ field: \"Granted" +
"\", operator: \"eq\", value: granted });\r\n            if (direction !== null) $" +
"filter.push({ field: \"Direction\", operator: \"eq\", value: direction });\r\n     " +
"   }\r\n\r\n        if (type == \"UNKOWN\") $filter.push({ field: \"UtilizadorID\", o" +
"perator: \"eq\", value: 0 });\r\n\r\n        var list = $(\"#lvPorteiroAcessos\").dat" +
"a(\"kendoListView\");\r\n        list.dataSource.filter($filter);\r\n    };\r\n    //" +
" On cbb change call correct filter\r\n    function cbbPorteiroAcessos_change() {" +
"\r\n        var val= $(\"#cbbPorteiroAcessos\").data(\"kendoDropDownList\").value();" +
"\r\n        if (val==\"0\") gk_filterList(\"ALL\",null, null);\r\n        else if (v" +
"al == \"1\") gk_filterList(\"ACCESS\", false, \"");

            
            #line 40 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                Write((int)Direction.IN);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (val == \"2\") gk_filterList(\"ACCESS\", false, \"");

            
            #line 41 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                     Write((int)Direction.OUT);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (val == \"3\") gk_filterList(\"ACCESS\", true, \"");

            
            #line 42 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                    Write((int)Direction.IN);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (val == \"4\") gk_filterList(\"ACCESS\", true, \"");

            
            #line 43 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                    Write((int)Direction.OUT);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (val == \"5\") gk_filterList(\"UNKOWN\", null, null);\r\n " +
"   };\r\n    // Refresh the listview\r\n    function gk_refreshList() {\r\n        " +
"var list = $(\"#lvPorteiroAcessos\").data(\"kendoListView\");\r\n        list.dataSo" +
"urce.read();\r\n    };\r\n\r\n    function gk_acessos_select(utilizadorID,numeroCar" +
"tao,acessoID) {\r\n        console.log(\"gk_acessos_select\" + utilizadorID + \",\" " +
"+ numeroCartao);\r\n        openLeftMenuIfClosed();\r\n        var options = {\r\n" +
"            destinationStep: 2,\r\n            requireValidation: false,\r\n    " +
"        selectedUserId: utilizadorID\r\n        };\r\n        $(\'#mio-wizard-form" +
"\').wizard(\"jump\", options.destinationStep, options.requireValidation,\r\n       " +
"     wizCA.updateUserInfo(utilizadorID,acessoID));\r\n\r\n        $(\"#ID\").val(acess" +
"oID)\r\n    };\r\n\r\n \r\n    var timer=null;\r\n    function change(){\r\n        if" +
"(timer!==null)\r\n        {\r\n            clearInterval(timer);\r\n        }\r\n     " +
"   console.log(\"Starting Timmer\");\r\n        timer = setTimeout(function(){\r\n " +
"           cbbPorteiroAcessos_change();\r\n            timer=null;\r\n        }," +
"500);\r\n    }\r\n\r\n\r\n    function getFiltro(){\r\n        return {\r\n           " +
" txt:$(\'#filto\').val(),\r\n            inicio:$(\"#DataInicio\").data(\"kendoDatePic" +
"ker\").value(),\r\n            fim: $(\"#DataFim\").data(\"kendoDatePicker\").value()" +
",\r\n            grupoid:$(\"#users-grid-group-toolbar\").data(\"kendoDropDownList\").v" +
"alue(),\r\n            turmaid:$(\"#users-grid-class-toolbar\").data(\"kendoDropDownL" +
"ist\").value(),\r\n        }\r\n    }\r\n\r\n    function openWindow(e,x) {\r\n        " +
"e.stopPropagation();\r\n        var window = $(\'#acesso-camaras-window\').data(\'k" +
"endoWindow\');\r\n        var tr = $(x).closest(\'.list-item-container\')\r\n        " +
"var data = $(\"#lvPorteiroAcessos\").data(\"kendoListView\").dataItem(tr);\r\n\r\n   " +
"     window.refresh({\r\n            url: \"");

            
            #line 118 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                 Write(Url.Action("VideoWindow", "Acesso"));

            
            #line default
            #line hidden
WriteLiteral("/?id=\" + data.ID + \"&dataAcesso=\" + encodeURIComponent(data.Time),\r\n            type: \"GET\"" +
"\r\n        });\r\n\r\n        window.open();\r\n        return true;\r\n    }\r\n\r\n</s" +
"cript>\r\n<div");

WriteLiteral(" class=\"consulta-acessos-wizard-step-container wizard-step-container-generi" +
"c\"");

WriteLiteral(" style=\"overflow:initial;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 134 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
       Write(Strings.HistoricoDeAcessos.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n        </span>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"lista-consultar-acessos\"");

WriteLiteral(" class=\"custom-listview-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"float-left\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n                        <span>");

            
            #line 143 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                         Write(Strings.Inicio.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                        ");

            
            #line 144 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Html.Kendo().DatePicker()
                            .Name("DataInicio")
                            .Value(DateTime.Now)
                            .Events(ev => ev
                                .Change("change")
                            )
                        );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n                        <span>");

            
            #line 153 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                         Write(Strings.Fim.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                        ");

            
            #line 154 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Html.Kendo().DatePicker()
                            .Name("DataFim")
                            .Value(DateTime.Now)
                            .Events(ev => ev
                                .Change("change")
                            )
                        );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 166 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Html.Kendo().DropDownList()
                            .Name("cbbPorteiroAcessos")
                            .SelectedIndex (0)
                            .HtmlAttributes(new { style = "width:295px" })
                                    .DataTextField("Text")
                                    .DataValueField("Value")
                                    .Items(option =>
                                    {
                                        option.Add().Text(Strings.TodasAsPassagens).Value("0");                                    
                                        option.Add().Text(Strings.ApenasEntradasNegadas).Value("1");                                        
                                        option.Add().Text(Strings.ApenasSaidasNegadas).Value("2");
                                        option.Add().Text(Strings.ApenasEntradasAceites).Value("3");                                    
                                        option.Add().Text(Strings.ApenasSaidasAceites).Value("4");
                                        option.Add().Text(Strings.Sem_utilizador).Value("5");                                                                      
                                    })
                                    .Events(ev => ev
                                            .Change("change")
                                     )
                        );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    \r\n                </div>\r" +
"\n                <div");

WriteLiteral(" class=\"float-left header-line\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n                        <span>");

            
            #line 192 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                         Write(Strings.Grupo.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                        ");

            
            #line 193 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Html.Kendo().DropDownList()
                            .Name("users-grid-group-toolbar")
                            .DataTextField("Name")
                            .DataValueField("ID")
                            .OptionLabel(Strings.Nenhum)
                            .Events(ev => ev
                                        .Change("change")
                                     )
                            .AutoBind(false)
                            .DataSource(ds => ds
                                .Read("GetGruposActivos", "UtilizadorGrupo"))
                            );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n                        <span>");

            
            #line 206 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                         Write(Strings.Turma.Raw());

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                        ");

            
            #line 207 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Html.Kendo().DropDownList()
                                .Name("users-grid-class-toolbar")
                                .DataTextField("Name")
                                .DataValueField("ID")
                                .OptionLabel(Strings.Nenhum)
                                .AutoBind(false)
                                .Events(ev => ev
                                            .Change("change")
                                         )
                                   .DataSource(ds => ds
                                   .Read("GetTurmasActivas", "Turma"))
                        );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 221 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Html.Kendo().TextBox()
                    .Name("filto")
                    .HtmlAttributes(new {
                        placeholder=Strings.Nome_Ou_Num_Cartao.Raw(),
                        onchange=("change()")
                    })
                    );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"header-item\"");

WriteLiteral(">\r\n                        <a");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\"gk_refreshList();\"");

WriteLiteral(">");

            
            #line 231 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                                  Write(Strings.Atualizar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                    </div>\r\n                </div>\r\n            </div>" +
"\r\n            <div");

WriteLiteral(" class=\"inner-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 238 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
           Write(Html.Kendo().ListView<SIGEPorteiro.Models.PorteiroAcessosViewModel>(Model)
                        .Name("lvPorteiroAcessos")
                        .TagName("div")
                        .ClientTemplateId("porteiro-access-template")
                        .DataSource(dataSource => {
                            dataSource
                            .Read(read =>
                                read.Action("Acessos_Read", "Porteiro")
                                    .Data("getFiltro")
                            ).ServerOperation(true).PageSize(100)
                            .Sort(sort => sort.Add(m => m.Time).Descending());
                        })
                        .Pageable(p => p.Messages(m =>
                        m.Display("{0} - {1} (" + Strings.Em + " {2})").Empty(Strings.Nenhum_registo_encontrado)
                         .Page(Strings.Pagina)
                         .Of(Strings.De + " {0}").ItemsPerPage(Strings.registos_por_pagina)
                         .First(Strings.Ir_para_a_primeira_pagina).Last(Strings.Ir_para_a_ultima_pagina)
                         .Next(Strings.Ir_para_a_proxima_pagina)
                         .Previous(Strings.Ir_para_a_pagina_anterior)
                         .Refresh(Strings.Actualizar)).ButtonCount(3))
                        .Navigatable()
                    );

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

WriteLiteral("    ");

            
            #line 259 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
Write(Html.Hidden("ID", 0));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n<script");

WriteLiteral(" id=\"porteiro-access-template\"");

WriteLiteral(" type=\"text/x-kendo-tmpl\"");

WriteLiteral(">\r\n\r\n    #\r\n    var classNameToShow = \"\";\r\n    if(TipoUtilizador == ");

            
            #line 265 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                     Write(-5);

            
            #line default
            #line hidden
WriteLiteral("){\r\n    if (ClassName != null)\r\n    {\r\n    classNameToShow = ClassName;\r\n   " +
" } else {\r\n    classNameToShow = \"");

            
            #line 269 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                   Write(Strings.SemTurma.Raw());

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    }\r\n    }\r\n    var cardNumberToShow = \"\";\r\n    if (CardNumber != " +
"-1)\r\n    {\r\n    cardNumberToShow = CardNumber;\r\n    }\r\n    var tipoAcessoEMot" +
"ivoToShow = \"\";\r\n    if(Direction == ");

            
            #line 279 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                Write((int)Direction.IN);

            
            #line default
            #line hidden
WriteLiteral(") {\r\n    tipoAcessoEMotivoToShow = \"");

            
            #line 280 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                          Write(Strings.Entrada.Raw());

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    } else {\r\n    tipoAcessoEMotivoToShow = \"");

            
            #line 282 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                          Write(Strings.Saida.Raw());

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    }\r\n\r\n    if(Granted) {\r\n    tipoAcessoEMotivoToShow = tipoAcessoEM" +
"otivoToShow + \" \" + \"");

            
            #line 286 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                            Write(Strings.Autorizada.Raw());

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    } else {\r\n    tipoAcessoEMotivoToShow = tipoAcessoEMotivoToShow + \" " +
"\" + \"");

            
            #line 288 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                            Write(Strings.NaoAutorizada.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" + \": \" + Reason;\r\n    }\r\n    #\r\n\r\n    <div class=\"list-item-container\"" +
" onclick=\"gk_acessos_select(#=UtilizadorID#,#=CardNumber#,#=ID#)\">\r\n        <d" +
"iv class=\"left-container\">\r\n            <div>\r\n                # if(Granted)" +
" { #\r\n                <div class=\"icon icon-autorizado\" />\r\n                " +
"#} else {#\r\n                <div class=\"icon icon-nao-autorizado\" />\r\n       " +
"         #}#\r\n                # if(TemCamara) { #\r\n                <div class=" +
"\"icon camera-image\" onclick=\"return openWindow(event,this)\" />\r\n              " +
"  #}#\r\n\r\n            </div>\r\n            # if(refImage == 0) { #\r\n            <i" +
"mg class=\"user-img unknown\" src=\"");

            
            #line 308 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                          Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("?id=#:refImage#\" alt=\"#:Name#\" />\r\n            #} else {#\r\n            <img cla" +
"ss=\"user-img\" src=\"");

            
            #line 310 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                 Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("/#:refImage#\" alt=\"#:Name#\" />\r\n            #}#\r\n        </div>\r\n\r\n        <div" +
" class=\"right-container\">\r\n            <div class=\"float-left\">\r\n              " +
"  <span class=\"access-item-left\">#: Name # </span>\r\n\r\n                </br>\r\n  " +
"              # if(cardNumberToShow > 0) { #\r\n                   <span class=\"a" +
"ccess-item-left\"> ");

            
            #line 320 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                 Write(Strings.Cartao.Raw());

            
            #line default
            #line hidden
WriteLiteral(" : #: cardNumberToShow #</span>\r\n                #} else {#\r\n             " +
"      <span class=\"access-item-left\" style=\"font-weight:normal\" > ");

            
            #line 322 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
                                                          Write(Strings.SemCartao.Raw());

            
            #line default
            #line hidden
WriteLiteral(" </span>\r\n                #}#\r\n\r\n                # if( Matricula != null" +
" && Matricula != \"\") { #\r\n                    </br>\r\n                    <" +
"span class=\"access-item-left\">  Maticula : #: Matricula #</span>\r\n           " +
"     #}#\r\n\r\n                </br>\r\n                <span class=\"access-item" +
"-left\">#: classNameToShow #</span>\r\n\r\n            </div>\r\n            <div cl" +
"ass=\"float-right\">\r\n                <span class=\"access-item-right\">#: tipoAcesso" +
"EMotivoToShow #</span>\r\n                </br>\r\n                <span class=\"acce" +
"ss-item-right\">#: kendo.toString(Time, \"g\") #</span>\r\n                </br>\r\n " +
"               <span class=\"access-item-right\">#: PontoAcesso #</span>\r\n     " +
"       </div>\r\n\r\n\r\n        </div>\r\n\r\n        # if(Reason) { #\r\n        <div" +
" class=\"clear\"></div>\r\n\r\n        <div class=\"bottom-container\">\r\n            <" +
"span>");

            
            #line 343 ".\Views\WizardHistoricoDeAcessos\_Step1.cshtml"
             Write(Strings.Motivo.Raw());

            
            #line default
            #line hidden
WriteLiteral(":</span> #: Reason #\r\n        </div>\r\n        #}#\r\n        <div class=\"cl" +
"ear\"></div>\r\n    </div>\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
