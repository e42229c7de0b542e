#pragma warning disable 1591

namespace SIGERefeitorio.Views.Refeitorio
{
    #line hidden
    using System;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using QuabeLor.Pages.MVC.Extensions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using System.Web.WebPages;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Refeitorio/RefeitorioHorizontal.cshtml")]
    public class RefeitorioHorizontal : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public RefeitorioHorizontal()
        {
        }
        public override void Execute()
        {

            
            #line 1 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
  
    ViewBag.Title = MioResources.Strings.Refeitorio_SIGE;

    string way = "", accessAuth = "", accessDenied = "", direction = "";
    var leftDirection = SIGE.Business.Apps.App.Parametros.Refeitorio.SentidoTranslacaoLinha != default(QuabeLor.Core.Enums.SentidoTranslacao);
    var scrollMessage = SIGE.Business.Apps.App.Parametros.Refeitorio.RefeitorioTextoRolante;

    if (leftDirection == true)
    {
        way = "left";
        accessAuth = @Url.Content("~/Content/images/Refeitorio/acesso_autorizado.svg");
        accessDenied = @Url.Content("~/Content/images/Refeitorio/acesso_nao_autorizado.svg");
        direction = "leftToRight";
    }
    else
    {
        way = "right";
        accessAuth = @Url.Content("~/Content/images/Refeitorio/acesso_autorizado_invertido.svg");
        accessDenied = @Url.Content("~/Content/images/Refeitorio/acesso_nao_autorizado_invertido.svg");
        direction = "rightToLeft";
    }

var passageIndicatorOption = SIGE.Business.Apps.App.Parametros.Refeitorio.MostraQRCodeRefeitorio;

            
            #line default
            #line hidden

this.WriteLiteral("\r\n\r\n<style>\r\n    #infiniteScrollHorizontalContainer {\r\n        font-size: 1v" +
"w;\r\n        height: 18px;\r\n        display: flex;\r\n        align-items: cente" +
"r;\r\n        justify-content: flex-end;\r\n        flex-wrap: nowrap;\r\n        ani" +
"mation: move 15s infinite linear;\r\n    }\r\n\r\n    ");

this.WriteLiteral("@keyframes move {\r\n      to {\r\n        transform: translateX(-85%);\r\n      }\r\n    }\r\n\r\n    .portas-container .gkh_container > div > div > img.right {\r\n        right: ");


            
            #line 39 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
          Write(passageIndicatorOption ? "26%" : "0");

            
            #line default
            #line hidden
this.WriteLiteral(";\r\n    }\r\n\r\n    .portas-container .gkh_container .gk_wrapper {\r\n        border-r" +
"ight: ");


            
            #line 43 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
          Write(passageIndicatorOption ? "3px solid #2980b9" : "none");

            
            #line default
            #line hidden
this.WriteLiteral(";\r\n    }\r\n</style>\r\n\r\n");


            
            #line 47 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
Html.RenderPartial("_AllMenuRefeitorioOptionContainers");

            
            #line default
            #line hidden
this.WriteLiteral("\r\n<div");

this.WriteLiteral(" class=\"portas-container\"");

this.WriteLiteral(">\r\n    <div");

this.WriteLiteral(" class=\"header-container\"");

this.WriteLiteral(">\r\n        <div");

this.WriteLiteral(" id=\"identificacao-escola\"");

this.WriteLiteral(" class=\"float-left center-vertical\"");

this.WriteLiteral(">\r\n");

this.WriteLiteral("            ");


            
            #line 53 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
       Write(ViewData["NomeRefeitorio"]);

            
            #line default
            #line hidden
this.WriteLiteral("\r\n        </div>\r\n\r\n");

this.WriteLiteral("        ");


            
            #line 56 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
   Write(Html.Hidden("serverDateTime", Json.Encode(new { serverDateTimeNow2 = DateTime.Now })));

            
            #line default
            #line hidden
this.WriteLiteral("\r\n        <div");

this.WriteLiteral(" id=\"relogio\"");

this.WriteLiteral(" class=\"float-right center-vertical\"");

this.WriteLiteral(">\r\n            <img");

this.WriteAttribute("src", Tuple.Create(" src=\"", 2251), Tuple.Create("\"", 2317)
, Tuple.Create(Tuple.Create("", 2257), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/icons/Refeitorio/icone_relogio.svg")
, 2257), false)
);

this.WriteLiteral(">\r\n            <div");

this.WriteLiteral(" id=\"digital-clock\"");

this.WriteLiteral("></div>\r\n        </div>\r\n        <div");

this.WriteLiteral(" class=\"center-container center-vertical\"");

this.WriteLiteral(">\r\n            <img");

this.WriteLiteral(" class=\"icon-label\"");

this.WriteAttribute("src", Tuple.Create(" src=\"", 2472), Tuple.Create("\"", 2546)
, Tuple.Create(Tuple.Create("", 2478), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/icons/Refeitorio/icone_periodo_inverso.svg")
, 2478), false)
);

