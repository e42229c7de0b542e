namespace JalroDex.Views.Transactions
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Xml.Linq;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Routing;
    using Kendo.Mvc;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Extensions;
    using SIGE.Business.Data.Projections;
    using SIGE.Business.Enums;
    using JalroDex.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Transactions/_Transaction.cshtml")]
    public class _Transaction : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Transaction()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Transactions\_Transaction.cshtml"
  
    var TipoConta = (UtilizadorContaTipos)ViewBag.TipoConta;
    ViewBag.Title = CalteviaResources.Strings.Valnotra_sige.Raw() + " - " + CalteviaResources.Strings.Movimentos.Raw() + " | " + TipoConta.ToString();

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"transactions-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row k-master-row row\' data-uid=\'#: data.ID #\'>\r\n        <td" +
" class=\'sg-grid-column sg-grid-column-text-left\'>\r\n            <p class=\'sg-gr" +
"id-column-info-top\'>#: data.Descricao # </p>\r\n            <p class=\'sg-grid-co" +
"lumn-info-bottom\'>\r\n                #: kendo.toString(data.Data, \'dd/MM/yyyy" +
"\') #\r\n                <span class=\'text-uppercase padding-left\'>#: kendo.to" +
"String(data.Data, \'HH:mm\') #</span>\r\n            </p>\r\n            <p clas" +
"s=\'sg-grid-column-info-top\'>#: data.Posto!=null?\'");

            
            #line 15 "..\..\Views\Transactions\_Transaction.cshtml"
                              Write(CalteviaResources.Strings.Posto);

            
            #line default
            #line hidden
WriteLiteral(": \' + data.Posto:\'\' #</p>\r\n        </td>\r\n\r\n        <td class=\'sg-grid-c" +
"olumn sg-grid-column-text-right width-45-percent\'>\r\n            <p class=\'s" +
"g-grid-column-info-top\'>\r\n                # if ( data.PorPagar ) { #\r\n     " +
"                   <span class=\'text-uppercase\' style= \"font-size: xx-small" +
"; background-color: orangered; padding: 3px; margin-right: 25px; border-radiu" +
"s: 4px;\">POR PAGAR </span>\r\n                # } #\r\n                #: kend" +
"o.toString(data.Total, \'C\') #\r\n            </p>\r\n\r\n            # if ( data" +
".TipoConta != ");

            
            #line 26 "..\..\Views\Transactions\_Transaction.cshtml"
                      Write((int)UtilizadorContaTipos.CasaDoColaborador);

            
            #line default
            #line hidden
WriteLiteral(" && data.TipoConta != ");

            
            #line 26 "..\..\Views\Transactions\_Transaction.cshtml"
                                                                        Write((int)UtilizadorContaTipos.CasaConvidados);

            
            #line default
            #line hidden
WriteLiteral("\r\n            && data.TipoConta != ");

            
            #line 27 "..\..\Views\Transactions\_Transaction.cshtml"
                      Write((int)UtilizadorContaTipos.CasaAlunos);

            
            #line default
            #line hidden
WriteLiteral(") { #\r\n                <p class=\'sg-grid-column-info-bottom\'>\r\n                " +
"    <span class=\'text-uppercase hidden-xs padding-right\'>");

            
            #line 29 "..\..\Views\Transactions\_Transaction.cshtml"
                                                                  Write(CalteviaResources.Strings.Saldo);

            
            #line default
            #line hidden
WriteLiteral(" </span>#: kendo.toString(data.Saldo, \'C\') #\r\n                </p>\r\n   " +
"         # } #\r\n\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-" +
"column-actions\'>\r\n        # if (data.DownloadPDF) { #\r\n            <span cl" +
"ass=\"sg-btn sg-btn-download sg-btn-medium\" title=\"");

            
            #line 35 "..\..\Views\Transactions\_Transaction.cshtml"
                                                          Write(CalteviaResources.Strings.Download.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" onclick=\"download(#: data.refDocumento #, #: data.refEntidade #)\" />\r\n    " +
"        # } #\r\n        </td>\r\n        <td class=\'sg-grid-column sg-grid-col" +
"umn-actions k-hierarchy-cell\'>\r\n            <a class=\'k-icon k-plus\' title=\"");

            
            #line 38 "..\..\Views\Transactions\_Transaction.cshtml"
                                                 Write(CalteviaResources.Strings.Detalhes.Raw());

            
            #line default
            #line hidden
