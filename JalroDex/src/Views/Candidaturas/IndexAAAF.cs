namespace JalroDex.Views.Candidaturas
{
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using SIGE.Business.Data.Projections;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using SIGE.Business.Logica.Autenticacao;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Candidaturas/IndexAAAF.cshtml")]
    public class IndexAAAF : System.Web.Mvc.WebViewPage<dynamic>
    {
        public IndexAAAF()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
 
    PortalUserInfo userInfo = SIGE.Business.Apps.App.Operador as PortalUserInfo; 

            
            #line default
            #line hidden
WriteLiteral(@"

    <style>
        #sg-grid-candidaturas-disponiveis .k-grid-header {
            display: block;
        }

        .swal-btn-red {
            background: #fc4136 !important;
        }

        .swal2-close:focus {
            outline: none !important;
        }
    </style>

    <script>
    function onRowClick() {
        var grid = $(""#sg-grid-candidaturas-disponiveis"").data(""kendoGrid"");

        if (grid != null && grid.dataItem(grid.select()).Estado == null) {
            var yesBtn = '<span type=""button"" role=""button"" data-prompt=""yes"" class=""swal-btn-round""> Sim </span>';
            var noBtn = '<span type=""button"" role=""button"" data-prompt=""no"" class=""swal-btn-round swal-btn-red""> Não </span>';

            Swal.fire({
                title: ""Pretende iniciar o processo de candidatura?"",
                type: 'question',
                showCloseButton: true,
                width: 600,
                showCancelButton: false,
                showConfirmButton: false,
                html: ""<p>"" + grid.dataItem(grid.select()).Descricao + ""</p><div class='swal-btn-container'>"" + yesBtn + noBtn + ""</div>"",
            });

            $(document).one('click', '.swal-btn-round', function () {

                if ($(this).data('prompt') == 'yes') {

                    var selectedItemTipo = grid.dataItem(grid.select()).Tipo;
                    var selectedItemID = grid.dataItem(grid.select()).ID;

                    switch (selectedItemTipo) {
                        case 0:
                            JITRouter.navigate(""");
            
            #line 38 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                        Write(Url.Action("CandidaturaASE", "Candidaturas"));

            
            #line default
            #line hidden
WriteLiteral("?candidaturaID=\" + selectedItemID, null, null, null, false, \"");
            
            #line 38 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                                                                                 Write(CalleNor.Strings.Candidaturas.Raw());

            
            #line default
            #line hidden
WriteLiteral(@""");
                            break;
                        case 1:
                            JITRouter.navigate(""");
            
            #line 41 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                        Write(Url.Action("CandidaturaMAF", "Candidaturas"));

            
            #line default
            #line hidden
WriteLiteral("?candidaturaID=\" + selectedItemID, null, null, null, false, \"");
            
            #line 41 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                                                                                 Write(CalleNor.Strings.Candidaturas.Raw());

            
            #line default
            #line hidden
WriteLiteral(@""");
                            break;
                        case 2:
                            JITRouter.navigate(""");
            
            #line 44 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                        Write(Url.Action("CandidaturaTE", "Candidaturas"));

            
            #line default
            #line hidden
WriteLiteral("?candidaturaID=\" + selectedItemID, null, null, null, false, \"");
            
            #line 44 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                                                                                 Write(CalleNor.Strings.Candidaturas.Raw());

            
            #line default
            #line hidden
WriteLiteral(@""");
                            break;
                        case 3:
                            JITRouter.navigate(""");
            
            #line 47 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                        Write(Url.Action("CandidaturaAFAtividade", "Candidaturas"));

            
            #line default
            #line hidden
WriteLiteral("?candidaturaID=\" + selectedItemID, null, null, null, false, \"");
            
            #line 47 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                                                                                 Write(CalleNor.Strings.Candidaturas.Raw());

            
            #line default
            #line hidden
WriteLiteral(@""");
                            break;
                    }

                    Swal.close();
                }
                else {
                    Swal.close();
                }

            });
        }
    }
    </script>

    <div");

WriteLiteral(" class=\"row candidaturas\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"col-md-2\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"col-md-8 sg-container sg-grid-container\"");

WriteLiteral(">\r\n            <div>\r\n                <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-documents sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3164), Tuple.Create("\"", 3199)
            
            #line 88 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
, Tuple.Create(Tuple.Create("", 3172), Tuple.Create<System.Object, System.Int32>(CalleNor.Strings.Candidaturas.Raw()
            
            #line default
            #line hidden
, 3172), false)
);

WriteLiteral(" />\r\n                </div>\r\n\r\n");

            
            #line 91 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                
            
            #line default
            #line hidden
            
            #line 91 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                 if (!userInfo.PinInseguro) {

            
            #line default
            #line hidden
WriteLiteral("                    <button");

WriteLiteral(" onclick=\"downloadComprovativo()\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(">");

            
            #line 92 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                                                  Write(CalleNor.Strings.Comprovativo.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n");

WriteLiteral("                    <button");

WriteLiteral(" onclick=\"documentos()\"");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(">");

            
            #line 93 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                                                                 Write(CalleNor.Strings.Documentos.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n");

            
            #line 94 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n                <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-header\"");

WriteLiteral(">\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 100 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                    Write(Html.Kendo().Grid<Candidatura>()
                        .Name("sg-grid-candidaturas-disponiveis")
                        .Scrollable()
                        .Selectable()
                        .DataSource(dataSource => dataSource
                            .Ajax()
                            .PageSize(8)
                            .Read(read => read.Action("GetCandidaturasDisponiveis", "Candidaturas"))
                        )
                        .Columns(columns =>
                        {
                            columns.Bound(c => c.ID).Hidden();
                            columns.Bound(c => c.Descricao).Hidden();
                            columns.Bound(c => c.Nome).Width("40%").Title("Candidatura");
                            columns.Bound(c => c.Tipo_Translated).Width("18%").Title("Tipo");
                            columns.Bound(c => c.Inicio).Width("10%").Title("Início").Format("{0: dd/MM/yyyy}");
                            columns.Bound(c => c.Fim).Width("10%").Title("Fim").Format("{0: dd/MM/yyyy}");
                            columns.Bound(c => c.Estado).Width("12%");
                        })
                        .Events(events => events.Change("onRowClick"))
                        .NoRecords(CalleNor.Strings.AtualmenteNaoExistemCandidaturasDisponiveis)
                    );

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                        <div");

WriteLiteral(" class=\"sg-grid-pager-container\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"sg-grid-pager\"");

WriteLiteral("></div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"col-md-2\"");

WriteLiteral("></div>\r\n    </div>\r\n\r\n    <script>\r\n    function downloadComprovativo() {\r\n        var grid = $(\"#sg-grid-candidaturas-disponiveis\").data(\"kendoGrid\");\r\n\r\n        if (grid != null) {\r\n\r\n            var selectedItem = grid.dataItem(grid.select());\r\n\r\n            if (selectedItem == null || selectedItem.Estado == null) {\r\n                quabelor.showAlertError(\"Tem de selecionar uma inscrição que já tenha sido submetida\");\r\n            }\r\n            else {\r\n                window.location = \"");
            
            #line 139 "..\..\Views\Candidaturas\IndexAAAF.cshtml"
                              Write(Url.Action("ComprovativoCandidaturaPDF", "Candidaturas"));

            
            #line default
            #line hidden
WriteLiteral(@"/"" + selectedItem.ID;
            }
        }
        }


    function documentos() {
       var grid = $(""#sg-grid-candidaturas-disponiveis"").data(""kendoGrid"");

       if (grid != null) {

           var selectedItem = grid.dataItem(grid.select());

           if (selectedItem == null || selectedItem.Estado == null) {
               quabelor.showAlertError(""Tem de selecionar uma inscrição que já tenha sido submetida"");
           }
           else {
               var routeData = { idCandidatura: selectedItem.ID };

               quabelor.widget.showWindowAjaxPartialView({
                   windowId: ""documentos-enviados-window"", width: '60%', windowTitle: ""Documentos"",
                   controller: 'Candidaturas', action: 'DocumentosCandidatura', routeData: routeData
               });




           }
       }
   }

    </script>
");

        }
    }
}