this.WriteLiteral(" />\r\n            <span");

this.WriteLiteral(" id=\"identificacao-periodo\"");

this.WriteLiteral("></span>\r\n            <img");

this.WriteLiteral(" class=\"icon-label\"");

this.WriteAttribute("src", Tuple.Create(" src=\"", 2641), Tuple.Create("\"", 2722)
, Tuple.Create(Tuple.Create("", 2647), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/icons/Refeitorio/icone_turno_a_servir_inverso.svg")
, 2647), false)
);

this.WriteLiteral(" />\r\n            <span");

this.WriteLiteral(" id=\"identificacao-turno\"");

this.WriteLiteral("></span>\r\n        </div>\r\n    </div>\r\n    <div");

this.WriteLiteral(" class=\"gkh_container\"");

this.WriteLiteral(">\r\n        <div");

this.WriteLiteral(" class=\"approved\"");

this.WriteLiteral(">\r\n            <div");

this.WriteLiteral(" class=\"height100\"");

this.WriteLiteral(" style=\"display: flex;\"");

this.WriteLiteral(">\r\n                <img");

this.WriteAttribute("class", Tuple.Create(" class=\"", 2953), Tuple.Create("\"", 2977)
, Tuple.Create(Tuple.Create("", 2961), Tuple.Create("way", 2961), true)
, Tuple.Create(Tuple.Create(" ", 2964), Tuple.Create<System.Object, System.Int32>(way
, 2965), false)
);

this.WriteAttribute("src", Tuple.Create(" src=\"", 2978), Tuple.Create("\"", 3007)
, Tuple.Create(Tuple.Create("", 2984), Tuple.Create<System.Object, System.Int32>(accessAuth
, 2984), false)
);

this.WriteLiteral(" />\r\n                <div");

this.WriteLiteral(" class=\"height100\"");

this.WriteAttribute("style", Tuple.Create(" style=\"", 3051), Tuple.Create("\"", 3100)
, Tuple.Create(Tuple.Create("", 3059), Tuple.Create("width:", 3059), true)
, Tuple.Create(Tuple.Create(" ", 3065), Tuple.Create<System.Object, System.Int32>(passageIndicatorOption ? "98.5%" : "100%"
, 3066), false)
);

this.WriteLiteral(">\r\n                    <div");

this.WriteLiteral(" class=\"gk_wrapper approved\"");

this.WriteLiteral(">\r\n                        <ul");

this.WriteLiteral(" class=\"approved\"");

this.WriteLiteral("></ul>\r\n                    </div>\r\n                </div>\r\n");


            
            #line 76 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                
            
            #line default
            #line hidden
            
            #line 76 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                 if (passageIndicatorOption)
                {
            
            #line default
            #line hidden

            
            #line 78 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
           Write(Html.Partial("_Denied", true));

            
            #line default
            #line hidden
            
            #line 78 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                                             
                }

            
            #line default
            #line hidden
this.WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div");

this.WriteLiteral(" class=\"separator\"");

this.WriteLiteral(">\r\n            <div");

this.WriteLiteral(" id=\"signalR-state-message\"");

this.WriteLiteral("></div>\r\n        </div>\r\n        <div");

this.WriteLiteral(" class=\"bottom-container\"");

this.WriteLiteral(" style=\"height: 47.3%\"");

this.WriteLiteral(">\r\n");


            
            #line 84 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
             if (passageIndicatorOption)
            {

            
            #line default
            #line hidden

            
            #line 86 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
           Write(Html.Partial("_QRCode"));

            
            #line default
            #line hidden
            
            #line 86 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                             
            }
            else
            {

            
            #line default
            #line hidden

            
            #line 89 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
           Write(Html.Partial("_Denied", false));

            
            #line default
            #line hidden
            
            #line 89 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                                              
            }

            
            #line default
            #line hidden
this.WriteLiteral("\r\n            <div");

this.WriteLiteral(" class=\"stats\"");

this.WriteLiteral(">\r\n                <div");

this.WriteLiteral(" class=\"stats-table\"");

