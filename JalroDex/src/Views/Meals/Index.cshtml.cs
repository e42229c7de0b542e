namespace JalroDex.Views.Meals {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages.Html;
    using System.Web.Security;
    using JalroDex;
    using JalroDex.Enums;
    using SIGE.Business.Logica.Autenticacao;
    using SIGE.Business.Apps;
    using QuabeLor.Pages.MVC.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Meals/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<object> {
        public Index() {
        }
        public override void Execute() {
            
            #line 3 "..\..\Views\Meals\Index.cshtml"
     
            
            #line default
            #line hidden
            
            #line 5 "..\..\Views\Meals\Index.cshtml"
ViewBag.Title = MvcExtensions.Raw(MioResources.Strings.Refeicoes);

            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Meals\Index.cshtml"
ViewBag.SelectedItemMenuTipo = MainMenuTipos.Refeicoes;

            
            #line default
            #line hidden
            
            #line 8 "..\..\Views\Meals\Index.cshtml"
SIGE.Business.Logica.Autenticacao.PortalUserInfo uInfo = ((SigeWebIdentity)User.Identity).UserInfo as SIGE.Business.Logica.Autenticacao.PortalUserInfo;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"container\"");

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

WriteAttribute("title", Tuple.Create(" title=\"", 553), Tuple.Create("\"", 588)
            
            #line 16 "..\..\Views\Meals\Index.cshtml"
, Tuple.Create(Tuple.Create("", 561), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Mes_anterior)
            
            #line default
            #line hidden
, 561), false)
);

WriteLiteral(" />\r\n                </button>\r\n                <button");

WriteLiteral(" class=\"sg-meals-navigation-info\"");

WriteLiteral(" data-calendar-nav=\"label\"");

WriteLiteral("></button>\r\n                <button");

WriteLiteral(" class=\"sg-meals-navigation-next\"");

WriteLiteral(" data-calendar-nav=\"next\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-next sg-btn-small\"");

WriteAttribute("title", Tuple.Create(" title=\"", 873), Tuple.Create("\"", 907)
            
            #line 19 "..\..\Views\Meals\Index.cshtml"
, Tuple.Create(Tuple.Create("", 881), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Proximo_Mes)
            
            #line default
            #line hidden
, 881), false)
);

WriteLiteral(" />\r\n                </button>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container\"");

WriteLiteral(">\r\n            <div>\r\n                <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-meals sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1232), Tuple.Create("\"", 1264)
            
            #line 29 "..\..\Views\Meals\Index.cshtml"
, Tuple.Create(Tuple.Create("", 1240), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Refeicoes)
            
            #line default
            #line hidden
, 1240), false)
);

WriteLiteral(" />\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-header\"");

WriteLiteral(">\r\n");

            
            #line 32 "..\..\Views\Meals\Index.cshtml"
                         if (!SIGE.Business.Data.DOLicenca.IsSaoJoaoBrito())
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <div");

WriteLiteral(" class=\"sg-container-content-header-action\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-more sg-btn-medium\"");

WriteLiteral(" id=\"sg-new-meal\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1668), Tuple.Create("\"", 1704)
            
            #line 34 "..\..\Views\Meals\Index.cshtml"
, Tuple.Create(Tuple.Create("", 1676), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Nova_refeicao)
            
            #line default
            #line hidden
, 1676), false)
);

WriteLiteral(" />\r\n                            </div>\r\n");

            
            #line 36 "..\..\Views\Meals\Index.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" id=\"sg-meals-calendar\"");

WriteLiteral("></div>\r\n                    </div>\r\n                    <hr />\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-legend\"");

WriteLiteral(">\r\n                        <ul");

WriteLiteral(" class=\"list-inline sg-meals-legend-list\"");

WriteLiteral(">\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-consumed-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 56 "..\..\Views\Meals\Index.cshtml"
                                                                                                 Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_consumida));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-consumed-not-booked-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 61 "..\..\Views\Meals\Index.cshtml"
                                                                                                         Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_consumida_nao_marcada));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-not-consumed-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 66 "..\..\Views\Meals\Index.cshtml"
                                                                                                 Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_nao_consumida));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-booked-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 71 "..\..\Views\Meals\Index.cshtml"
                                                                                                     Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_ja_marcada));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-not-booked-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 76 "..\..\Views\Meals\Index.cshtml"
                                                                                                 Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_nao_marcada));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-available-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 81 "..\..\Views\Meals\Index.cshtml"
                                                                                                     Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_disponivel));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                            <li>\r\n                                <span");

WriteLiteral(" class=\"sg-btn sg-btn-not-available-meal sg-btn-medium\"");

WriteLiteral("></span>\r\n                                <span");

WriteLiteral(" class=\"text-uppercase sg-meals-legend-list-span\"");

