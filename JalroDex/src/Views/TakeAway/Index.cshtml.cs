namespace JalroDex.Views.TakeAway
{
    #line 1 "..\..\Views\TakeAway\Index.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.MVC.Extensions;
    using MioResources;
    using SIGE.Business.ViewModels;
    using System.Threading;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TakeAway/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<object>
    {
        public Index()
        {
        }
        public override void Execute()
        {
            
            #line 6 "..\..\Views\TakeAway\Index.cshtml"
  
    ViewBag.Title = MvcExtensions.Raw(MioResources.Strings.Refeicoes);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n<script>\r\n\r\n    if (businessCart) businessCart = null;\r\n\r\n    var busin" +
"essCart = $(document).businessCart(\r\n    {\r\n        cookieName: \"businessCart" +
"\",\r\n        addToCartProperties: {\r\n            checkForDuplications: true" +
",\r\n            fieldsToCompare: [\"ID\"],\r\n            addQuantityOnDuplications" +
": true,\r\n            quantityField: \"Quantity\"\r\n        },\r\n        addToCa" +
"rtButtonSelector: \"[data-cart-action=\'add\']\",\r\n        removeFromCartButtonSel" +
"ector: \"[data-cart-action=\'remove\']\",\r\n        dataObject: {\r\n            " +
"method: \"attribute\",\r\n            handler: \"data-cart-object\",\r\n        },\r" +
"\n        onInit: function () { return true; },\r\n        afterAddToCartExistantIt" +
"em: function () { return true; },\r\n        beforeAddToCart: function () { return" +
" true; },\r\n        afterAddToCart: function (object) {\r\n            var templa" +
"te = kendo.template($(\"#sg-cart-table-item-template\").html());\r\n            var" +
" data = object; //Data with HTML tags\r\n            var result = template(data);" +
" //Pass the data to the compiled template\r\n            $(\".sg-cart-table > tbod" +
"y\").append(result); //display \"Todd\" in a bold font weight\r\n            $(\".sg-" +
"cart-table > tbody > .sg-cart-table-item:last\").fadeIn(\'300\');\r\n            bu" +
"sinessCart.total += object.PricePerUnit;\r\n            $(\"#total-value\").html(mi" +
"croio.helpers.formatCurrency(businessCart.total, true));\r\n        },\r\n        " +
"afterChangeQuantity: function (object) {\r\n            $(\".sg-cart-table [data-c" +
"art-item-id=\'\" + object[\"ID\"] + \"\'] .sg-cart-table-item-qty\").text(object[\"Qu" +
"antity\"]);\r\n            $(\".sg-cart-table [data-cart-item-id=\'\" + object[\"ID\"]" +
" + \"\'] .sg-cart-table-item-price\").text(kendo.toString(Number(object[\"PricePerUn" +
"it\"]) * Number(object[\"Quantity\"]), \"0.00€\"));\r\n            businessCart.total" +
" += object.PricePerUnit;\r\n            $(\"#total-value\").html(quabelor.helpers.for" +
"matCurrency(businessCart.total, true));\r\n        },\r\n        afterRemoveFromCa" +
"rt: function (object, value) {\r\n            $(\"tr[data-cart-item-id=\'\" + object." +
"ID + \"\']\").remove();\r\n            businessCart.total -= value;\r\n            $" +
"(\"#total-value\").html(quabelor.helpers.formatCurrency(businessCart.total, true))" +
";\r\n            return true;\r\n        }\r\n    });\r\n\r\n    var calendar = $(\"#sg-" +
"meals-calendar\").calendar(\r\n    {\r\n        language: \'");

            
            #line 63 "..\..\Views\TakeAway\Index.cshtml"
              Write(System.Threading.Thread.CurrentThread.CurrentCulture.CompareInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n            tmpl_path: \"");

            
            #line 64 "..\..\Views\TakeAway\Index.cshtml"
                  Write(Url.Content("~/Content/bootstrap-calendar/tmpls/"));

            
            #line default
            #line hidden
WriteLiteral(@""",
        view: ""day"",
        views: {
            year: {
                enable: 0
            },
            month: {
                enable: 0
            },
            week: {
                enable: 0
            },
            day: {
                enable: 1
            }
        },
        events_source: [],
        onAfterViewLoad: function (view) {
            $('.btn-group button[data-calendar-nav=""label""]').text(this.getTitle());
            businessCart.functions.clearCart();
            if ($(""#sg-menu-products-list"").data(""kendoListView""))
                $(""#sg-menu-products-list"").data(""kendoListView"").dataSource.read();
            $.get(""");

            
            #line 90 "..\..\Views\TakeAway\Index.cshtml"
              Write(Url.Action("GetCartTableByDate", "TakeAway"));

            
            #line default
            #line hidden
WriteLiteral("\", { date: kendo.toString(this.getStartDate(), \"MM/dd/yyyy\") }, function (" +
"data) {\r\n                $(\".sg-cart-table\").replaceWith(data);\r\n\r\n            " +
"});\r\n            $(\"#total-value\").html(kendo.toString(0, \"C2\"));\r\n           " +
" businessCart.total = 0;\r\n\r\n        },\r\n        onBeforeViewLoad: function (vie" +
"w) {\r\n            console.log(this.getStartDate());\r\n        }\r\n    });\r\n\r\n "+
"   $(document).ready(function () {\r\n        $(\'.btn-group button[data-calendar" +
"-nav]\').each(function () {\r\n            var $this = $(this);\r\n            $this" +
".click(function () {\r\n                calendar.navigate($this.data(\'calendar-na" +
"v\'));\r\n                $(\"#submit-container span.sg-btn-check\").hide();\r\n      " +
"      });\r\n        });\r\n    });\r\n    businessCart.total = 0;\r\n</script>\r\n\r\n<d" +
"iv");

WriteLiteral(" class=\"container-fluid\"");

WriteLiteral(" id=\"take-away\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"col-xs-12 text-center\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"btn-group sg-meals-navigation\"");

WriteLiteral(">\r\n                <button");

WriteLiteral(" class=\"sg-meals-navigation-previous\"");

WriteLiteral(" data-calendar-nav=\"prev\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-previous sg-btn-small\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4364), Tuple.Create("\"", 4399)
, Tuple.Create(Tuple.Create("", 4372), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Mes_anterior)
, 4372), false)
);