this.WriteLiteral(" style=\"height: 100%; overflow-y: auto !important;\"");

this.WriteLiteral(">\r\n                    <div");

this.WriteLiteral(" class=\"header\"");

this.WriteLiteral(">\r\n                        <div");

this.WriteLiteral(" class=\"icon icon-estatisticas-inverso\"");

this.WriteLiteral("></div>\r\n                        ");

this.WriteLiteral("\r\n                        <span>");


            
            #line 94 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                         Write(MioResources.Strings.Estatisticas);

            
            #line default
            #line hidden
this.WriteLiteral("</span>\r\n                    </div>\r\n                    <script");

this.WriteLiteral(" type=\"text/javascript\"");

this.WriteLiteral(">\r\n                        var refeicoesEstatisticasPrincipal = {\r\n\r\n                   " +
"         timeout: null,\r\n\r\n                            estatisticasDatabound: funct" +
"ion () {\r\n                                var grid = this;\r\n\r\n                   " +
"             // timer com 10 segundos e fazer refresh à grid\r\n                    " +
"            clearTimeout(refeicoesEstatisticasPrincipal.timeout);\r\n              " +
"                  refeicoesEstatisticasPrincipal.timeout = setTimeout(function () " +
"{\r\n                                    if (quabelor.getSessionObject(\"RefeitorioID" +
"Selected\") !== 0 &&\r\n                                        quabelor.getSessionOb" +
"ject(\"RefeitorioPeriodoIdSelected\") !== 0) {\r\n                                  " +
"      if ($(grid.element).is(\":visible\")) {\r\n                                    " +
"        grid.dataSource.fetch();\r\n                                        }\r\n      " +
"                              }\r\n                                }, 10000);\r\n    " +
"                        },\r\n\r\n                            filterChange: function " +
"() {\r\n                                var grid = this;\r\n                        " +
"        grid.dataSource.read(); //calls read() automatically\r\n                    " +
"        },\r\n\r\n                            filterApply: function () {\r\n          " +
"                      return {\r\n                                    refeitorioId: " +
"quabelor.getSessionObject(\"RefeitorioIDSelected\"),\r\n                             " +
"       periodoId: quabelor.getSessionObject(\"RefeitorioPeriodoIdSelected\"),\r\n     " +
"                               turnoId: quabelor.getSessionObject(\"RefeitorioTurnoId" +
"Selected\"),\r\n                                    //data: kendo.toString($(\"#grid-" +
"refeitorio-data-toolbar\").data(\"kendoDatePicker\").value(), \'d\'),\r\n               " +
"                 }\r\n                            }\r\n                        }\r\n    " +
"                </script>\r\n                    <div");

this.WriteLiteral(" class=\"body refeitorio\"");

this.WriteLiteral(" style=\"width: 99.9%;\"");

this.WriteLiteral(">\r\n");

this.WriteLiteral("                        ");


            
            #line 121 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                    Write(Html.Kendo().Grid<SIGE.Business.Data2.Projections.RefeitorioEstatisticasViewModel>()
                            .Name("grid-refeitorio-estatisticas-principal")
                            .Columns(columns =>
                            {
                                columns.Bound(p => p.TemRestricoes).Title("").Width("4%")
                                .ClientTemplate("# if(TemRestricoes) {#" + @"<img src='" + Url.Content(@"~/Content/images/Refeitorio/aluno_restricoes.svg") + @"' width='30' height='30' />" + "#} else{##}#");

                                columns.Bound(p => p.NomeRefeicao).Title(MioResources.Strings.Refeicao).Width("35%");
                                columns.Bound(p => p.ID).Groupable(false).Hidden(true);
                                columns.Bound(p => p.TotalMarcadas).Title(MioResources.Strings.Marcadas).HtmlAttributes(new { style = "text-align: right" }).Width("15%");
                                columns.Bound(p => p.TotalServidas).Title(MioResources.Strings.Servidas).HtmlAttributes(new { style = "text-align: right" }).Width("14%");
                                columns.Bound(p => p.PorServirNormal).Title(MioResources.Strings.PorServir).HtmlAttributes(new { style = "text-align: right" }).Width("10%");
                                columns.Bound(p => p.PorServirMulta).Title(MioResources.Strings.PorServirComMulta).HtmlAttributes(new { style = "text-align: right" }).Width("19%");
                            })
                            .Sortable()
                            .Pageable(pages => pages
                                .ButtonCount(3)
                            )
                            .Events(e => e
                                .DataBound("refeicoesEstatisticasPrincipal.estatisticasDatabound")
                            )
                            .DataSource(dataSource => dataSource
                                .Ajax()
                                .Sort(s => s.Add(x => x.TemRestricoes).Descending())
                                .ServerOperation(true)
                                .Read(read => read.Action("Estatisticas_Read", "Refeicoes").Data("refeicoesEstatisticasPrincipal.filterApply"))
                                .PageSize(6)
                            )
                        );

            
            #line default
            #line hidden