WriteLiteral(">");

            
            #line 86 "..\..\Views\Meals\Index.cshtml"
                                                                                                 Write(MvcExtensions.Raw(MioResources.Strings.Refeicao_indisponivel));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            </li>\r\n                        </ul>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    function newMeal(e) {\r\n        var _element = $(e.target),\r\n            _target = _element.closest(\"#cal-slide-box\").prev(\".cal-row-fluid.cal-before-eventlist\")\r\n                .find(\".cal-cell:first-child .cal-month-day span\"),\r\n            _targetDate = _target.data(\"cal-date\");\r\n\r\n        JITRouter.navigate(\"");

            
            #line 109 "..\..\Views\Meals\Index.cshtml"
                      Write(Url.Action("Index", "ScheduledMeals"));

            
            #line default
            #line hidden
WriteLiteral("?targetDate=\" + _targetDate,\r\n            function () { },\r\n            null,\r\n            null,\r\n            false,\r\n            \"");

            
            #line 114 "..\..\Views\Meals\Index.cshtml"
            Write(MvcExtensions.Raw(MioResources.Strings.Refeicoes));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            function () { });\r\n    };\r\n\r\n    $(document).ready(function () {\r\n        var schoolBreaks = [],\r\n            schoolHolidays = [];\r\n\r\n        var calendar = $(\"#sg-meals-calendar\").calendar({\r\n            language: \'");

            
            #line 123 "..\..\Views\Meals\Index.cshtml"
                  Write(System.Threading.Thread.CurrentThread.CurrentCulture.CompareInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n            tmpl_path: \'");

            
            #line 124 "..\..\Views\Meals\Index.cshtml"
                   Write(Url.Content("~/Content/bootstrap-calendar/tmpls/"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n            views: {\r\n                year: {\r\n                    enable: 0\r\n                },\r\n                month: {\r\n                    enable: 1\r\n                },\r\n                week: {\r\n                    enable: 0\r\n                },\r\n                day: {\r\n                    enable: 0\r\n                }\r\n            },\r\n            events_source: \'");

            
            #line 141 "..\..\Views\Meals\Index.cshtml"
                       Write(Url.Action("GetRefeicoes", "Meals"));

            
            #line default
            #line hidden
WriteLiteral("\' + \'?uid=\' + quabelor.casa.accountSelected(),\r\n            onAfterEventsLoad: function (events) {\r\n                $.each(events,\r\n                    function (index, item) {\r\n                        switch (item.type) {\r\n                            case \'holiday\':\r\n                                schoolHolidays.push({\r\n                                    id: item.id,\r\n                                    name: item.title\r\n                                });\r\n                                break;\r\n                            case \'break\':\r\n                                schoolBreaks.push(item.id);\r\n                                break;\r\n                        }\r\n                    });\r\n            },\r\n            onAfterViewLoad: function () {\r\n                $(\'.btn-group button[data-calendar-nav=\"label\"]\').text(this.getTitle());\r\n\r\n                $.each(schoolBreaks,\r\n                    function (index, item) {\r\n                        var $item = $(\'#sg-meals-calendar\').find(\'a[data-event-id=\"\' + item + \'\"]\');\r\n\r\n                        $item.text(quabelor.resources.InterrupcaoEscolar);\r\n                        $item.closest(\'.cal-month-day\').css(\'background-color\', \'#CC6633\');\r\n                    });\r\n\r\n                $.each(schoolHolidays,\r\n                    function (index, item) {\r\n                        var $item = $(\'#sg-meals-calendar\').find(\'a[data-event-id=\"\' + item.id + \'\"]\');\r\n\r\n                        $item.text(item.name);\r\n                        $item.closest(\'.cal-month-day\').css(\'background-color\', \'#66CCFF\');\r\n                    });\r\n\r\n                // Martelada para não abrir detalhes refeição\r\n                $(\".cal-month-day\").unbind(\"click\");\r\n                $(\".cal-month-day\").on(\"click\",\r\n                    function (e) {\r\n                        if (\'");

            
            #line 170 "..\..\Views\Meals\Index.cshtml"
                       Write(SIGE.Business.Data.DOLicenca.IsSaoJoaoBrito().ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\' === \'true\') return;\r\n\r\n                        var _targetDate = $(this).find(\".pull-right\").data(\"cal-date\");\r\n\r\n                        JITRouter.navigate(\"");

            
            #line 173 "..\..\Views\Meals\Index.cshtml"
                                   Write(Url.Action("Index", "ScheduledMeals"));

            
            #line default
            #line hidden
WriteLiteral("?targetDate=\" + _targetDate,\r\n                            function () { },\r\n                            null,\r\n                            null,\r\n                            false,\r\n                            \"");

            
            #line 178 "..\..\Views\Meals\Index.cshtml"
                            Write(MvcExtensions.Raw(MioResources.Strings.Refeicoes));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                            function () { });\r\n                    });\r\n\r\n                $(\"#sg-meals-calendar\").find(\".cal-day-outmonth\").removeClass(\'cal-day-weekend\');\r\n            }\r\n        });\r\n\r\n        $(\'.btn-group button[data-calendar-nav]\').each(function () {\r\n            var $this = $(this);\r\n            $this.click(function () {\r\n                schoolBreaks = [];\r\n                schoolHolidays = [];\r\n                calendar.navigate($this.data(\'calendar-nav\'));\r\n            });\r\n        });\r\n\r\n        $(\"#sg-new-meal\").on(\"click\",\r\n            function (e) {\r\n                JITRouter.navigate(\"");

            
            #line 198 "..\..\Views\Meals\Index.cshtml"
                              Write(Url.Action("Index", "ScheduledMeals"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                    function () { },\r\n                    null,\r\n                    null,\r\n                    false,\r\n                    \"");

            
            #line 203 "..\..\Views\Meals\Index.cshtml"
                    Write(MvcExtensions.Raw(MioResources.Strings.Refeicoes));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                    function () { });\r\n            });\r\n\r\n        $(\"#sg-new-meal\").closest(\"li\").hide();\r\n    });\r\n</script>\r\n\r\n<style>\r\n    .cal-day-outmonth {\r\n        color:lightgray !important;\r\n    }\r\n\r\n</style>");

        }
    }
}
#pragma warning restore 1591
