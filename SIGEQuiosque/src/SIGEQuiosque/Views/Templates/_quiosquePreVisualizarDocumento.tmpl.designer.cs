#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.HtmlHelpers;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosquePreVisualizarDocumento.tmpl.cshtml")]
    public partial class _quiosquePreVisualizarDocumento_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
public _quiosquePreVisualizarDocumento_tmpl()
{
}
public override void Execute()
{
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-pre-visualizar-documento-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-pre-visualizar-documento-container\" class=\"height100\"></div" +
">\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pre-visualizar-documento-container-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("    ");

            
            #line 9 "..\..\Views\Templates\_quiosquePreVisualizarDocumento.tmpl.cshtml"
Write(Html.Kendo().Grid<SIGE.Business.Data.Projections.DocDetails>()
                        .Name("preview-movimentos-user-grid")
                        .HtmlAttributes(new { @class = "quabelor-widget-touch" })
                        .Columns(c =>
                        {
                            c.Bound(x => x.Quantidade).Title(MioResources.Strings.Quantidade).Width("10%");
                            c.Bound(x => x.ID).Hidden();
                            c.Bound(x => x.Descricao).Title(QuabeLor.Pages.Resources.QuabeLorPages.Descricao);
                            c.Bound(x => x.PrecoTotal).Title(QuabeLor.Pages.Resources.QuabeLorPages.Total).Width("10%").Format("{0:c}");
                            c.Bound(x => x.PrecoTotalSubsidiado).Title(MioResources.Strings.Subsidiada).Width("10%").Format("{0:c}");
                        })
                        .Pageable(p =>
                        {
                            p.ButtonCount(3);
                        })
                        .DataSource(dataSource => dataSource
                            .Ajax()
                            .ServerOperation(true)
                            .Read(read => read.Action("GetDocumentoDetalhes", "Documento").Data("quabelor.quiosque.HandlePrevisualizarDocumentoPage.getDocumentoIdParam").Type(System.Web.Mvc.HttpVerbs.Get))
                            .PageSize(7)
                            .Model(model =>
                            {
                                model.Id("ID");
                            })
                        )
                        .ToClientTemplate()
                    );

#line default
#line hidden
WriteLiteral("\r\n    <div class=\"total-container\">\r\n        <div class=\"total\">");

            
            #line 35 "..\..\Views\Templates\_quiosquePreVisualizarDocumento.tmpl.cshtml"
                    Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.Total));

#line default
#line hidden
WriteLiteral(": <span >??</span></div>\r\n        <div class=\"total-sub\">");

            
            #line 36 "..\..\Views\Templates\_quiosquePreVisualizarDocumento.tmpl.cshtml"
                         Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(QuabeLor.Pages.Resources.QuabeLorPages.TotalSub_));

#line default
#line hidden
WriteLiteral(" <span >??</span></div>\r\n    </div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _preVisualizarDocumentoViewShownCallback() {\r\n        quabelor.qu" +
"iosque.HandlePrevisualizarDocumentoPage.refreshPage();\r\n        $(\"#quiosque" +
"-functionality-bar-wrapper .functionality-bar\").find(\".functionality-bar-ico" +
"n\").attr(\"src\", \"");

            
            #line 47 "..\..\Views\Templates\_quiosquePreVisualizarDocumento.tmpl.cshtml"
                                              Write(Url.Content("~/Content/icons/Quiosque/icone_movimentos.svg"));

#line default
#line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.Qui" +
"osqueSistema, \"movimentos\",\r\n                         \"");

            
            #line 49 "..\..\Views\Templates\_quiosquePreVisualizarDocumento.tmpl.cshtml"
                    Write(Html.Raw(MioResources.Strings.VerDocumento.ToUpper()));

#line default
#line hidden
WriteLiteral("\",\r\n                         \"item-func-movimentos\");\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 54 "..\..\Views\Templates\_quiosquePreVisualizarDocumento.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-pre-visualizar-documento-template", "quabelor.quiosque.HandlePrevisualizarDocumentoPage.renderPreviewDocPage", "", "_preVisualizarDocumentoViewShownCallback", false));

#line default
#line hidden
WriteLiteral("\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