this.WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n" +
"        </div>\r\n        <div");

this.WriteLiteral(" id=\"infiniteScrollHorizontalContainer\"");

this.WriteLiteral(">\r\n            <span");

this.WriteLiteral(" style=\"font-weight: 900; color: red;\"");

this.WriteLiteral(">\r\n");

this.WriteLiteral("                ");


            
            #line 154 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
           Write(scrollMessage);

            
            #line default
            #line hidden
this.WriteLiteral("\r\n            </span>\r\n        </div>\r\n        ");

this.WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<script");

this.WriteLiteral(" id=\"refeitorio-horizontal-item-vertical-template\"");

this.WriteLiteral(" type=\"text/x-kendo-template\"");

this.WriteLiteral(">\r\n    #   var timeToShow = (!data.dateAccess || dateAccess == null) ? moment().fo" +
"rmat(\'HH:mm:ss\') : moment(dateAccess).format(\'HH:mm:ss\');\r\n    if (data.hideTi" +
"me && hideTime == true) timeToShow = \"\";\r\n    var imageToShow = ( imageUrl == " +
"null)? \"");


            
            #line 159 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                          Write(Url.Content("~/Content/images/utilizador_foto_desconhecido.svg"));

            
            #line default
            #line hidden
this.WriteLiteral("\" : imageUrl;\r\n    var nameToShow = ( name == null)? \"");


            
            #line 160 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                     Write(MvcExtensions.Raw(MioResources.Strings.UtilizadorDesconhecido));

            
            #line default
            #line hidden
this.WriteLiteral("\" : name;\r\n    var classNameToShow = ( className == null)?\"\":className;\r\n" +
"    var reasonToShow = ( reason == null)?\"\":reason;\r\n    var cardToShow = grant" +
"ed ? \"\" : (( cardNumber == null ) ? \"\" : \"Cartão: \" + cardNumber);\r\n    var esc" +
"alaoToShow = granted ? \"\" : ((escalao == null || escalao == \"\" ) ? \"\" : \"Escalã" +
"o: \" + escalao);\r\n    var backColor = (data.color)?color:\"\\#CBCBCB\";\r\n    v" +
"ar userId = (data.userId == null)? \"-1\" :data.userId;\r\n    var productToShow =" +
" (typeof product === \'undefined\' || product === null) ? \"\" : product;\r\n\r\n    " +
"#\r\n\r\n    <li data-user-id=\"${userId}\" style=\"border:5px solid ${backColor};\">\r" +
"\n        <div class=\"item\">\r\n            <div class=\"foto\">\r\n                <" +
"img class=\"center-vertical\" src=\"${imageToShow}\" title=\"${nameToShow}\" width=" +
"\"100%\" height=\"100%\" />\r\n            </div>\r\n            <div class=\"info\">\r" +
"\n                <div class=\"profile\" style= \"height: 26% !important;\">${nameTo" +
"Show}<br />${classNameToShow}</div>\r\n                <div class=\"card-escalao\">${" +
"cardToShow}<br />${escalaoToShow}</div>\r\n                <div class=\"reason\" style" +
"=\"height: 20% !important;\" title=\"${reasonToShow}\">${reasonToShow}</div>\r\n\r\n   " +
"             # if (");


            
            #line 180 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                 Write(SIGE.Business.Apps.App.Parametros.Refeitorio.RefeitorioMostraProdutoConsumido.ToString().ToLower());

            
            #line default
            #line hidden
this.WriteLiteral(") { #\r\n                    <div class=\"product\" style=\"font-weight: bold" +
" !important;\" title=\"${productToShow}\">${productToShow}</div>\r\n                " +
"# } #\r\n\r\n                <div class=\"bottom\" style=\"background-color: ${backCo" +
"lor}; display: flex;\">\r\n                    # if (data.shortcut) { #\r\n           " +
"             <span class=\"badge keyboard-shortcut\" title=\"\">${shortcut}</span>\r\n " +
"                   # } #\r\n                    <div class=\"time-stamp\" style=" +
"\"text-align: center;margin-left: auto;margin-right: auto;display: flex;justify-con" +
"tent: center;text-shadow: 2px 0 0 \\#fff, -2px 0 0 \\#fff, 0 2px 0 \\#fff, 0 -2px 0 " +
"\\#fff, 1px 1px \\#fff, -1px -1px 0 \\#fff, 1px -1px 0 \\#fff, -1px 1px 0 \\#fff;\">${ti" +
"meToShow}</div>\r\n");

