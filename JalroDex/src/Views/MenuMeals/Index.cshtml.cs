namespace JalroDex.Views.MenuMeals {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using QuabeLor.Pages.MVC.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MenuMeals/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<SIGE.Business.ViewModels.MenuMealsOptions> {
        public Index() {
        }
        public override void Execute() {
WriteLiteral("\r\n\r\n");

     
 ViewBag.Title = MvcExtensions.Raw(MioResources.Strings.Refeicoes);
          int numSopas = SIGE.Business.Apps.App.Parametros.Refeitorio.NumerodeSopas;
          int numPratos = SIGE.Business.Apps.App.Parametros.Refeitorio.NumerodePratos;
          int numSaladas = SIGE.Business.Apps.App.Parametros.Refeitorio.NumerodeSaladas;
          int numSobremesas = SIGE.Business.Apps.App.Parametros.Refeitorio.NumerodeSobremesas;
          int numBebidas = SIGE.Business.Apps.App.Parametros.Refeitorio.NumeroDeBebidas;
          
WriteLiteral(@"<script id=""menu-meals-item-content-template"" type=""text/x-kendo-template"">
    # if (data.ID > 0 || data.LinhaExtraRefeicoesMultiplas) { #
    <div class=""menu-meals-item #: data.ColunaClasse # #= data.statusClass #"" data-menu-meals-item=""#: data.ID #"" data-menu-meals-item-group=""#: data.Tipo #"" data-menu-meals-item-object='{ ""ID"": #: data.ID #, ""ProdutoID"": #: data.ProdutoID #, ""Tipo"": #: data.Tipo #, ""Consumida"": #: data.Consumida #, ""refSopa"": #: data.refSopa #, ""refPrato"": #: data.refPrato #, ""refSalada"": #: data.refSalada #, ""refSobremesa"": #: data.refSobremesa #, ""LinhaExtraRefeicoesMultiplas"": #: data.LinhaExtraRefeicoesMultiplas # }'>
        <h5 class=""text-uppercase text-center menu-meals-item-title visible-xs visible-sm"">#= data.descricaoPrato #</h5>
        <div class=""menu-meals-item-image-container overlay"">
             <img width=""100px"" src=""");
Write(Url.Action("GetImagem", "Account"));
WriteLiteral(@"?id=#: data.Imagem #&tipo=0"" class=""img-responsive menu-meals-item-image"" />
        </div>
        <p class=""text-center menu-meals-item-description"">#: data.Descricao #</p>
    </div>
    # } else { #
    <div class=""menu-meals-item #: data.ColunaClasse # menu-meals-item-no-meal""></div>
    # } #
</script>

<script type=""text/javascript"">

    $(document).ready(function () {

       var menuMealsWidget = $(""#casa-menu-meals-main-container"").menuMeals({
            urlSave: '");
Write(Url.Action("SaveMeals", "MenuMeals"));
WriteLiteral("',\r\n            urlLoad: \'");
Write(Url.Action("LoadMenuMeals", "MenuMeals"));
WriteLiteral("\',\r\n            isReadOnly: ");
Write(Model.ReadOnly.ToString().ToLower());
WriteLiteral(",\r\n            refeicoesMultiplas: ");
Write(Model.RefeicoesMultiplas.ToString().ToLower());
WriteLiteral(@",
            isBase: false,
            itemTemplateId: 'menu-meals-item-content-template',
            numSopas:");
Write(numSopas);
WriteLiteral(",\r\n            numPratos:");
Write(numPratos);
WriteLiteral(",\r\n            numSaladas:");
Write(numSaladas);
WriteLiteral(",\r\n            numSobremesas:");
Write(numSobremesas);
WriteLiteral(",\r\n            numBebidas:");
Write(numBebidas);
WriteLiteral(@",
        });

        menuMealsWidget.menuMeals(""loadCurrentWeek"");
    });


</script>
<div  id=""casa-menu-meals-main-container"" class=""boot-prefix height100"">
    <div class=""container-fluid"">
        <div class=""row"">
            <div class=""col-xs-12 text-center"">
                <div class=""btn-group sg-meals-navigation sg-menu-meals-navigation"">
                    <button class=""sg-meals-navigation-previous"" data-calendar-nav=""prev"">
                        <span class=""sg-btn-floating sg-btn-previous sg-btn-small"" title=""");
Write(MvcExtensions.Raw(MioResources.Strings.Semana_anterior));
WriteLiteral(@"""/>
                    </button>
                    <button class=""sg-meals-navigation-info"" data-calendar-nav=""label""></button>
                    <button class=""sg-meals-navigation-next"" data-calendar-nav=""next"">
                        <span class=""sg-btn-floating sg-btn-next sg-btn-small"" title=""");
Write(MvcExtensions.Raw(MioResources.Strings.Semana_seguinte));
WriteLiteral(@"""/>
                    </button>
                </div>
            </div>
        </div>

        <div class=""row"">
            <div class=""col-xs-12 sg-container"" id=""sg-container-menu-meals"">
                <div>
                    <div class=""sg-container-top-icon"">
                        <span class=""sg-btn-floating sg-btn-meals sg-btn-large"" title=""");
Write(MvcExtensions.Raw(MioResources.Strings.Refeicoes));
WriteLiteral(@"""/>
                    </div>
                    <div class=""sg-container-content"">
                        <div class=""sg-container-content-body"">
");
WriteLiteral("                            ");
Write(Html.Partial("~/Views/MenuMeals/_MenuMeals.cshtml"));
WriteLiteral(@"
                        </div>
                    </div>
                </div>
            </div>
        </div>

        <div class=""row"">
            <div class=""col-xs-12 text-center"">
                <div class=""sg-menu-meals-submit-container"">
");
     if (!Model.Base) {
WriteLiteral("                        <p>");
Write(MvcExtensions.Raw(Model.HoraFimMarcacao));
WriteLiteral("</p>\r\n");
     }
WriteLiteral(@"                    <button class=""submit-button"">
                        <span class=""sg-btn sg-btn-check sg-btn-large"" title=""");
Write(MvcExtensions.Raw(MioResources.Strings.CompraRefeicao));
WriteLiteral(@""">
                        </span>
                    </button>
                </div>
            </div>
        </div>
    </div>
</div>");
        }
    }
}
#pragma warning restore 1591
