namespace JalroDex.Views.Home
{
    #line 6 "..\..\Views\Home\_MealsWeek.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Home\_MealsWeek.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Home\_MealsWeek.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Home\_MealsWeek.cshtml"
    using SIGE.Business.Logica.Refeicoes;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Home\_MealsWeek.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    #line 7 "..\..\Views\Home\_MealsWeek.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Home/_MealsWeek.cshtml")]
    public class _MealsWeek : System.Web.Mvc.WebViewPage<List<PeriodosETotais>>
    {
        #line hidden
        
        public static string SetClassMeal(List<InfoAgenda> agenda, long marcadas, long consumidas, DateTime data)
        {
            string color_style = "sg-meals-home-margin sg-meals ";
            
            if (agenda.Count == 0)
            {
                color_style += "sg-meals-not-available ";
            }
            
            if (data.Date < SIGE.Business.Apps.App.DB2.Now.Date)
            {
                if (marcadas == 0 && consumidas == 0)
                {
                    color_style += "sg-meals-not-checked";
                }
                else if (marcadas > 0 && marcadas > consumidas)
                {
                    color_style += "sg-meals-not-consumed";
                }
            }
            else if (data.Date >= SIGE.Business.Apps.App.DB2.Now.Date)
            {
                if (marcadas == 0 && consumidas == 0)
                {
                    color_style += "sg-meals-available";
                }
                else if (marcadas > 0 && consumidas == 0)
                {
                    color_style += "sg-meals-checked";
                }
                else if (marcadas > 0 && consumidas > 0 && marcadas == consumidas)
                {
                    color_style += "sg-meals-consumed";
                }
            }
            
            return color_style;
        }
        
        public _MealsWeek()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("<script>\r\n\r\n    function goToRefeicoes() {\r\n        window.location.href = \"");

            
            #line 29 "..\..\Views\Home\_MealsWeek.cshtml"
                          Write(Url.Action("Index", "ScheduledMeals"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    }\r\n</script>\r\n\r\n");

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"col-xs-12 sg-container sg-no-padding\"");

WriteLiteral(" id=\"sg-container-meals\"");

WriteLiteral(" onclick=\"goToRefeicoes()\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" onclick=\"goToRefeicoes()\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-meals sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1483), Tuple.Create("\"", 1515)
            
            #line 43 "..\..\Views\Home\_MealsWeek.cshtml"
, Tuple.Create(Tuple.Create("", 1491), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Refeicoes.Raw()
            
            #line default
            #line hidden
, 1491), false)
);

WriteLiteral(" />\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"sg-home-meals-calendar\"");

WriteLiteral(">\r\n\r\n                    <div");

WriteLiteral(" class=\"cal-week-box hidden-xs\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"cal-offset1 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset2 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset3 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset4 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset5 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset6 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-row-fluid cal-row-head\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 57 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Segunda.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 61 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Terca.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 65 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Quarta.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 69 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Quinta.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 73 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Sexta.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs cal-day-weekend\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 77 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Sabado.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 hidden-xs cal-day-weekend\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 81 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Domingo.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"cal-row-fluid sg-events-list\"");

WriteLiteral(">\r\n");

            
            #line 85 "..\..\Views\Home\_MealsWeek.cshtml"
                             foreach (var item in Model)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"cal-cell1 cal-offset0 day-highlight\"");

WriteLiteral(">\r\n");

            
            #line 88 "..\..\Views\Home\_MealsWeek.cshtml"
                                     if (item.Periodos != null)
                                    {
                                        foreach (var p in item.Periodos)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 4209), Tuple.Create("\"", 4294)
            
            #line 92 "..\..\Views\Home\_MealsWeek.cshtml"
, Tuple.Create(Tuple.Create("", 4217), Tuple.Create<System.Object, System.Int32>(SetClassMeal(p.Agendas, p.Marcadas, p.Consumidas, item.Data)
            
            #line default
            #line hidden
, 4217), false)
);

WriteLiteral(" data-agendas=\"");

            
            #line 92 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                     Write(p.Agendas.Count);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-marcadas=\"");

            
            #line 92 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                 Write(p.Marcadas);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-consumidas=\"");

            
            #line 92 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                                      Write(p.Consumidas);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-dia=\"");

            
            #line 92 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                                                                 Write(item.Data);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                                            <a");

WriteLiteral(" href=\"javascript:void(0)\"");

WriteLiteral(" data-event-id=\"");

            
            #line 93 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                  Write(p.Periodo.ID);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"cal-event-week event1 text-center\"");