WriteLiteral(" />\r\n                </button>\r\n                <button");

WriteLiteral(" class=\"sg-meals-navigation-info\"");

WriteLiteral(" data-calendar-nav=\"label\"");

WriteLiteral("></button>\r\n                <button");

WriteLiteral(" class=\"sg-meals-navigation-next\"");

WriteLiteral(" data-calendar-nav=\"next\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-next sg-btn-small\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4684), Tuple.Create("\"", 4718)
, Tuple.Create(Tuple.Create("", 4692), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Proximo_Mes)
, 4692), false)
);

WriteLiteral(" />\r\n                </button>\r\n            </div>\r\n        </div>\r\n    </" +
"div>\r\n    <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"col-xs-12 col-sm-12 sg-container\"");

WriteLiteral(">\r\n            <div>\r\n                <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-meals sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5025), Tuple.Create("\"", 5050)
, Tuple.Create(Tuple.Create("", 5033), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.TakeAway
, 5033), false)
);

WriteLiteral(@"></span>
                </div>
                <div class=""sg-container-content"">
                    <div class=""sg-container-content-body"">
                        <div class=""row row-eq-height"">
                            <div class=""col-md-8 sg-cart-content"">
");

WriteLiteral("                                ");

            
            #line 137 "..\..\Views\TakeAway\Index.cshtml"
                           Write(Html.Partial("_MenuProducts"));

            
            #line default
            #line hidden
WriteLiteral(@"
                            </div>
                            <div class=""col-md-4"">
");

WriteLiteral("                                ");

            
            #line 140 "..\..\Views\TakeAway\Index.cshtml"
                           Write(Html.Partial("_CartTable", new List<LvCartIten>()));

            
            #line default
            #line hidden
WriteLiteral(@"
                                <div id=""submit-container"">
                                    <div id=""total"">
                                        <span> ");

            
            #line 143 "..\..\Views\TakeAway\Index.cshtml"
                                          Write(MioResources.Strings.Total);

            
            #line default
            #line hidden
WriteLiteral(":</span><span");

WriteLiteral(" id=\"total-value\"");

WriteLiteral("></span>\r\n                                    </div>\r\n                    " +
"                <button");

WriteLiteral(" onclick=\"onClick_SaveTakeAway();\"");

WriteLiteral("> <span");

WriteLiteral(" class=\"sg-btn sg-btn-check sg-btn-large\"");

WriteLiteral("></span></button>\r\n                                </div>\r\n                  " +
"          </div>\r\n                        </div>\r\n                    </div>\r\n" +
"                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n" +
"\r\n\r\n<script");

WriteLiteral(" type=\"text/x-kendo-tmpl\"");

WriteLiteral(" id=\"sg-cart-table-item-template\"");

WriteLiteral(">\r\n    <tr class=\"sg-cart-table-item\" data-cart-action=\"remove\" data-cart-objec" +
"t=\'{ \"ID\": #: ID #, \"Deleted\": false }\' data-cart-item-id=\'#: ID #\' style=\"displ" +
"ay: none\">\r\n        <td>\r\n            <button class=\"sg-cart-table-item-remove-" +
"btn\">\r\n                <span class=\"sg-btn sg-btn-close sg-btn-small\"></span>\r" +
"\n            </button>\r\n        </td>\r\n        <td class=\"sg-cart-table-item-q" +
"ty sg-color\">#: Quantity #</td>\r\n        <td>#: Name #</td>\r\n        <td class=" +
"\"sg-cart-table-item-price\">#: kendo.toString(Number(Quantity) * Number(PricePe" +
"rUnit), \"c2\") #</td>\r\n    </tr>\r\n</script>\r\n\r\n");

        }
    }
}
