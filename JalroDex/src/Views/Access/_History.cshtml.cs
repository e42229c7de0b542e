namespace JalroDex.Views.Access
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 1 "..\..\Views\Access\_History.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Access\_History.cshtml"
    using SIGE.Business.Data2.Projections;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Access\_History.cshtml"
    using static QuabeLor.Pages.MVC.Extensions.MvcExtensions;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Access\_History.cshtml"
    using QuabeLor.Core.Enums;
    
    #line default
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Kendo.Mvc.UI;
    using JalroDex;
    using JalroDex.Enums;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Access/_History.cshtml")]
    public class _History : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _History()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Access\_History.cshtml"
            ViewBag.Title = Raw(MioResources.Strings.Valnotra_sige) + " - " + Raw(MioResources.Strings.Acessos) + " | " + Raw(MioResources.Strings.Historico);
            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Access\_History.cshtml"
            ViewBag.SelectedItemMenuTipo = MainMenuTipos.Acessos;
            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\Access\_History.cshtml"
            var IsAcessos = ViewBag.IsAcessos;
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"access-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row k-master-row\' data-uid=\'#: data.ID #\'>\r\n        <td class=\'sg-grid-column sg-grid-column-image\'>\r\n            # if(data.Permitido == ");

            
            #line 53 "..\..\Views\Access\_History.cshtml"
                 Write(0);

            
            #line default
            #line hidden
