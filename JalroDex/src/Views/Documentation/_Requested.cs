#pragma warning disable 1591

namespace JalroDex.Views.Documentation
{
    #line 1 "..\..\Views\Documentation\_Requested.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden

    #line 2 "..\..\Views\Documentation\_Requested.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Documentation\_Requested.cshtml"
    using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Documentation\_Requested.cshtml"
    using SIGE.Business.Data2.Projections;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Documentation\_Requested.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Documentation/_Requested.cshtml")]
    public class _Requested : System.Web.Mvc.WebViewPage<dynamic>
    {
#line hidden

        public _Requested()
        {
        }

        #line 18 "..\..\Views\Documentation\_Requested.cshtml"
public override void Execute()
{
	
	
	#line default
	#line hidden
	
	#line 20 "..\..\Views\Documentation\_Requested.cshtml"
	ViewBag.Title = MvcExtensions.Raw(MioResources.Strings.Valnotra_sige) + " - " + MvcExtensions.Raw(MioResources.Strings.Documentacao) + " | " + MvcExtensions.Raw(MioResources.Strings.Solicitados);

	
	#line default
	#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"requested-documents-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row\' data-uid=\'#: data.ID #\'>\r\n        <td class=\'sg-grid-co" +
"lumn sg-grid-column-text-left\'>\r\n            <p class=\'sg-grid-column-info-to" +
"p\'>#: data.Nome# </p>\r\n        </td>\r\n        <td class=\'sg-grid-column sg-g" +
"rid-column-text-right\'>\r\n            <p class=\'sg-grid-column-info-top\'>#:\'");

            
            #line 33 "..\..\Views\Documentation\_Requested.cshtml"
                                Write(MvcExtensions.Raw(MioResources.Strings.DataPedido));

            
            #line default
            #line hidden

WriteLiteral(" \' + kendo.toString(data.DataPedido, \'dd/MM/yyyy\') # </p>\r\n            <p" +
" class=\'sg-grid-column-info-bottom\'>#:\'");

            
            #line 34 "..\..\Views\Documentation\_Requested.cshtml"
                                             Write(MvcExtensions.Raw(MioResources.Strings.DataPrevistaEntrega));

            
            #line default
            #line hidden

WriteLiteral(" \' + kendo.toString(data.DataPrevista , \'dd/MM/yyyy\') # </p>\r\n        </td>" +
"\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var requestedDocumentClientRowTem" +
"plate = kendo.template($(\"#requested-documents-client-row-template\").html());" +
"\r\n\r\n    function onDataBound() {\r\n        updateCustomGridPaginationIndex(\"" +
"#sg-grid-requested-documents\");\r\n    }\r\n\r\n    function extraDataDocumentat" +
"ionReady() {\r\n        return {\r\n            estado: ");

            
            #line 48 "..\..\Views\Documentation\_Requested.cshtml"
               Write((int)SIGE.Business.Data.DOPedidoConsulta.Estado.Processado);

            
            #line default
            #line hidden

WriteLiteral(@"
            };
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

WriteAttribute("title", Tuple.Create(" title=\"", 1447), Tuple.Create("\"", 1482)
, Tuple.Create(Tuple.Create("", 1455), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Documentacao)
, 1455), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 64 "..\..\Views\Documentation\_Requested.cshtml"
               Write(Html.Kendo().Grid<RequisicaoViewModel>()
                    .Name("sg-grid-requested-documents")
                    .ClientRowTemplate("#=requestedDocumentClientRowTemplate(data)#")
                    .Scrollable()
                    .DataSource(dataSource =>
                    dataSource.Ajax().PageSize(8)
                    .Model(m =>
                    {
                        m.Id(p => p.ID);
                        m.Field(p => p.Nome);
                        m.Field(p => p.DataConclusao);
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

            
            #line 87 "..\..\Views\Documentation\_Requested.cshtml"
                Write(ViewBag.Title);

            
            #line default
            #line hidden

WriteLiteral("\";\r\n</script>");

        }
    }
}
#pragma warning restore 1591
