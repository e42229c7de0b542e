namespace JalroDex.Views.Messages
{
    using Kendo.Mvc.UI;
    using System.Web.Mvc.Html;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Messages/_Inbox.cshtml")]
    public class _Inbox : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Inbox()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n\r\n<script id=\"inbox-messages-client-row-template\" type=\"text/x-kendo-template\">\r" +
"\n\r\n    # var NewMessageClass = \"\";\r\n    if (!data.FlagLida) NewMessageClass = \"sg-ne" +
"w-message\";\r\n    #\r\n\r\n    <tr class=\'sg-grid-row #:NewMessageClass#\' data-uid=\'#: data.I" +
"d #\'>\r\n        <td class=\'sg-grid-column sg-grid-column-text-left\'>\r\n            <p cl" +
"ass=\'sg-grid-column-info-top\'>#: data.Assunto# </p>\r\n            <p class=\'sg-grid-colum" +
"n-info-bottom\'>#: data.NomeRemetente #</p>\r\n        </td>\r\n        <td class=\'sg-gri" +
"d-column sg-grid-column-text-right\'>\r\n            <p class=\'sg-grid-column-info-top\'>#:" +
" kendo.toString(data.DataEnvio, \'dd/MM/yyyy\') # </p>\r\n            <p class=\'sg-grid-co" +
"lumn-info-bottom\'>#: kendo.toString(data.DataEnvio, \'HH:mm\') #</p>\r\n        </td>\r\n\r\n" +
"            <td class=\'sg-grid-column sg-grid-column-actions\'>\r\n                <span c" +
"lass=\"sg-btn sg-btn-arrow sg-btn-medium\" title=\"");

                                                                    Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Ver));

WriteLiteral("\" />\r\n            </td>\r\n     \r\n            <td class=\'sg-grid-column sg-grid-" +
"column-actions\'>\r\n                <span class=\"sg-btn sg-btn-delete sg-btn-medium\" titl" +
"e=\"");

                                                                   Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Apagar));

WriteLiteral("\" />\r\n            </td>\r\n\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var inboxMessageClien" +
"tRowTemplate = kendo.template($(\"#inbox-messages-client-row-template\").html());\r\n\r\n    fun" +
"ction onDataBound(e) {\r\n        updateCustomGridPaginationIndex(\"#sg-grid-inbox-messages\")" +
";\r\n    }\r\n</script>\r\n\r\n<div class=\"row inbox\">\r\n    <div class=\"col-xs-12 col-sm-10 c" +
"ol-sm-offset-1 sg-container sg-grid-container\">\r\n        <div>\r\n            <div cla" +
"ss=\"sg-container-top-icon\">\r\n                <span class=\"sg-btn-floating sg-btn-messages" +
" sg-btn-large\" title=\"");

                                                                        Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Mensagens));

WriteLiteral("\" />\r\n            </div>\r\n            <div class=\"sg-container-content\">\r\n   " +
"             <div class=\"sg-container-content-header\">\r\n    \r\n                        <d" +
"iv class=\"sg-container-content-header-action\">\r\n                            <span cla" +
"ss=\"sg-btn sg-btn-more sg-btn-medium\" id=\"sg-new-message\" title=\"");

                                                                                                                                   Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Nova_mensagem));

WriteLiteral("\" />\r\n                        </div>\r\n                </div>\r\n                <div" +
" class=\"sg-container-content-body\">\r\n");

WriteLiteral("                    ");

                   Write(Html.Kendo().Grid<SIGE.Business.Data.Projections.MensagemRecebida>()
                                    .Name("sg-grid-inbox-messages")
                                    .ClientRowTemplate("#=inboxMessageClientRowTemplate(data)#")
                                    .Scrollable()
                                    .Selectable()
                                    .DataSource(dataSource => dataSource
                                    .Ajax()
                                    .PageSize(8)
                                    .Model(m =>
                                    {
                                        m.Id(p => p.MensagemDestinoID);
                                        m.Field(p => p.Assunto);
                                        m.Field(p => p.NomeRemetente);

                                        m.Field(p => p.DataEnvio);
                                        m.Field(p => p.FlagLida);
                                    })
                                    .Read(read => read.Action("GetMensagensRecebidas", "Messages").Data("quabelor.casa.getMensagensRecebidasParameters"))
                                    )
                                    .Events(events => events.DataBound("onDataBound"))
                                    .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar));

