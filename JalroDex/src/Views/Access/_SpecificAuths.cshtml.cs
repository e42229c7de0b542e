namespace JalroDex.Views.Access
{
using System;
using System.Data;
using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
using SIGE.Business;
    using SIGE.Business.Apps;
    using SIGE.Business.Data;
    using SIGE.Business.Data2;
    using SIGE.Business.Enums;
    using SIGE.Business.Exceptions;
    using SIGE.Business.Logica;
    using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Logica.Documentos;
using SIGE.Business.ViewModels;
    using QuabeLor.Core.DataObjects;
    using QuabeLor.Core.Models;
    using QuabeLor.Pages;
    using QuabeLor.Pages.MVC.Extensions;
    using MioResources;
    using JalroDex;
    using JalroDex.Controllers;
    using JalroDex.Enums;
    using JalroDex.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Access/_SpecificAuths.cshtml")]
    public class _SpecificAuths : System.Web.Mvc.WebViewPage<System.Object>
    {
        
        public _SpecificAuths()
        {
        }
        public override void Execute()
        {
    ViewBag.Title = MvcExtensions.Raw(MioResources.Strings.Valnotra_sige) + " - " + MvcExtensions.Raw(MioResources.Strings.Acessos) + " | " + MvcExtensions.Raw(MioResources.Strings.AutorizacaoEspecifica);
    ViewBag.SelectedItemMenuTipo = MainMenuTipos.Acessos;

    var acc = SIGE.Business.Apps.App.Operador as PortalUserInfo;
    IPerson person = null;
    long userId;
    if (acc.IsCliente())
    {
        userId = acc.UserId;
        person = SIGE.Business.Apps.App.DB2.FindByKey<DOTerceiro>(userId, true);
    }
    else
    {
        userId = acc.AccountSelected;
        person = SIGE.Business.Apps.App.DB2.FindByKey<DOUtilizador>(userId, true);
    }

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"specific-auth-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    # var editableClass = \"\";\r\n    var pic_prefix = \"cannot_\";\r\n    ");

WriteLiteral("\r\n    if (!data.IsReadOnly) {\r\n    editableClass = \"sg-editable-auth\";\r\n    pic_prefix = \"\";\r\n    }\r\n    #" +
"\r\n\r\n    <tr class=\'sg-grid-row\' data-uid=\'#: data.UtilizadorSaidaAutorizadaID #\'>\r\n" +
"        <td class=\'sg-grid-column sg-grid-column-text-left\'>\r\n            " +
"<p class=\'sg-grid-column-info-top\'>#: data.Obs # </p>\r\n            <p class=" +
"\'sg-grid-column-info-bottom\'>");

WriteLiteral("</p>\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-column-text-" +
"right\'>\r\n            <p class=\'sg-grid-column-info-top\'>#: kendo.toString(data" +
".Dia, \'dd/MM/yyyy\') # </p>\r\n            <p class=\'sg-grid-column-info-bottom\'>" +
"#: kendo.toString(data.HoraInicio, \'HH:mm\') # às #: kendo.toString(data.HoraF" +
"im, \'HH:mm\') #</p>\r\n        </td>\r\n");

         if (!acc.IsUtilizador())
         {
WriteLiteral("            <td");

WriteLiteral(" class=\'sg-grid-column sg-grid-column-actions\'");

WriteLiteral(">\r\n                <img");

WriteLiteral(" src=\'../Content/icons/#:pic_prefix#editar_portal_sige.svg\'");

WriteAttribute("title", Tuple.Create(" title=\'", 1833), Tuple.Create("\'", 1856)
, Tuple.Create(Tuple.Create("", 1841), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Editar
, 1841), false)
);

WriteLiteral(" class=\'sg-button sg-grid-column-actions-button-left #:editableClass#\'");

WriteLiteral(" />\r\n            </td>\r\n");

WriteLiteral("            <td");

WriteLiteral(" class=\'sg-grid-column sg-grid-column-actions\'");

WriteLiteral(">\r\n                <img");

WriteLiteral(" src=\'../Content/icons/#:pic_prefix#lixo_portal_sige.svg\'");

WriteAttribute("title", Tuple.Create(" title=\'", 2092), Tuple.Create("\'", 2115)
, Tuple.Create(Tuple.Create("", 2100), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Apagar
, 2100), false)
);

WriteLiteral(" class=\'sg-button sg-grid-column-actions-button-right #:editableClass#\'");

WriteLiteral(" />\r\n            </td>\r\n");

         }
        
WriteLiteral("    </tr>\r\n</script>\r\n\r\n<script>\r\n    var specificAuthClientRowTemplate = kendo.t" +
"emplate($(\"#specific-auth-client-row-template\").html());\r\n\r\n    function onData" +
"Bound() {\r\n        updateCustomGridPaginationIndex(\"#sg-grid-specific-auth\"" +
");\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-accesses sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2724), Tuple.Create("\"", 2754)
, Tuple.Create(Tuple.Create("", 2732), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Acessos)
, 2732), false)
);

WriteLiteral("/>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n");

                 if (acc.AccountType == AuthenticationTypes.Cliente || acc.AccountType == AuthenticationTypes.Utilizador)
                {
                    
WriteLiteral("                    <div");

WriteLiteral(" class=\"sg-container-content-header\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-container-content-header-action\"");

WriteLiteral(">\r\n                            <img");

WriteAttribute("src", Tuple.Create(" src=\"", 3141), Tuple.Create("\"", 3183)
, Tuple.Create(Tuple.Create("", 3147), Tuple.Create<System.Object, System.Int32>(Href("~/Content/icons/mais_portal_sige.svg")
, 3147), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3184), Tuple.Create("\"", 3216)
, Tuple.Create(Tuple.Create("", 3192), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.NovaAutorizacao
, 3192), false)
);