this.WriteLiteral("                    # if (data.temRestricoes) { #\r\n                 " +
"       <img src=\"");


            
            #line 189 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                             Write(Url.Content("~/Content/images/Refeitorio/aluno_restricoes.svg"));

            
            #line default
            #line hidden
this.WriteLiteral("\" width=\"20px\" height=\"20px\" />\r\n                    # } #\r\n          " +
"      </div>\r\n            </div>\r\n        </div>\r\n    </li>\r\n</script>\r\n\r\n<s" +
"cript");

this.WriteLiteral(" id=\"refeitorio-horizontal-item-horizontal-template\"");

this.WriteLiteral(" type=\"text/x-kendo-template\"");

this.WriteLiteral(">\r\n    #   var timeToShow = (!data.dateAccess || dateAccess == null) ? moment().fo" +
"rmat(\'HH:mm:ss\') : moment(dateAccess).format(\'HH:mm:ss\');\r\n    if (data.hideTi" +
"me && hideTime == true) timeToShow = \"\";\r\n    var imageToShow = ( imageUrl == " +
"null)? \"");


            
            #line 204 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                          Write(Url.Content("~/Content/images/utilizador_foto_desconhecido.svg"));

            
            #line default
            #line hidden
this.WriteLiteral("\" : imageUrl;\r\n    var nameToShow = ( name == null)? \"");


            
            #line 205 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                     Write(MvcExtensions.Raw(MioResources.Strings.UtilizadorDesconhecido));

            
            #line default
            #line hidden
this.WriteLiteral("\" : name;\r\n    var classNameToShow = ( className == null)?\"\":className;\r\n" +
"    var reasonToShow = ( reason == null)?\"\":reason;\r\n    var backColor = (data" +
".color)?color:\"\\#FFFFFF\";\r\n    var userId = (data.userId == null)? \"-1\" :data.u" +
"serId;\r\n    var productToShow = (typeof product === \'undefined\' || product === " +
"null) ? \"\" : product;\r\n    #\r\n\r\n    <li data-user-id=\"${userId}\" style=\"bord" +
"er:5px solid ${backColor}\">\r\n        <div class=\"item\">\r\n            <div cla" +
"ss=\"foto\"><img class=\"center-vertical\" src=\"${imageToShow}\" title=\"${nameToSho" +
"w}\" /></div><div class=\"info\">\r\n                <div class=\"profile\">${nameTo" +
"Show}<br />${classNameToShow}</div>\r\n                <div class=\"reason\" style=\"h" +
"eight: 20% !important;\" title=\"${reasonToShow}\">${reasonToShow}</div>\r\n\r\n      " +
"          # if (");


            
            #line 225 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                 Write(SIGE.Business.Apps.App.Parametros.Refeitorio.RefeitorioMostraProdutoConsumido.ToString().ToLower());

            
            #line default
            #line hidden
this.WriteLiteral(") { #\r\n                     <div class=\"product\" style=\"font-weight: bol" +
"d !important;\" title=\"${productToShow}\">${productToShow}</div>\r\n               " +
"  # } #\r\n\r\n\r\n                <div class=\"bottom\" style=\"background-color: ${ba" +
"ckColor}; display: flex;\">\r\n                    <div class=\"time-stamp\" style=" +
"\"text-align: center;margin-left: auto;margin-right: auto;display: flex;justify-con" +
"tent: center;text-shadow: 2px 0 0 \\#fff, -2px 0 0 \\#fff, 0 2px 0 \\#fff, 0 -2px 0 " +
"\\#fff, 1px 1px \\#fff, -1px -1px 0 \\#fff, 1px -1px 0 \\#fff, -1px 1px 0 \\#fff;\">${ti" +
"meToShow}</div>\r\n");

this.WriteLiteral("                    # if (data.temRestricoes) { #\r\n                 " +
"       <img src=\"");


            
            #line 233 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                             Write(Url.Content("~/Content/images/Refeitorio/aluno_restricoes.svg"));

            
            #line default
            #line hidden
this.WriteLiteral("\" width=\"20px\" height=\"20px\" />\r\n                    # } #\r\n          " +
"      </div>\r\n            </div>\r\n        </div>\r\n\r\n    </li>\r\n</script>\r\n\r\n<s" +
"cript");