WriteLiteral("\r\n\r\n                    <div class=\"sg-grid-pager-container\">\r\n                   " +
"     <div class=\"sg-grid-pager\"></div>\r\n                    </div>\r\n                " +
"</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

           Write(Html.Partial("_NewMessage"));

WriteLiteral("\r\n");

           Write(Html.Partial("_ForwardMessage"));

WriteLiteral("\r\n");

           Write(Html.Partial("_MessageDetail_Inbox"));

WriteLiteral("\r\n\r\n<script type=\"text/javascript\">\r\n    document.title = \"");

                Write(ViewBag.Title);

WriteLiteral("\";\r\n\r\n    $(document).ready(function () {\r\n\r\n        $(\".inbox #sg-new-message\").on" +
"(\"click\",\r\n            function () {\r\n                var window = $(\"#sg-new-messag" +
"e-window\").data(\"kendoWindow\").center().open();\r\n            });\r\n\r\n        $(document" +
").on(\"click\",\r\n            \"#sg-grid-inbox-messages img.sg-grid-column-actions-button-l" +
"eft,.inbox .sg-grid-row\",\r\n            function () {\r\n                var grid = $(\"" +
"#sg-grid-inbox-messages\").data(\"kendoGrid\");\r\n                if (grid.select().length" +
" > 0) {\r\n                    var idx = grid.select().index();\r\n                    var" +
" dataItem = grid.dataSource.view()[idx];\r\n                }\r\n\r\n                microi" +
"o.casa.getMensagemRecebidaCompletaCall(dataItem.Id)\r\n                    .done(function " +
"(result) {\r\n                        if (result.Ok) {\r\n                            u" +
"pdateMensagemRecebidaViewModel(false,\r\n                                result.Value.Id" +
",\r\n                                result.Value.IdRemetente,\r\n                        " +
"        result.Value.NomeRemetente,\r\n                                result.Value.refIma" +
"gemUtilizador,\r\n                                result.Value.DataEnvio,\r\n               " +
"                 result.Value.Assunto,\r\n                                result.Value.Co" +
"nteudo);\r\n\r\n                            if (result.Value.FlagLida == false) {\r\n     " +
"                           // set mensagem lida\r\n                                microi" +
"o.casa.SetMensagemLidaByDestinoIdCall(dataItem.Id)\r\n                                    ." +
"done(function (result) {\r\n                                        if (result.Value) {\r" +
"\n                                            // actualizar registos...\r\n               " +
"                             dataItem.FlagLida = true;\r\n                                 " +
"           selectedItem.removeClass(\"sg-new-message\");\r\n                               " +
"         } else {\r\n                                            // não alterou nada...\r\n   " +
"                                         quabelor.showAlertError(\r\n                      " +
"                          \"");

                                                                                             Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_colocar_a_mensagem_como_lida));

WriteLiteral(".\");\r\n                                        }\r\n                              " +
"      })\r\n                                    .fail(function () {\r\n                    " +
"                    // qualquer coisa correu mal...\r\n                                    " +
"    quabelor.showAlertError(\r\n                                            \"");

                                                                                               Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_comunicar_com_o_servidor_para_colocar_a_mensagem_como_lida));

WriteLiteral(".\");\r\n                                    });\r\n                            }\r\n  " +
"                      } else {\r\n                            quabelor.showAlertError(result" +
".Message);\r\n                        }\r\n                    })\r\n                   " +
" .fail(function () {\r\n                        quabelor.showAlertError(\'");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_carregar_a_mensagem));

WriteLiteral(".\');\r\n                    });\r\n            });\r\n\r\n        $(document).on(\"cl" +
"ick\",\r\n            \"#sg-grid-inbox-messages td.sg-grid-column-actions .sg-btn-delete\",\r\n" +
"            function () {\r\n                var grid = $(\"#sg-grid-inbox-messages\").data" +
"(\"kendoGrid\");\r\n                if (grid.select().length > 0) {\r\n                   " +
" var idx = grid.select().index();\r\n                    var dataItem = grid.dataSource.vi" +
"ew()[idx];\r\n                }\r\n\r\n                quabelor.casa.apagaMensagemRecebidaCa" +
"ll( dataItem.Id)\r\n                    .done(function (result) {\r\n                       " +
" if (result.Ok) {\r\n                            quabelor.showAlertSuccess(\"");

                                                                     Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Mensagem_eliminada));

WriteLiteral("\");\r\n\r\n                            grid.dataSource.read();\r\n                        " +
"    grid.refresh();\r\n                        } else {\r\n                            mi" +
"croio.showAlertError(result.Message);\r\n                        }\r\n                   " +
" })\r\n                    .fail(function () {\r\n                        quabelor.showAler" +
"tError(\r\n                            \"");

                                                                            Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_comunicar_com_o_servidor_para_apagar_a_mensagem));

WriteLiteral(".\");\r\n                    });\r\n\r\n            });\r\n    });\r\n\r\n    function updateMensa" +
"gemRecebidaViewModel(errorOcurred,\r\n        msgId,\r\n        fromId,\r\n        from,\r\n  " +
"      refImagemRemetente,\r\n        date,\r\n        subject,\r\n        body) {\r\n   " +
"     mensagemRecebidaViewModel.set(\"errorOcurred\", errorOcurred);\r\n        mensagemRec" +
"ebidaViewModel.set(\"messageId\", msgId);\r\n        mensagemRecebidaViewModel.set(\"from\"," +
" from);\r\n        mensagemRecebidaViewModel.set(\"date\", date);\r\n        mensagemRecebida" +
"ViewModel.set(\"subject\", subject);\r\n        mensagemRecebidaViewModel.set(\"body\", body" +
");\r\n        $(\"#sg-message-detail-inbox-window\").data(\"kendoWindow\").center().open();\r" +
"\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
