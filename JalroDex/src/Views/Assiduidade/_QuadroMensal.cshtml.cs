namespace JalroDex.Views.Assiduidade
{
    #line 1 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 20 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
    using SIGE.Business.ViewModels;
    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
    using SIGE.Business.Data2.Projections;
    
    #line default
    #line hidden
    using MioResources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Assiduidade/_QuadroMensal.cshtml")]
    public class _QuadroMensal : System.Web.Mvc.WebViewPage<object>
    {
        public _QuadroMensal()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
  
    ViewBag.Title = "_QuadroMensal";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n<script>\r\n    var transactionClientRowTemplate = kendo.template($(\"#quadro-me" +
"ndal-client-row-template\").html());\r\n\r\n    function onDataBound(e) {\r\n        " +
"updateCustomGridPaginationIndex(\"#sg-grid-quadros-mensais\");\r\n    }\r\n\r\n    \r\n" +
"</script>\r\n\r\n<script");

WriteLiteral(" id=\"sg-grid-quadro-mendal-details-template\"");

WriteLiteral(" type=\"text/kendo-tmpl\"");

WriteLiteral(">\r\n\r\n\r\n     <div class=\"col-md-12\">\r\n         <div class=\"col-sm-1\">\r\n          " +
"   <span class=\"sg-btn sg-btn-chevron-in-no-background sg-btn-medium\" title=\"Entr" +
"ada\"></span>\r\n         </div>\r\n\r\n         <div class=\"col-sm-2\">\r\n           " +
"  <p>Entrada:   <b>#: kendo.toString(data.EntradaManha, \'HH:mm\') #</b></p>\r\n    " +
"     </div>\r\n\r\n         <div class=\"col-sm-1\">\r\n             <span class=\"sg-btn" +
" sg-btn-chevron-out-no-background sg-btn-medium\" title=\"Saída\"></span>\r\n         " +
"</div>\r\n\r\n         <div class=\"col-sm-2\">\r\n             <p>Saída:   <b>#: kendo" +
".toString(data.SaidaManha, \'HH:mm\') #</b></p>\r\n         </div>\r\n\r\n        <d" +
"iv class=\"col-sm-1\">\r\n             <span class=\"sg-btn sg-btn-chevron-in-no-bac" +
"kground sg-btn-medium\" title=\"Entrada\"></span>\r\n         </div>\r\n\r\n         " +
"<div class=\"col-sm-2\">\r\n             <p>Entrada:   <b>#: kendo.toString(data.Ent" +
"radaTarde, \'HH:mm\') #</b></p>\r\n         </div>\r\n\r\n         <div class=\"col-sm" +
"-1\">\r\n             <span class=\"sg-btn sg-btn-chevron-out-no-background sg-btn-" +
"medium\" title=\"Saída\"></span>\r\n         </div>\r\n\r\n         <div class=\"col-sm" +
"-2\">\r\n             <p>Saída:   <b>#: kendo.toString(data.SaidaTarde, \'HH:mm\') " +
"#</b></p>\r\n         </div>\r\n    </div>\r\n</script>\r\n\r\n\r\n\r\n\r\n\r\n\r\n<script");

WriteLiteral(" id=\"quadro-mendal-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\'sg-grid-row k-master-row row\' data-uid=\'#: data.ID #\'>\r\n        " +
"<td class=\'sg-grid-column sg-grid-column-text-left\'>\r\n            <p class=\'sg-g" +
"rid-column-info-top\'>\r\n                #: kendo.toString(data.Data, \'dd/MM/yyy" +
"y\') #, #: data.DiaSemana #\r\n            </p>\r\n\r\n             ");

WriteLiteral("\r\n        </td>\r\n\r\n      <td class=\'sg-grid-column sg-grid-column-text-rig" +
"ht width-45-percent\'>\r\n            <p class=\'sg-grid-column-info-top\'>#: data." +
"Estado #</p>\r\n            <p class=\'sg-grid-column-info-bottom\'>\r\n            " +
"    <span class=\'text-uppercase padding-left\'>#: kendo.toString(data.HorasFeit" +
"as, \'HH:mm\') #</span>\r\n             </p>\r\n\r\n        </td>\r\n\r\n     <td clas" +
"s=\'sg-grid-column sg-grid-column-actions k-hierarchy-cell\'>\r\n            <a class=" +
"\'k-icon k-plus\' title=\"");

            
            #line 79 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
                                                 Write(MvcExtensions.Raw(MioResources.Strings.Detalhes));

            
            #line default
            #line hidden
WriteLiteral("\"></a>\r\n        </td>\r\n\r\n    </tr>\r\n</script>\r\n\r\n\r\n\r\n \r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-accesses sg-btn-large\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("                    ");

            
            #line 100 "..\..\Views\Assiduidade\_QuadroMensal.cshtml"
               Write(Html.Kendo().Grid<QuadroMensal>()
                    .Name("sg-grid-quadros-mensais")
                    .ClientRowTemplate("#=transactionClientRowTemplate(data)#")
                    .ClientDetailTemplateId("sg-grid-quadro-mendal-details-template")
                    .Scrollable()
                    .DataSource(dataSource => dataSource
                        .Ajax()
                         .PageSize(7)
                        .Model(m => {
                            m.Id(p => p.ID);
                            m.Field(p => p.Data);
                            m.Field(p => p.Estado);
                            m.Field(p => p.HorasFeitas);
                            m.Field(p => p.DiaSemana);

                            m.Field(p => p.EntradaManha);
                            m.Field(p => p.SaidaManha);
                            m.Field(p => p.EntradaTarde);
                            m.Field(p => p.SaidaTarde);
                        })
                        .Read(read => read.Action("ReadQuadroMensal", "Assiduidade"))
                    )
                    .Events(events => events.DataBound("onDataBound"))
                    .NoRecords(MioResources.Strings.Sem_informacao_para_apresentar)
                    );

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n\r\n                    <div");

WriteLiteral(" class=\"sg-grid-pager-container sg-grid-pager-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n " +
"       </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n");

WriteLiteral("\r\n");

        }
    }
}