this.WriteLiteral(" type=\"text/javascript\"");

this.WriteLiteral(">\r\n    var options =\r\n    quabelor.timeline.initTimelineHorizontal({\r\n      " +
"  kendoTemplateId: \"#refeitorio-horizontal-item-vertical-template\",\r\n        n" +
"ewTimelineAccessCallback: function (cardInfo) {\r\n            quabelor.refeitorio.r" +
"efreshWhenUserCardReceived(cardInfo);\r\n        },\r\n        directionApproved: " +
"\"");


            
            #line 244 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                            Write(direction);

            
            #line default
            #line hidden
this.WriteLiteral("\",\r\n        directionDenied: \"");


            
            #line 245 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                     Write(direction);

            
            #line default
            #line hidden
this.WriteLiteral("\",\r\n    });\r\n\r\n    quabelor.timeline.refreshStatGrids = function () {\r\n        var $grid_ref_stats = $(\"#grid-refeitorio-estatisticas\"),\r\n            $grid_ref_stats_principal = $(\"#grid-refeitorio-estatisticas-principal\");\r\n\r\n        if ($grid_ref_stats.is(\":visible\") && refeicoesEstatisticas) {\r\n            $grid_ref_stats.data(\"kendoGrid\").dataSource.fetch();\r\n        }\r\n\r\n        if ($grid_ref_stats_principal.is(\":visible\") && refeicoesEstatisticasPrincipal) {\r\n            $grid_ref_stats_principal.data(\"kendoGrid\").dataSource.fetch();\r\n        }\r\n\r\n    };\r\n\r\n    // função que faz funcionar a alteração de turnos e de períodos\r\n    var refeitorioChangeFunction = function (options) {\r\n\r\n        // private members\r\n        var offlineList,\r\n            sessionObject = options.sessionObject,\r\n            spanId = options.spanId,\r\n            hubMethod = options.hubMethod,\r\n            inited = false,\r\n\r\n\t\t    updateList = function (listFromServer) {\r\n\t\t        offlineList = listFromServer;\r\n\r\n\t\t        var index = getSelectedIndex(),\r\n                    lista = getList();\r\n\r\n\t\t        //setSelected(lista[index]);\r\n\t\t        inited = true;\r\n\t\t        return lista[index];\r\n\t\t    },\r\n\r\n\t\t    loadList = function () {\r\n\t\t        return [{ ID: 0, Name: \"");


            
            #line 282 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                 Write(MvcExtensions.Raw(MioResources.Strings._a_carregar_));

            
            #line default
            #line hidden
this.WriteLiteral("\" }];\r\n\t\t    },\r\n\r\n            readSessionObject = function () {\r\n                return quabelor.getSessionObject(sessionObject);\r\n            },\r\n\r\n            readRefeitorioID = function () {\r\n                var refeitorioId = quabelor.getSessionObject(\"RefeitorioIDSelected\");\r\n                if (refeitorioId) {\r\n                    return refeitorioId;\r\n                }\r\n                return 0;\r\n            },\r\n\r\n            updateSessionObject = function (id) {\r\n                quabelor.setSessionObject(sessionObject, id);\r\n            },\r\n\r\n            getList = function () {\r\n                if (!offlineList) {\r\n                    offlineList = loadList();\r\n                    updateSessionObject(offlineList[0].ID);\r\n                }\r\n                return offlineList;\r\n            },\r\n\r\n            getSelected = function () {\r\n                var selectedId = readSessionObject(),\r\n                    lista = getList();\r\n\r\n                //// Se a lista for vazia então retorna index -1 e item null...\r\n                //if (lista.length == 0) return { index: 0, item: null };\r\n\r\n                // Se ainda não estiver nenhum valor seleccionado na sessionObject então selecciona o primeiro...\r\n                if (selectedId == null) {\r\n                    setSelected(lista[0]);\r\n                    return { index: 0, item: lista[0] };\r\n\r\n                    // Senão vai tentar encontrar o id na lista. Se encontrar devolve o index e o item, senão devolve o primeiro da lista...\r\n                } else {\r\n                    for (var i = 0; i < lista.length; i++) {\r\n                        if (lista[i].ID === selectedId) {\r\n                            return { index: i, item: lista[i] };\r\n                        }\r\n                    }\r\n                    return { index: 0, item: lista[0] };\r\n                }\r\n            },\r\n\r\n            getSelectedIndex = function () {\r\n                return getSelected().index;\r\n            },\r\n\r\n            getSelectedItem = function () {\r\n                return getSelected().item;\r\n            },\r\n\r\n            setSelected = function (item) {\r\n                var connState = $.connection.hardwareHub.connection.state;\r\n                var conn = $.connection.hardwareHub;\r\n                if (connState !== $.connection.connectionState.connected) {\r\n                    quabelor.showAlertError(\"");


            
            #line 352 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                                     Write(MioResources.Strings.Nao_existe_ligacao_ao_servidor);

            
            #line default
            #line hidden