WriteLiteral(" class=\"sg-button sg-container-content-header-action-button\"");

WriteLiteral(" id=\"sg-new-auth\"");

WriteLiteral("/>\r\n                        </div>\r\n                    </div>\r\n");

                }
                
WriteLiteral("                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

               Write(Html.Kendo().Grid<SpecificAuthModel>()
                        .Name("sg-grid-specific-auth")
                        .ClientRowTemplate("#=specificAuthClientRowTemplate(data)#")
                        .Scrollable()
                        .Selectable()
                        .DataSource(dataSource => dataSource.Ajax()
                            .Sort(s => s.Add("DataInicio").Descending())
                            .PageSize(8)
                            .Model(m =>
                                   {
                                       m.Id(p => p.UtilizadorSaidaAutorizadaID);
                                       m.Field(p => p.Dia);
                                       m.Field(p => p.HoraInicio);
                                       m.Field(p => p.HoraFim);
                                       m.Field(p => p.Obs);
                                   })
                            .Read(read =>
                                  read.Action("GetSpecificAuthsByUtilizador", "Access").Data("quabelor.casa.getAcessosParameters"))
                        )
                            .Events(events => events.DataBound("onDataBound"))
                            .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar));

WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" class=\"sg-grid-pager-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </d" +
"iv>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

Write(Html.Partial("_NewAuth", new SpecificAuthModel()));

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    document.title = \"");

                Write(ViewBag.Title);

WriteLiteral("\";\r\n\r\n    $(document).ready(function() {\r\n\r\n        $(\"#sg-new-auth\").on(\"cl" +
"ick\",\r\n            function() {\r\n                var window = $(\"#sg-new-speci" +
"fic-auth-window\").data(\"kendoWindow\").center().open();\r\n            });\r\n\r" +
"\n        $(document).on(\"click\",\r\n            \"#sg-grid-specific-auth img.sg-g" +
"rid-column-actions-button-left.sg-editable-auth\",\r\n            function() {\r" +
"\n                var grid = $(\"#sg-grid-specific-auth\").data(\"kendoGrid\");\r\n " +
"               if (grid.select().length > 0) {\r\n                    var idx = " +
"grid.select().index();\r\n                    var dataItem = grid.dataSource.vi" +
"ew()[idx];\r\n                }\r\n\r\n                quabelor.casa.getSpecificAuth" +
"Call(quabelor.casa.accountSelected(), dataItem.UtilizadorSaidaAutorizadaID)\r\n   " +
"                 .done(function(result) {\r\n                        if (resul" +
"t.Ok) {\r\n                            updateAuthForm(result.Value.UtilizadorSaid" +
"aAutorizadaID,\r\n                                result.Value.Dia,\r\n            " +
"                    result.Value.HoraInicio,\r\n                                re" +
"sult.Value.HoraFim,\r\n                                result.Value.Obs);\r\n      " +
"                      $(\"#sg-new-specific-auth-window\").data(\"kendoWindow\").cen" +
"ter().open();\r\n                        } else {\r\n                            mic" +
"roio.showAlertError(result.Message);\r\n                        }\r\n             " +
"       })\r\n                    .fail(function() {\r\n                        mic" +
"roio.showAlertError(\'");

                                          Write(MvcExtensions.Raw(MioResources.Strings.AutorizacaoNaoEncontrada));

WriteLiteral(".\');\r\n                    });\r\n            });\r\n\r\n        $(document).on(" +
"\"click\",\r\n            \"#sg-grid-specific-auth img.sg-grid-column-actions-butto" +
"n-right.sg-editable-auth\",\r\n            function() {\r\n                var gr" +
"id = $(\"#sg-grid-specific-auth\").data(\"kendoGrid\");\r\n                if (grid" +
".select().length > 0) {\r\n                    var idx = grid.select().index();" +
"\r\n                    var dataItem = grid.dataSource.view()[idx];\r\n         " +
"       }\r\n\r\n                quabelor.widget.showConfirmAlert(\"");

                                             Write(MioResources.Strings.Tem_a_cetrteza_que_pretende_eliminar_o_item);

WriteLiteral("?\",\r\n                    function() {\r\n                        quabelor" +
".casa.removeSpecificAuthCall(\r\n                                dataItem.Utiliz" +
"adorSaidaAutorizadaID)\r\n                            .done(function(result) {" +
"\r\n                                if (result.Ok) {\r\n                         " +
"           quabelor.showAlertSuccess(\"");

                                                         Write(MvcExtensions.Raw(MioResources.Strings.AutorizacaoApagada));

WriteLiteral("\");\r\n                                    quabelor.casa.refreshSpecificAuthGrid();\r" +
"\n                                } else {\r\n                                   " +
" quabelor.showAlertError(result.Message);\r\n                                }\r\n" +
"                            })\r\n                            .fail(function() {\r" +
"\n                                quabelor.showAlertError(\"");

                                                     Write(MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_comunicar_com_o_servidor));

WriteLiteral(".\");\r\n                            });\r\n\r\n                    },\r\n          " +
"          function() {\r\n                        console.log(\"Canceled\");\r\n   " +
"                 });\r\n\r\n            });\r\n    });\r\n\r\n    function updateAuthForm" +
"(id, dia, hora1, hora2, obs) {\r\n        $(\"#Dia\").data(\"kendoDatePicker\").val" +
"ue(dia);\r\n        $(\"#HoraInicio\").data(\"kendoTimePicker\").value(hora1);\r\n   " +
"     $(\"#HoraFim\").data(\"kendoTimePicker\").value(hora2);\r\n        $(\"#Obs\").v" +
"al(obs);\r\n        $(\"#UtilizadorSaidaAutorizadaID\").val(id);\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
