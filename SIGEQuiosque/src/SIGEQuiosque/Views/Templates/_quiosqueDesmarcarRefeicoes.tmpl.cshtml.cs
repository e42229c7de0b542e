#pragma warning disable 1591

namespace SIGEQuiosque.Views.Templates
{
    using QuabeLor.Pages.HtmlHelpers;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// Class for _quiosqueDesmarcarRefeicoes_tmpl
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueDesmarcarRefeicoes.tmpl.cshtml")]
    public class _quiosqueDesmarcarRefeicoes_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueDesmarcarRefeicoes_tmpl()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-desmarcar-refeicoes-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-desmarcar-refeicoes-container\"></div>\r\n</script>\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-desmarcar-refeicoes-list-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");


            
            #line 19 "..\..\Views\Templates\_quiosqueDesmarcarRefeicoes.tmpl.cshtml"
     Write(Html.Micro().GridTouch<SIGE.Business.Data.Projections.RefeicaoParaDesmarcar>(c =>
        {
            c.Bound(x => x.Id).Hidden();
            c.Bound(x => x.Data).Title(QuabeLor.Pages.Resources.QuabeLorPages.Data).Width("10%")
                .Format("{0:dd/MM/yyyy}");
            c.Bound(x => x.Refeitorio).Title(CalteviaResources.Strings.Refeitorio);
            c.Bound(x => x.Periodo).Title(CalteviaResources.Strings.Periodo);
            c.Bound(x => x.RefeicoesMarcadas).Title(CalteviaResources.Strings.Marcadas).Width("10%");
            c.Bound(x => x.RefeicoesConsumidas).Title(CalteviaResources.Strings.Consumidas).Width("10%");
            c.Bound(x => x.PrecoTotal).Title(QuabeLor.Pages.Resources.QuabeLorPages.Total).Width("10%")
                .Format("{0:c}");
        }, new QuabeLor.Pages.ViewModels.GridPagerOptionsViewModel
        {
            GridId = "desmarcar-refeicoes-grid",
            ContainerId = "desmarcar-refeicoes-grid-container",
            PageSize = 10,
            Width = "100%",
            
            ReadControllerName = "Refeicoes",
            ReadActionName = "GetRefeicoesParaDesmarcar",
            ReadActionDataParametersHandler = "_getPOSUtilizadorId",
            DrawExtraButtons = true,
            DrawInfo = true,
            ModelId = "Id",
            ToClientTemplate = true,
            SortDir = "asc",
            SortField = "Data",
            GridInFullPage = false,
            HtmlAttributes = new System.Collections.Generic.Dictionary<string, object>
            {
                { "data-bind", "events: {dataBound: dataBound, change: onChange}" }
            },
            GridButtonsOnTop = false
        }, new QuabeLor.Pages.ViewModels.ButtonBuilder()
                 .Add("desmarcar-refeicao-button", "", "AnularRefeicoes",
                 "quabelor.quiosque.HandleDesmarcarRefeicoesPage.desmarcarRefeicao", "", true, CalteviaResources.Strings.Desmarcar)));
        
            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n");

            
            #line 58 "..\..\Views\Templates\_quiosqueDesmarcarRefeicoes.tmpl.cshtml"
Write(Html.Partial("_DesmarcarRefeicoesWindowTemplate"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _getPOSUtilizadorId() {\r\n        var userInSession = quabelor.getSes" +
"sionObject(\"POSUserInSession\");\r\n        if (userInSession != undefined)\r\n    " +
"        return { utilizadorId: userInSession.UserId };\r\n    }\r\n\r\n    desmarcarR" +
"efeicoesModel = kendo.observable({\r\n        dataBound: function (arg) {\r\n       " +
"     quabelor.quiosque.HandleDesmarcarRefeicoesPage.onGridDataBoundEvent($(\"#desma" +
"rcar-refeicoes-grid\").data(\"kendoGrid\"));\r\n        },\r\n        onChange: funct" +
"ion (eventArgs) {\r\n        }\r\n    });\r\n\r\n    function _desmarcarRefeicoesAlread" +
"yViewShownCallback() {\r\n        $(\"#desmarcar-refeicoes-grid\").data(\"kendoGrid" +
"\").dataSource.fetch(function () { });\r\n    }\r\n\r\n    function _desmarcarRefeicoe" +
"sViewShownCallback() {\r\n        $(\"#quiosque-functionality-bar-wrapper .functio" +
"nality-bar\").find(\".functionality-bar-icon\").attr(\"src\", \"");


            
            #line 86 "..\..\Views\Templates\_quiosqueDesmarcarRefeicoes.tmpl.cshtml"
                                                                             Write(Url.Content("~/Content/icons/Quiosque/icone_marcarrefeicoes.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters" +
".QuiosqueSistema, \"marcarrefeicoes\",\r\n                    \"");


Write(Html.Raw(CalteviaResources.Strings.Desmarcar_refeicoes.ToUpper()));

WriteLiteral("\", \"item-func-marcarrefeicoes\");\r\n    }\r\n\r\n");

WriteLiteral("    ");


            
            #line 95 "..\..\Views\Templates\_quiosqueDesmarcarRefeicoes.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-desmarcar-refeicoes-template",
        "quabelor.quiosque.HandleDesmarcarRefeicoesPage.renderDesmarcarRefeicoesPage",
        "_desmarcarRefeicoesAlreadyViewShownCallback", "_desmarcarRefeicoesViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