WriteLiteral(">");

            
            #line 93 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                        Write(p.Periodo.Name);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 94 "..\..\Views\Home\_MealsWeek.cshtml"
                                        }
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </div>\r\n");

            
            #line 97 "..\..\Views\Home\_MealsWeek.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </div>\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"cal-week-box four-columns-only hidden-sm hidden-md hidden-lg\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"cal-offset1 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset2 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-offset3 cal-column\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"cal-row-fluid cal-row-head\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"cal-cell1\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 106 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Seg.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 110 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Ter.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 114 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Qua.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 118 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Qui.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"cal-row-fluid sg-events-list\"");

WriteLiteral(">\r\n");

            
            #line 122 "..\..\Views\Home\_MealsWeek.cshtml"
                             for (int i = 0; i < 4; i++)
                            {
                                var item = Model[i];

            
            #line default
            #line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"cal-cell1 top-row cal-offset0 day-highlight\"");

WriteLiteral(">\r\n");

            
            #line 125 "..\..\Views\Home\_MealsWeek.cshtml"
                                     if (item.Periodos != null)
                                    {
                                        foreach (var p in item.Periodos)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 6558), Tuple.Create("\"", 6643)
            
            #line 129 "..\..\Views\Home\_MealsWeek.cshtml"
, Tuple.Create(Tuple.Create("", 6566), Tuple.Create<System.Object, System.Int32>(SetClassMeal(p.Agendas, p.Marcadas, p.Consumidas, item.Data)
            
            #line default
            #line hidden
, 6566), false)
);

WriteLiteral(" data-agendas=\"");

            
            #line 129 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                     Write(p.Agendas.Count);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-marcadas=\"");

            
            #line 129 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                 Write(p.Marcadas);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-consumidas=\"");

            
            #line 129 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                                      Write(p.Consumidas);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-dia=\"");

            
            #line 129 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                                                                 Write(item.Data);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                                            <a");

WriteLiteral(" href=\"javascript:void(0)\"");

WriteLiteral(" data-event-id=\"");

            
            #line 130 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                  Write(p.Periodo.ID);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"cal-event-week event1 text-center\"");

WriteLiteral(">");

            
            #line 130 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                        Write(p.Periodo.Name);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 131 "..\..\Views\Home\_MealsWeek.cshtml"
                                        }
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </div>\r\n");

            
            #line 134 "..\..\Views\Home\_MealsWeek.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </div>\r\n                        <div");

WriteLiteral(" class=\"cal-row-fluid cal-row-head\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"cal-cell1\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 138 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Sex.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 cal-day-weekend\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 142 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Sab.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"cal-cell1 cal-day-weekend\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 146 "..\..\Views\Home\_MealsWeek.cshtml"
                            Write(MioResources.Strings.Dom.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"cal-row-fluid sg-events-list\"");

WriteLiteral(">\r\n");

            
            #line 150 "..\..\Views\Home\_MealsWeek.cshtml"
                            for (int i = 4; i < 7; i++)
                            {
                                var item = Model[i];

            
            #line default
            #line hidden
WriteLiteral("                                <div");

WriteLiteral(" class=\"cal-cell1 cal-offset0 day-highlight\"");

WriteLiteral(">\r\n");

            
            #line 153 "..\..\Views\Home\_MealsWeek.cshtml"
                                     if (item.Periodos != null)
                                    {
                                        foreach (var p in item.Periodos)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 8412), Tuple.Create("\"", 8497)
            
            #line 157 "..\..\Views\Home\_MealsWeek.cshtml"
, Tuple.Create(Tuple.Create("", 8420), Tuple.Create<System.Object, System.Int32>(SetClassMeal(p.Agendas, p.Marcadas, p.Consumidas, item.Data)
            
            #line default
            #line hidden
, 8420), false)
);

WriteLiteral(" data-agendas=\"");

            
            #line 157 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                     Write(p.Agendas.Count);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-marcadas=\"");

            
            #line 157 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                 Write(p.Marcadas);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-consumidas=\"");

            
            #line 157 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                                      Write(p.Consumidas);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-dia=\"");

            
            #line 157 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                                                                                                                 Write(item.Data);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                                            <a");

WriteLiteral(" href=\"javascript:void(0)\"");

WriteLiteral(" data-event-id=\"");

            
            #line 158 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                  Write(p.Periodo.ID);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"cal-event-week event1 text-center\"");

WriteLiteral(">");

            
            #line 158 "..\..\Views\Home\_MealsWeek.cshtml"
                                                                                                                                                        Write(p.Periodo.Name);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 159 "..\..\Views\Home\_MealsWeek.cshtml"
                                        }
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </div>\r\n");

            
            #line 162 "..\..\Views\Home\_MealsWeek.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </div>\r\n\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