this.WriteLiteral("!\");\r\n                } else {\r\n                    updateSessionObject(item.ID);\r\n                    $(spanId).text(item.Name);\r\n                    $(\"#grid-refeitorio-estatisticas-principal\").data(\"kendoGrid\").dataSource.read();\r\n                    console.log(\"setSelected refeitorioID:\" + readRefeitorioID());\r\n                    conn.server[hubMethod](readRefeitorioID(),\r\n                        item.ID).done(function (result) {\r\n                            console.log(hubMethod + \" -> result:\" + result);\r\n                            if (result) {\r\n                                console.log(\"set selected \" + item.ID+ \",\" + item.Name);\r\n\r\n\r\n\r\n\r\n                            }\r\n                        }).fail(function (e) {\r\n                            console.log(\"setSelected\");\r\n                            console.log(e);\r\n                        });\r\n                }\r\n            },\r\n\r\n            changeToId = function (newId) {\r\n                var listItems = getList();\r\n                updateSessionObject(newId);\r\n                var item = getSelectedItem();\r\n                $(spanId).text(item.Name);\r\n            },\r\n\r\n            checkPeriodos = function () {\r\n                if (offlineList) {\r\n                    var d = new Date();\r\n                    d.setSeconds(0, 0);\r\n\r\n                    var dataAtual = moment(d).utc();\r\n                    var selectedItem = getSelectedItem();\r\n\r\n                    var newItem = offlineList.filter(item => {\r\n                        return item != selectedItem && dataAtual.isSame(moment(item.HoraInicio).utc()) == true;\r\n                    })[0];\r\n\r\n                    if (newItem) {\r\n                        setSelected(newItem);\r\n                    }\r\n                }\r\n            }\r\n\r\n        changeItem = function () {\r\n            var nextIndex = getSelectedIndex() + 1,\r\n                lista = getList();\r\n            if (nextIndex == lista.length) nextIndex = 0;\r\n\r\n            setSelected(lista[nextIndex]);\r\n            return lista[nextIndex];\r\n        };\r\n\r\n        // valores pré-definidos\r\n        var lista = getList();\r\n        $(spanId).text(lista[0].Name);\r\n\r\n        // public members\r\n        return {\r\n            updateList: updateList,\r\n            changeItem: changeItem,\r\n            inited: inited,\r\n            changeToId: changeToId,\r\n            checkPeriodos: checkPeriodos,\r\n            setSelected: setSelected\r\n        };\r\n\r\n    };\r\n\r\n    // inicializar periodos e turnos\r\n    var refeitorioPeriodos = refeitorioChangeFunction({\r\n        sessionObject: \"RefeitorioPeriodoIdSelected\",\r\n        spanId: \"#identificacao-periodo\",\r\n        hubMethod: \"saveRefeitorioPeriodo\"\r\n    });\r\n    var refeitorioTurnos = refeitorioChangeFunction({\r\n        sessionObject: \"RefeitorioTurnoIdSelected\",\r\n        spanId: \"#identificacao-turno\",\r\n        hubMethod: \"saveRefeitorioTurno\"\r\n    });\r\n\r\n    // Loop que espera que a ligação do hardware hub esteja estabelecida para inicializar os períodos e os turnos\r\n    function checkRefeitorioHubConnection() {\r\n\r\n        var connState = $.connection.hardwareHub.connection.state\r\n        if (connState === $.connection.connectionState.connected) {\r\n\r\n                $.when(periodosInit(), turnosInit()).done(function (periodoIdSelected, turnoIdSelected) {\r\n                    quabelor.hardware.joinGroupsRefeitorios(periodoIdSelected, turnoIdSelected);\r\n                    new quabelor.timer.timer(refeitorioPeriodos.checkPeriodos, 1000).start();\r\n                });\r\n\r\n        } else {\r\n            setTimeout(checkRefeitorioHubConnection, 500);\r\n        }\r\n    };\r\n\r\n    function periodosInit() {\r\n        console.log(\"periodosInit start\");\r\n        var deferred = $.Deferred();\r\n        if (refeitorioPeriodos.inited == false) {\r\n            quabelor.ajax.blockCall(\"");


            
            #line 469 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                              Write(Url.Action("GetPeriodosSelecionado_Read", "ProdPeriodos"));

            
            #line default
            #line hidden
