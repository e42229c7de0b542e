#pragma warning disable 1591

namespace JalroDex.Views.Home
{
    #line 3 "..\..\Views\Home\_Accesses.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI.Fluent;
    
    #line 1 "..\..\Views\Home\_Accesses.cshtml"
    using Kendo.Mvc.UI;

    #line default
    #line hidden
    using MioResources;
    
    #line 2 "..\..\Views\Home\_Accesses.cshtml"
    using QuabeLor.Core.Enums;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Home\_Accesses.cshtml"
    using SIGE.Business.Data2.Projections;
    
    #line default
    #line hidden
    using SIGE.Business.Enums;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Home/_Accesses.cshtml")]
    public partial class _Accesses : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Accesses()
        {
        }
        public override void Execute()
        {

WriteLiteral("<script");

WriteLiteral(" id=\"home-access-client-row-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(@">
    <tr class='sg-grid-row' data-uid='#: data.ID #'>
        <td class='sg-grid-column sg-grid-column-image'>
            # if(data.Permitido == ");


            
            #line 12 "..\..\Views\Home\_Accesses.cshtml"
                            Write((int)AccessValidation.Positive);

            
            #line default
            #line hidden
WriteLiteral(") { #\r\n            # if(data.Tipo == ");


            
            #line 13 "..\..\Views\Home\_Accesses.cshtml"
                       Write((int)AcessoTipos.Entrada);

            
            #line default
            #line hidden
WriteLiteral(@") { #
            <span class=""sg-btn sg-btn-chevron-in-no-background sg-btn-medium"" title=""");


            
            #line 14 "..\..\Views\Home\_Accesses.cshtml"
                                                                                          Write(MvcExtensions.Raw(Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral(@""" />
            #} else {#
            <span class=""sg-btn sg-btn-chevron-out-no-background sg-btn-medium"" title=""");


            
            #line 16 "..\..\Views\Home\_Accesses.cshtml"
                                                                                           Write(MvcExtensions.Raw(Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral(@""" />
            #}#
            #} else {#
            <span class=""sg-btn sg-btn-denied-no-background sg-btn-medium"" title=""");


            
            #line 19 "..\..\Views\Home\_Accesses.cshtml"
                                                                                              Write(MvcExtensions.Raw(Strings.Negado));

            
            #line default
            #line hidden
WriteLiteral(@""" />
            #}#
        </td>
        <td class='sg-grid-column sg-grid-column-text-left'>
            <p class='sg-grid-column-info-top'>
                # switch(data.Tipo) {
                case ");


            
            #line 25 "..\..\Views\Home\_Accesses.cshtml"
                 Write((int)AcessoTipos.Entrada);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");
WriteLiteral("                ");


            
            #line 26 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # if(data.Permitido == ");


            
            #line 27 "..\..\Views\Home\_Accesses.cshtml"
                                Write((int)AccessValidation.Positive);

            
            #line default
            #line hidden
WriteLiteral(") { #\r\n");
WriteLiteral("                ");


            
            #line 28 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Autorizada));

            
            #line default
            #line hidden
WriteLiteral("\r\n                #} else {#\r\n");
WriteLiteral("                ");


            
            #line 30 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.NaoAutorizada));

            
            #line default
            #line hidden
WriteLiteral(" #:Motivo #\r\n                #}#\r\n                # break; #\r\n                # cas" +
"e ");


            
            #line 33 "..\..\Views\Home\_Accesses.cshtml"
                  Write((int)AcessoTipos.Saida);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");
WriteLiteral("                ");


            
            #line 34 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # if(data.Permitido == ");


            
            #line 35 "..\..\Views\Home\_Accesses.cshtml"
                                Write((int)AccessValidation.Positive);

            
            #line default
            #line hidden
WriteLiteral(") { #\r\n");
WriteLiteral("                ");


            
            #line 36 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Autorizada));

            
            #line default
            #line hidden
WriteLiteral("\r\n                #} else {#\r\n");
WriteLiteral("                ");


            
            #line 38 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.NaoAutorizada));

            
            #line default
            #line hidden
WriteLiteral(" (#:Motivo #)\r\n                #}#\r\n                # break; #\r\n                # cas" +
"e ");


            
            #line 41 "..\..\Views\Home\_Accesses.cshtml"
                  Write((int)AcessoTipos.NaoEntrou);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");
WriteLiteral("                ");


            
            #line 42 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Nao_entrou));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # case ");


            
            #line 44 "..\..\Views\Home\_Accesses.cshtml"
                  Write((int)AcessoTipos.NaoSaiu);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");
WriteLiteral("                ");


            
            #line 45 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Nao_saiu));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # case ");


            
            #line 47 "..\..\Views\Home\_Accesses.cshtml"
                  Write((int)AcessoTipos.Identificacao);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");
WriteLiteral("                ");


            
            #line 48 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Identificacao));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # case ");


            
            #line 50 "..\..\Views\Home\_Accesses.cshtml"
                  Write((int)AcessoTipos.Indefinido);

            
            #line default
            #line hidden
WriteLiteral(": #\r\n");
WriteLiteral("                ");


            
            #line 51 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Indefinido));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # default: #\r\n");
WriteLiteral("                ");


            
            #line 53 "..\..\Views\Home\_Accesses.cshtml"
           Write(MvcExtensions.Raw(Strings.Alternar));

            
            #line default
            #line hidden
WriteLiteral("\r\n                # break; #\r\n                # } #\r\n\r\n            </p>\r\n   " +
"         <p class=\'sg-grid-column-info-bottom\'><span class=\'sg-grid-column-inf" +
"o-bottom-span\'>#: data.PontoAcesso #</span></p>\r\n            <p class=\'sg-grid-" +
"column-info-top hidden-sm hidden-md hidden-lg hidden-xl\'>#: data.Local # </p>\r" +
"\n            <p class=\'sg-grid-column-info-bottom hidden-sm hidden-md hidden-lg" +
" hidden-xl\'><span class=\'padding-right\'>#: kendo.toString(data.Data, \'dd/MM/yy" +
"yy\') #</span> #: kendo.toString(data.Data, \'HH:mm\') #</p>\r\n        </td>\r\n    " +
"    <td class=\'sg-grid-column sg-grid-column-text-right hidden-xs\'>\r\n          " +
"  <p class=\'sg-grid-column-info-top\'>#: data.Local # </p>\r\n            <p cla" +
"ss=\'sg-grid-column-info-bottom\'><span class=\'padding-right\'>#: kendo.toString(d" +
"ata.Data, \'dd/MM/yyyy\') #</span> #: kendo.toString(data.Data, \'HH:mm\') #</p>\r\n" +
"        </td>\r\n    </tr>\r\n</script>\r\n\r\n<script>\r\n    var homeAccessClientRow" +
"Template = kendo.template($(\"#home-access-client-row-template\").html());\r\n\r\n " +
"   function extraDataAccesses() {\r\n        return {\r\n            id: quabelor." +
"casa.accountSelected(),\r\n            home: true\r\n        }\r\n    }\r\n</script>\r" +
"\n<div");

WriteLiteral(" class=\"col-xs-12 sg-container sg-no-padding\"");

WriteLiteral(" id=\"sg-container-accesses\"");

WriteLiteral(">\r\n    <div>\r\n        <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-accesses sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3694), Tuple.Create("\"", 3724)
, Tuple.Create(Tuple.Create("", 3702), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Acessos)
, 3702), false)
);

WriteLiteral(" />\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");


            
            #line 103 "..\..\Views\Home\_Accesses.cshtml"
           Write(Html.Kendo().Grid<AcessoInfo>()
            .Name("sg-grid-home-access")
            .ClientRowTemplate("#=homeAccessClientRowTemplate(data)#")
            .Scrollable()
            .DataSource(dataSource => { dataSource.Ajax().PageSize(8)
                .Model(m => {
                    m.Id(p => p.ID);
                    m.Field(p => p.Permitido);
                    m.Field(p => p.Tipo);
                    m.Field(p => p.Local);
                    m.Field(p => p.PontoAcesso);
                    m.Field(p => p.Data);
                })
                .Read(read => read.Action("GetHistoryByUtilizador", "Access")
                    .Data("extraDataAccesses"));
            })
            .NoRecords(Strings.Sem_informacao_para_apresentar));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
