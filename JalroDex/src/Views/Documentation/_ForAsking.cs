#pragma warning disable 1591

namespace JalroDex.Views.Documentation
{
    #line 1 "..\..\Views\Documentation\_ForAsking.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden

    #line 2 "..\..\Views\Documentation\_ForAsking.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Documentation\_ForAsking.cshtml"
    using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Documentation\_ForAsking.cshtml"
    using SIGE.Business.Data2.Projections;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Documentation\_ForAsking.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Documentation/_ForAsking.cshtml")]
    public class _ForAsking : System.Web.Mvc.WebViewPage<dynamic>
    {
#line hidden

        public _ForAsking()
        {
        }

        #line 19 "..\..\Views\Documentation\_ForAsking.cshtml"
public override void Execute()
{
	
	
	#line default
	#line hidden
	
	#line 21 "..\..\Views\Documentation\_ForAsking.cshtml"
	ViewBag.Title = MioResources.Strings.Valnotra_sige + " - " + MioResources.Strings.Documentacao + " | " + MioResources.Strings.Por_pedir;

	
	#line default
	#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"forasking-documents-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row\' data-uid=\'#: data.ID #\'>\r\n        <td class=\'sg-grid-co" +
"lumn sg-grid-column-text-left\'>\r\n            <p class=\'sg-grid-column-info-to" +
"p\'>#: data.Nome# </p>\r\n        </td>\r\n        <td class=\'sg-grid-column sg-g" +
"rid-column-text-left\'>\r\n            <p class=\'sg-grid-column-info-top\'>#: kendo" +
".toString(data.Preco,\'c\')# </p>\r\n        </td>\r\n        <td class=\'sg-grid-co" +
"lumn sg-grid-column-actions\'>\r\n            <img src=\'");

            
            #line 37 "..\..\Views\Documentation\_ForAsking.cshtml"
                Write(DOLicenca.IsValnotra() ? "../Content/icons/Business/download_business.svg" : "../Content/icons/portal/Novos/download_portal.svg");

            
            #line default
            #line hidden

WriteLiteral("\' title=\'");

            
            #line 37 "..\..\Views\Documentation\_ForAsking.cshtml"
                                                                                                                                                                   Write(MvcExtensions.Raw(MioResources.Strings.EfetuarPedido));

            
            #line default
            #line hidden

WriteLiteral("\' onclick=\'download(#:data.ID#)\' class=\'sg-button sg-grid-column-actions-butto" +
"n-left\' />\r\n        </td>\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var forask" +
"ingDocumentClientRowTemplate = kendo.template($(\"#forasking-documents-client-" +
"row-template\").html());\r\n\r\n    function onDataBound(e) {\r\n        updateCus" +
"tomGridPaginationIndex(\"#sg-grid-forasking-documents\");\r\n    }\r\n\r\n    funct" +
"ion extraDataDocumentationReady() {\r\n        return {\r\n            estado: ");

            
            #line 56 "..\..\Views\Documentation\_ForAsking.cshtml"
               Write((int)SIGE.Business.Data.DOPedidoConsulta.Estado.AguardarProcessamento);

            
            #line default
            #line hidden

WriteLiteral(@"
            }
    }
</script>

<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container" +
"\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-documents sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1583), Tuple.Create("\"", 1618)
, Tuple.Create(Tuple.Create("", 1591), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Documentacao)
, 1591), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 72 "..\..\Views\Documentation\_ForAsking.cshtml"
               Write(Html.Kendo().Grid<RequisicaoViewModel>()
                    .Name("sg-grid-forasking-documents")
                    .ClientRowTemplate("#=foraskingDocumentClientRowTemplate(data)#")
                    .Scrollable()
                    .DataSource(dataSource =>
                    dataSource.Ajax().PageSize(8)
                    .Model(m =>
                    {
                        m.Id(p => p.ID);
                        m.Field(p => p.Nome);
                        m.Field(p => p.Preco);
                    }).Read(read => read.Action("GetDocumentos", "Documentation").Data("extraDataDocumentationReady")))
                    .Events(events => events.DataBound("onDataBound"))
                    .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar));
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" class=\"sg-grid-pager-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>" +
"\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    document.title = \"");

            
            #line 95 "..\..\Views\Documentation\_ForAsking.cshtml"
                Write(ViewBag.Title);

            
            #line default
            #line hidden

WriteLiteral(@""";

    function download(docid) {
        var dataToSend = {
            'reqId': docid
        };

        quabelor.ajax.simpleCall(""");

            
            #line 102 "..\..\Views\Documentation\_ForAsking.cshtml"
                           Write(Url.Action("PedirDocumento", "Documentation"));

            
            #line default
            #line hidden

WriteLiteral("\", dataToSend, { type: \"POST\" }, false)\r\n            .done(function(result) {" +
"\r\n                if (result.Ok) {\r\n                    window.location.hr" +
"ef = \"");

            
            #line 105 "..\..\Views\Documentation\_ForAsking.cshtml"
                       Write(Url.Action("Index", "Documentation"));

            
            #line default
            #line hidden

WriteLiteral("\";\r\n                } else {\r\n                    quabelor.showAlertError" +
"(result.Message);\r\n                }\r\n            });\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