this.WriteLiteral("\")\r\n                .done(function (data) {\r\n                    if (dat" +
"a.Ok) {\r\n                        console.log(\"periodosInit:\" + JSON.stringify(da" +
"ta));\r\n                        refeitorioPeriodos.updateList(data.Value);\r\n     " +
"                   var periodoSelected = data.Value.filter(item => {\r\n            " +
"                return item.Selected == true;\r\n                        })[0];\r\n  " +
"                      refeitorioPeriodos.setSelected(periodoSelected);\r\n           " +
"             deferred.resolve(periodoSelected.ID);\r\n                    } else {\r\n" +
"                        quabelor.showAlertError(data.Message);\r\n                  " +
"      deferred.reject();\r\n                    }\r\n                })\r\n            " +
".fail(function () {\r\n                quabelor.showAlertError(\"");


            
            #line 486 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                                     Write(MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_carregar_os_periodos));

            
            #line default
            #line hidden
this.WriteLiteral(".\");\r\n                deferred.reject();\r\n            });\r\n        } e" +
"lse {\r\n            deferred.reject();\r\n        }\r\n        return deferred.promi" +
"se();\r\n    };\r\n\r\n    function turnosInit() {\r\n        console.log(\"turnosInit" +
" start\");\r\n        var deferred = $.Deferred();\r\n        if (refeitorioTurnos.i" +
"nited == false) {\r\n            quabelor.ajax.blockCall(\"");


            
            #line 495 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                              Write(Url.Action("GetTurnos_Read", "ProdTurnos"));

            
            #line default
            #line hidden
this.WriteLiteral("\")\r\n                .done(function (data) {\r\n                    if (dat" +
"a.Ok) {\r\n                        console.log(\"turnosInit:\" + JSON.stringify(data" +
"));\r\n                        data.Value.unshift({ ID: -1, Name: \"");


            
            #line 498 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                                                          Write(MvcExtensions.Raw(MioResources.Strings.TodosTurnos));

            
            #line default
            #line hidden
this.WriteLiteral("\" });\r\n                        var turnoSelected = refeitorioTurnos.updateL" +
"ist(data.Value);\r\n                        refeitorioTurnos.setSelected(turnoSele" +
"cted);\r\n                        deferred.resolve(turnoSelected.ID);\r\n             " +
"       } else {\r\n                        quabelor.showAlertError(data.Message);\r\n  " +
"                      deferred.reject();\r\n                    }\r\n                }" +
")\r\n            .fail(function () {\r\n                quabelor.showAlertError(\"");


            
            #line 509 "..\..\Views\Refeitorio\RefeitorioHorizontal.cshtml"
                                     Write(MvcExtensions.Raw(MioResources.Strings.Nao_foi_possivel_carregar_os_turnos));

            
            #line default
            #line hidden
this.WriteLiteral(".\");\r\n                deferred.reject();\r\n            });\r\n        } e" +
"lse {\r\n            deferred.reject();\r\n        }\r\n        return deferred.promi" +
"se();\r\n    };\r\n\r\n    function refeitorioPeriodosChange(evt) {\r\n        evt.stop" +
"Propagation();\r\n        evt.preventDefault();\r\n        refeitorioPeriodos.change" +
"Item();\r\n        quabelor.timeline.refreshStatGrids();\r\n        return false;\r\n   " +
" }\r\n\r\n    function refeitorioTurnosChange(evt) {\r\n        evt.stopPropagation();" +
"\r\n        evt.preventDefault();\r\n        refeitorioTurnos.changeItem();\r\n        " +
"quabelor.timeline.refreshStatGrids();\r\n        return false;\r\n    }\r\n\r\n    var s" +
"oundChannel = new Audio();\r\n    quabelor.timeline.playBuzzer = function () {\r\n   " +
"     soundChannel.src = document.getElementById(\"buzz-audio\").src;\r\n        sou" +
"ndChannel.load();\r\n        soundChannel.play();\r\n    };\r\n\r\n    quabelor.timeline" +
".playOk = function () {\r\n        soundChannel.src = document.getElementById(\"vali" +
"d-access-audio\").src;\r\n        soundChannel.load();\r\n        soundChannel.play()" +
";\r\n    };\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
