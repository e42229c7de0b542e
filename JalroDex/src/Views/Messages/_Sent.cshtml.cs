namespace JalroDex.Views.Messages
{
    #line 1 "..\..\Views\Messages\_Sent.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Messages\_Sent.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Messages\_Sent.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Messages\_Sent.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    using Kendo.Mvc.UI;
    
    #line 6 "..\..\Views\Messages\_Sent.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Messages\_Sent.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Messages\_Sent.cshtml"
    using SIGE.Business.Logica.Autenticacao;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Messages/_Sent.cshtml")]
    public class _Sent : System.Web.Mvc.WebViewPage<object>
    {

public override void Execute()
{
            
            #line 1 "..\..\Views\Messages\_Sent.cshtml"
  
    ViewBag.Title = MvcExtensions.Raw(MioResources.Strings.Valnotra_sige) + " - " + MvcExtensions.Raw(MioResources.Strings.Mensagens) + " | " + MvcExtensions.Raw(MioResources.Strings.Enviadas);
    PortalUserInfo portalUserInfo = ((SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"sent-messages-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row\' data-uid=\'#: data.MensagemOrigemID #\'>\r\n        <td class=\'" +
"sg-grid-column sg-grid-column-text-left\'>\r\n            <p class=\'sg-grid-column-inf" +
"o-top\'>#: data.Assunto# </p>\r\n            <p class=\'sg-grid-column-info-bottom\'>#: " +
"data.NomeDestinatario #</p>\r\n        </td>\r\n        <td class=\'sg-grid-column sg" +
"-grid-column-text-right\'>\r\n            <p class=\'sg-grid-column-info-top\'>#: kendo" +
".toString(data.DataEnvio, \'dd/MM/yyyy\') # </p>\r\n            <p class=\'sg-grid-col" +
"umn-info-bottom\'>#: kendo.toString(data.DataEnvio, \'HH:mm\') #</p>\r\n        </td>" +
"\r\n            <td class=\'sg-grid-column sg-grid-column-actions\'>\r\n\r\n                <sp" +
"an class=\"sg-btn sg-btn-delete sg-btn-medium\" title=\"");

            
            #line 23 "..\..\Views\Messages\_Sent.cshtml"
                                                                            Write(MvcExtensions.Raw(MioResources.Strings.Eliminar));

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n            </td>\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var sentMessageClientRowTemplate = kendo.template($(\"#sent-messages-client-row-template\").html());\r\n\r\n    function onDataBound(e) {\r\n        updateCustomGridPaginationIndex(\"#sg-grid-sent-messages\");\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-messages sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1590), Tuple.Create("\"", 1622)
            
            #line 44 "..\..\Views\Messages\_Sent.cshtml"
, Tuple.Create(Tuple.Create("", 1598), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Mensagens)
            
            #line default
            #line hidden
, 1598), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 48 "..\..\Views\Messages\_Sent.cshtml"
               Write(Html.Kendo().Grid<SIGE.Business.Data.Projections.MensagemEnviada>()
                   .Name("sg-grid-sent-messages")
                   .ClientRowTemplate("#=sentMessageClientRowTemplate(data)#")
                   .Scrollable()
                   .Selectable()
                   .DataSource(dataSource => dataSource.Ajax()
                            .PageSize(8)            
                            .Model(m =>
                            {
                                m.Id(p => p.MensagemOrigemID);
                                m.Field(p => p.Assunto);
                                m.Field(p => p.NomeDestinatario);
                                m.Field(p => p.DataEnvio);
                            })
                            .Read(read => read.Action("GetMensagensEnviadas", "Messages", new
                            {
                            })))
                .Events(events => events.DataBound("onDataBound"))
                .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar)
            );

            
            #line default
            #line hidden

WriteLiteral(@"

                    <div");

WriteLiteral(" class=\"sg-grid-pager-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n      " +
"  </div>\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 78 "..\..\Views\Messages\_Sent.cshtml"
Write(Html.Partial("_MessageDetail_Sent"));

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    document.title = \"");

            
            #line 82 "..\..\Views\Messages\_Sent.cshtml"
                Write(ViewBag.Title);

            
            #line default
            #line hidden

WriteLiteral("\";\r\n\r\n    $(document).ready(function () {\r\n\r\n        $(document).on(\"click\",\r\n    " +
"        \"#sg-grid-sent-messages .sg-grid-column.sg-grid-column-text-left,#sg-grid-sen" +
"t-messages .sg-grid-column.sg-grid-column-text-right\",\r\n            function () {" +
"\r\n                var grid = $(\"#sg-grid-sent-messages\").data(\"kendoGrid\");\r\n    " +
"            if (grid.select().length > 0) {\r\n                    var idx = grid.sel" +
"ect().index();\r\n                    var dataItem = grid.dataSource.view()[idx];\r\n " +
"               }\r\n\r\n                quabelor.casa.getMensagemEnviadaCompletaCall(microi" +
"o.casa.accountSelected(), dataItem.id)\r\n                    .done(function (result" +
") {\r\n                        if (result.Ok) {\r\n                            updateMen" +
"sagemEnviadaViewModel(false,\r\n                                result.Value.Id,\r\n         " +
"                       result.Value.NomeRemetente,\r\n                               " +
" result.Value.refImagemUtilizador,\r\n                                result.Value.Da" +
"taEnvio,\r\n                                result.Value.Assunto,\r\n                " +
"                result.Value.Conteudo);\r\n                        } else {\r\n       " +
"                     quabelor.showAlertError(result.Message);\r\n                      " +
"  }\r\n                    })\r\n                    .fail(function () {\r\n            " +
"            quabelor.showAlertError(\"");

            
            #line 114 "..\..\Views\Messages\_Sent.cshtml"
                                               Write(MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_carregar_a_mensagem));

            
            #line default
            #line hidden

WriteLiteral(".\");\r\n                    });\r\n\r\n\r\n            });\r\n\r\n        $(document).on(\"cl" +
"ick\",\r\n            \"#sg-grid-sent-messages .sg-btn-delete\",\r\n            function" +
" () {\r\n                var grid = $(\"#sg-grid-sent-messages\").data(\"kendoGrid\");\r\n\r" +
"\n                quabelor.casa.apagaMensagemEnviadaCall($(this).closest(\"tr\").attr(\"data-uid\"))\r\n                    ." +
"done(function (result) {\r\n\r\n                        console.log(result);\r\n\r\n         " +
"               if (result.Ok) {\r\n\r\n                            var grid = $(\"#sg-gri" +
"d-sent-messages\").data(\"kendoGrid\");\r\n                            quabelor.showAlert" +
"Success(\"");

            
            #line 137 "..\..\Views\Messages\_Sent.cshtml"
                                          Write(MvcExtensions.Raw(MioResources.Strings.Mensagem_eliminada));

            
            #line default
            #line hidden

WriteLiteral("\");\r\n                            grid.dataSource.read();\r\n                " +
"            grid.refresh();\r\n                        } else {\r\n                   " +
"         quabelor.showAlertError(result.Message);\r\n                        }\r\n      " +
"              })\r\n                    .fail(function () {\r\n                       " +
" quabelor.showAlertError(\r\n                            \"");

            
            #line 146 "..\..\Views\Messages\_Sent.cshtml"
                          Write(MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_comunicar_com_o_servidor_para_apagar_a_mensagem));

            
            #line default
            #line hidden

WriteLiteral(".\");\r\n                    });\r\n            });\r\n    });\r\n\r\n    function updateMen" +
"sagemEnviadaViewModel(errorOcurred, msgId, to, refImagemDestinatario, date, subje" +
"ct, body) {\r\n        mensagemEnviadaViewModel.set(\"errorOcurred\", errorOcurred);\r" +
"\n        mensagemEnviadaViewModel.set(\"messageId\", msgId);\r\n        mensagemEnviad" +
"aViewModel.set(\"to\", to);\r\n        mensagemEnviadaViewModel.set(\"refImagemDestina" +
"tario\", refImagemDestinatario);\r\n        mensagemEnviadaViewModel.set(\"date\", date" +
");\r\n        mensagemEnviadaViewModel.set(\"subject\", subject);\r\n        mensagemEnv" +
"iadaViewModel.set(\"body\", body);\r\n        $(\"#sg-message-detail-sent-window\").data" +
"(\"kendoWindow\").center().open();\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