WriteLiteral(@") { #
            # if(data.Tipo == 1) { #
            <span class=""sg-btn sg-btn-chevron-in-no-background sg-btn-medium"" title=""");

            
            #line 55 "..\..\Views\Access\_History.cshtml"
                                                                                     Write(Raw(MioResources.Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n            #} else {#\r\n            <span class=\"sg-btn sg-btn-chevro" +
"n-out-no-background sg-btn-medium\" title=\"");

            
            #line 57 "..\..\Views\Access\_History.cshtml"
                                                                                      Write(Raw(MioResources.Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n            #}#\r\n            #} else {#\r\n            <span class=\"sg-btn" +
" sg-btn-denied-no-background sg-btn-medium\" title=\"");

            
            #line 60 "..\..\Views\Access\_History.cshtml"
                                                                                     Write(Raw(MioResources.Strings.Negado));

            
            #line default
            #line hidden
WriteLiteral(@""" />
            #}#
        </td>
        <td class='sg-grid-column sg-grid-column-text-left'>
            <p class='sg-grid-column-info-top'>
                # switch(data.Tipo) {
                case ");

            
            #line 65 "..\..\Views\Access\_History.cshtml"
                 Write((int)AcessoTipos.Entrada);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");

WriteLiteral("                ");

            
            #line 66 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral(@"
                # if(data.Permitido == ");

            
            #line 67 "..\..\Views\Access\_History.cshtml"
                 Write(0);

            
            #line default
            #line hidden
WriteLiteral(") { #\r\n\r\n                #} else {#\r\n                - #:Motivo #\r\n       " +
"         #}#\r\n                # break; #\r\n                # case ");

            
            #line 72 "..\..\Views\Access\_History.cshtml"
                 Write((int)AcessoTipos.Saida);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");

WriteLiteral("                ");

            
            #line 73 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral(@"
                # if(data.Permitido == ");

            
            #line 74 "..\..\Views\Access\_History.cshtml"
                 Write(0);

            
            #line default
            #line hidden
WriteLiteral(@") { #

                #} else {#
                - (#:Motivo #)
                #}#
                # break; #
                # case ");

            
            #line 81 "..\..\Views\Access\_History.cshtml"
                 Write((int)AcessoTipos.ERRO_DID_NOT_ENTER);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");

WriteLiteral("                ");

            
            #line 82 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Nao_entrou));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # case ");

            
            #line 84 "..\..\Views\Access\_History.cshtml"
                 Write((int)AcessoTipos.ERRO_DID_NOT_EXIT);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");

WriteLiteral("                ");

            
            #line 85 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Nao_saiu));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # case ");

            
            #line 87 "..\..\Views\Access\_History.cshtml"
                 Write((int)AcessoTipos.ERRO_IDENTIFICACAO);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");

WriteLiteral("                ");

            
            #line 88 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Identificacao));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # case ");

            
            #line 90 "..\..\Views\Access\_History.cshtml"
                 Write((int)AcessoTipos.ERRO_AOPEN);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");

WriteLiteral("                ");

            
            #line 91 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Indefinido));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # default: #\r\n");

WriteLiteral("                ");

            
            #line 94 "..\..\Views\Access\_History.cshtml"
           Write(Raw(MioResources.Strings.Alternar));

            
            #line default
            #line hidden
WriteLiteral(@"
                # break; #
                # } #
            </p>

            <p class='sg-grid-column-info-bottom'><span class='sg-grid-column-info-bottom-span'>#: data.PontoAcesso #</span></p>
            <p class='sg-grid-column-info-top hidden-sm hidden-md hidden-lg hidden-xl'>#: data.Local # </p>
            <p class='sg-grid-column-info-bottom hidden-sm hidden-md hidden-lg hidden-xl'><span class='padding-right'>#: kendo.toString(data.Data, 'dd/MM/yyyy') #</span> #: kendo.toString(data.Data, 'HH:mm') #</p>
        </td>
        <td class='sg-grid-column sg-grid-column-text-right hidden-xs'>
            <p class='sg-grid-column-info-top'>#: data.Local # </p>
            <p class='sg-grid-column-info-bottom'><span class='padding-right'>#: kendo.toString(data.Data, 'dd/MM/yyyy') #</span> #: kendo.toString(data.Data, 'HH:mm') #</p>
        </td>

        <td class='sg-grid-column sg-grid-column-actions k-hierarchy-cell'>
            # if(data.Obs!=null && data.Obs.length>0) { #
            <a class='k-icon k-plus' title=""");

            
            #line 111 "..\..\Views\Access\_History.cshtml"
                                      Write(Raw(MioResources.Strings.Observacoes));

            
            #line default
            #line hidden
WriteLiteral("\"></a>\r\n            # } #\r\n        </td>\r\n    </tr>\r\n</script>\r\n<script" +
">\r\n    var accessClientRowTemplate = kendo.template($(\"#access-client-row-templ" +
"ate\").html());\r\n\r\n    function onDataBound(e) {\r\n        updateCustomGridPagin" +
"ationIndex(\"#sg-grid-access\");\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-accesses sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4028), Tuple.Create("\"", 4058)
            
            #line 127 "..\..\Views\Access\_History.cshtml"
, Tuple.Create(Tuple.Create("", 4036), Tuple.Create<System.Object, System.Int32>(Raw(MioResources.Strings.Acessos)
            
            #line default
            #line hidden
, 4036), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

            
            #line 131 "..\..\Views\Access\_History.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 131 "..\..\Views\Access\_History.cshtml"
                     if (IsAcessos)
                    {
            
            #line default
            #line hidden
            
            #line 133 "..\..\Views\Access\_History.cshtml"
                   Write(Html.Kendo().Grid<AcessoInfo>()
                    .Name("sg-grid-access")
                    .ClientRowTemplate("#=accessClientRowTemplate(data)#")
                    .ClientDetailTemplateId("sg-grid-access-details-template")
                    .Scrollable()
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(8)
                        .Model(m => {
                            m.Id(p => p.ID);
                            m.Field(p => p.Permitido);
                            m.Field(p => p.Tipo);
                            m.Field(p => p.Local);
                            m.Field(p => p.PontoAcesso);
                            m.Field(p => p.Data);
                            m.Field(p => p.Obs);
                        })
                        .Read(read => read.Action("GetHistoryByUtilizador", "Access").Data("quabelor.casa.getAcessosParameters")))
                        .Events(events => events.DataBound("onDataBound"))
                        .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 155 "..\..\Views\Access\_History.cshtml"
                    }
                    else
                    {

            
            #line default
            #line hidden
            
            #line 157 "..\..\Views\Access\_History.cshtml"
                   Write(Html.Kendo().Grid<AcessoInfo>()
                    .Name("sg-grid-access")
                    .ClientRowTemplate("#=accessClientRowTemplate(data)#")
                    .ClientDetailTemplateId("sg-grid-access-details-template")
                    .Scrollable()
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(8)
                        .Model(m => {
                            m.Id(p => p.ID);
                            m.Field(p => p.Permitido);
                            m.Field(p => p.Tipo);
                            m.Field(p => p.Local);
                            m.Field(p => p.PontoAcesso);
                            m.Field(p => p.Data);
                            m.Field(p => p.Obs);
                        })
                        .Read(read => read.Action("GetEventosByUtilizador", "Assiduidade")))
                        .Events(events => events.DataBound("onDataBound"))
                        .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 178 "..\..\Views\Access\_History.cshtml"
                    }
            
            #line default
            #line hidden
WriteLiteral(@"                    <div class=""sg-grid-pager-container sg-grid-pager-container"">
                        <div class=""sg-grid-pager""></div>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>

<script id=""sg-grid-access-details-template"" type=""text/kendo-tmpl"">
    <table class=""table sg-grid-access-details"">
        <thead>
            <tr>
                <th>");

            
            #line 189 "..\..\Views\Access\_History.cshtml"
               Write(Raw(MioResources.Strings.Observacoes));

            
            #line default
            #line hidden
WriteLiteral(@"</th>
            </tr>
        </thead>
        <tbody>
            <tr>
                <td>
                    #: data.Obs #
                </td>
            </tr>
        </tbody>
    </table>
</script>
");

        }
    }
}
#pragma warning restore 1591