WriteLiteral("\"></a>\r\n        </td>\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var transacti" +
"onClientRowTemplate = kendo.template($(\"#transactions-client-row-template\")" +
".html());\r\n\r\n    function onDataBound(e) {\r\n        updateCustomGridPaginat" +
"ionIndex(\"#sg-grid-transactions-");

            
            #line 47 "..\..\Views\Transactions\_Transaction.cshtml"
                                                           Write((int)TipoConta);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n    }\r\n\r\n    function updateSaldo() {\r\n        var $saldoValue = $" +
"(\"#saldo-conta-");

            
            #line 51 "..\..\Views\Transactions\_Transaction.cshtml"
                               Write(TipoConta);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\r\n        quabelor.casa.getSaldoCall(");

            
            #line 53 "..\..\Views\Transactions\_Transaction.cshtml"
                             Write((int)TipoConta);

            
            #line default
            #line hidden
WriteLiteral(@").done(function(result) {
            if (result.Ok) {
                if (result.Value) {
                    if (result.Value < 0) {
                        $saldoValue.html(""");

            
            #line 57 "..\..\Views\Transactions\_Transaction.cshtml"
                                   Write(CalteviaResources.Strings.Saldo_Atual.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" + \" -\" + kendo.toString(Math.abs(result.Value), \'C\'));\r\n                    " +
"} else {\r\n                        $saldoValue.html(\"");

            
            #line 59 "..\..\Views\Transactions\_Transaction.cshtml"
                                   Write(CalteviaResources.Strings.Saldo_Atual.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" + kendo.toString(result.Value, \'C\'));\r\n                    }\r\n            " +
"    }\r\n                //else {\r\n                //    $saldoValue.html(\"");

            
            #line 62 "..\..\Views\Transactions\_Transaction.cshtml"
                                             Write(CalteviaResources.Strings.Saldo_Atual.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" + kendo.toString(Math.abs(result.Value), \'c\'));\r\n                //}\r\n    " +
"        }\r\n        });\r\n    }\r\n</script>\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"" +
"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-transactions sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3541), Tuple.Create("\"", 3574)
, Tuple.Create(Tuple.Create("", 3549), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalteviaResources.Strings.Movimentos)
, 3549), false)
);

WriteLiteral("></span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-header\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-container-content-header-info\"");

WriteLiteral(" style=\"width:auto !important;\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3812), Tuple.Create("\"", 3839)
, Tuple.Create(Tuple.Create("", 3817), Tuple.Create("saldo-conta-", 3817), true)
, Tuple.Create(Tuple.Create("", 3829), Tuple.Create<System.Object, System.Int32>(TipoConta
, 3829), false)
);

WriteLiteral(">\r\n                            &nbsp;\r\n                        </div>\r\n      " +
"          </div>\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 103 "..\..\Views\Transactions\_Transaction.cshtml"
               Write(Html.Kendo().Grid<TransactionInfo>()
                    .Name("sg-grid-transactions-" + (int)TipoConta)
                    .ClientRowTemplate("#=transactionClientRowTemplate(data)#")
                    .ClientDetailTemplateId("sg-grid-transactions-details-template")
                    .Scrollable()
                    .DataSource(dataSource => dataSource
                        .Ajax()
                        .PageSize(7)
                        .Sort(sort => {
                            sort.Add("Data").Descending();
                            sort.Add("ID").Descending();
                        })
                        .Model(m =>
                        {
                            m.Id(p => p.ID);
                            m.Field(p => p.Descricao);
                            m.Field(p => p.Data);
                            m.Field(p => p.Posto);
                            m.Field(p => p.Total);
                            m.Field(p => p.Saldo);
                        })
                        .Read(read => read.Action("GetDocumentosByConta", "Transactions", new { TipoConta })))
                            .Events(events => events.DataBound("onDataBound"))
                            .NoRecords(CalteviaResources.Strings.Sem_informacao_para_apresentar));
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" class=\"sg-grid-pager-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </" +
"div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" id=\"sg-grid-transactions-details-template\"");

WriteLiteral(" type=\"text/kendo-tmpl\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 138 "..\..\Views\Transactions\_Transaction.cshtml"
Write(Html.Kendo().Grid<DocDetails>()
        .Name("sg-grid-transaction-#=ID#")
        .Scrollable()
        .Columns(columns =>
            {
                columns.Bound(o => o.Descricao).Title("Descrição").Width("80%");
                columns.Bound(o => o.Quantidade).Width("10%"); 
                columns.Currency(o => o.PrecoTotal).Title("Valor").Width("10%"); 
            })

        .DataSource(dataSource => dataSource
            .Ajax()
            .PageSize(100)
            .Read(read => read.Action("_NormalDetails_Read", "Transactions", new { documentoId = "#=refDocumento#", entidadeId = "#=refEntidade#"})))

    .ToClientTemplate());
            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(document).ready(function() {\r\n        updateSaldo();\r\n    });\r\n\r\n    func" +
"tion download(docid, entidadeid) {\r\n        window.location = \"");

            
            #line 157 "..\..\Views\Transactions\_Transaction.cshtml"
                    Write(Url.Action("DocumentEntidadeToPDF", "Transactions"));

            
            #line default
            #line hidden
WriteLiteral("?id=\" + docid + \"&entidideid=\" + entidadeid;\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
