#pragma warning disable 1591

namespace JalroDex.Views.Ementas
{
    #line 1 "..\..\Views\Ementas\Index.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    
    #line 2 "..\..\Views\Ementas\Index.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Ementas\Index.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden

    #line 4 "..\..\Views\Ementas\Index.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    #line 1 "..\..\Views\Ementas\Index.cshtml"
    using SIGE.Business.Logica.Autenticacao;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Ementas\Index.cshtml"
    using SIGE.Business.Data;

    #line default
    #line hidden
    
    #line 6 "..\..\Views\Ementas\Index.cshtml"
    using SIGE.Business.ViewModels;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Ementas\Index.cshtml"
    using SIGE.Business.Utils;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Ementas\Index.cshtml"
    using JalroDex.Enums;

    #line default
    #line hidden
    using QuabeLor.Pages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Ementas/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<dynamic>
    {
        #line hidden
        public Index()
        {
        }
        public override void Execute()
        {
            
            #line 11 "..\..\Views\Ementas\Index.cshtml"
  
    ViewBag.Title = Strings.Ementas;
    ViewBag.SelectedItemMenuTipo = MainMenuTipos.Ementas;
    var userInfo = ((SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;
    var account = userInfo.AccountSelected;
    var targetDate = ViewBag.TargetDate == null ? SIGE.Business.Apps.App.DB2.Now : ViewBag.TargetDate;
    var refeitorios = DOUtilizadorRefeitorio.GetByUtilizadorRefeitorios(userInfo.AccountSelected);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    function changeRefeitorio() {\r\n        var targetDate = \"");
            
            #line 31 "..\..\Views\Ementas\Index.cshtml"
                     Write(targetDate.ToString("MM/dd/yy"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        \r\n        var dropdownlist = $(\"#refeitorios\").data(\"kendoDropDownList\");\r\n        if (dropdownlist) {\r\n            var dataItem = dropdownlist.dataItem();\r\n        }\r\n\r\n        if (dataItem) {\r\n            $(\"#load-meals\").load(\"");
            
            #line 38 "..\..\Views\Ementas\Index.cshtml"
                             Write(Url.Action("_EmentasVistaSemanal", "Ementas"));

            
            #line default
            #line hidden
WriteLiteral("?targetDate=\" + targetDate + \"&refeitorioID=\" + dataItem.ID + \"&entidadeID=\" + dataItem" +
".EntidadeID, null, _refreshView);\r\n        }\r\n        else {\r\n            $(\"#load-meals\"" +
").load(\"");
            
            #line 41 "..\..\Views\Ementas\Index.cshtml"
                             Write(Url.Action("_EmentasVistaSemanal", "Ementas"));

            
            #line default
            #line hidden
WriteLiteral("?targetDate=\" + targetDate, null, _refreshView);\r\n        }\r\n    }\r\n\r\n    _refreshView = function () {\r\n        _updateNavigationDate();\r\n    }\r\n</script>\r\n\r\n<div");
WriteLiteral(" class=\"container\"");
WriteLiteral(">\r\n    <div");
WriteLiteral(" class=\"row\"");
WriteLiteral(">\r\n        <div");
WriteLiteral(" class=\"col-xs-12 text-center\"");
WriteLiteral(">\r\n            <div");
WriteLiteral(" class=\"btn-group sg-meals-navigation sg-scheduled-meals-navigation\"");
WriteLiteral(">\r\n                <button");
WriteLiteral(" class=\"sg-meals-navigation-previous\"");
WriteLiteral(" data-calendar-nav=\"prev\"");
WriteLiteral(">\r\n                    <span");
WriteLiteral(" class=\"sg-btn-floating sg-btn-previous sg-btn-small\"");
WriteAttribute("title", Tuple.Create(" title=\"", 1616), Tuple.Create("\"", 1651)
            
            #line 71 "..\..\Views\Ementas\Index.cshtml"
, Tuple.Create(Tuple.Create("", 1624), Tuple.Create<System.Object, System.Int32>(Strings.Mes_anterior.Raw()
            
            #line default
            #line hidden
, 1624), false)
);
WriteLiteral(" />\r\n                </button>\r\n                <button");
WriteLiteral(" class=\"sg-meals-navigation-info\"");
WriteLiteral(" data-calendar-nav=\"label\"");
WriteLiteral("></button>\r\n                <button");
WriteLiteral(" class=\"sg-meals-navigation-next\"");
WriteLiteral(" data-calendar-nav=\"next\"");
WriteLiteral(">\r\n                    <span");
WriteLiteral(" class=\"sg-btn-floating sg-btn-next sg-btn-small\"");
WriteAttribute("title", Tuple.Create(" title=\"", 1936), Tuple.Create("\"", 1970)
            
            #line 75 "..\..\Views\Ementas\Index.cshtml"
, Tuple.Create(Tuple.Create("", 1944), Tuple.Create<System.Object, System.Int32>(Strings.Proximo_Mes.Raw()
            
            #line default
            #line hidden
, 1944), false)
);
WriteLiteral(" />\r\n                </button>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    " +
"<div");
WriteLiteral(" class=\"row\"");
WriteLiteral(">\r\n        <div");
WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container\"");
WriteLiteral(">\r\n            <div");
WriteLiteral(" id=\"sg-container-content\"");
WriteLiteral(">\r\n                <div");
WriteLiteral(" class=\"sg-container-top-icon\"");
WriteLiteral(">\r\n                    <span");
WriteLiteral(" class=\"sg-btn-floating sg-btn-meals sg-btn-large\"");
WriteAttribute("title", Tuple.Create(" title=\"", 2321), Tuple.Create("\"", 2353)
            
            #line 90 "..\..\Views\Ementas\Index.cshtml"
, Tuple.Create(Tuple.Create("", 2329), Tuple.Create<System.Object, System.Int32>(Strings.Refeicoes.Raw()
            
            #line default
            #line hidden
, 2329), false)
);
WriteLiteral(" />\r\n                </div>\r\n\r\n");
            
            #line 93 "..\..\Views\Ementas\Index.cshtml"
                 if (refeitorios.Count > 1) {
                    Write(Html.Kendo().DropDownList()
                                .Name("refeitorios")
                                .DataSource(source => 
                                    {
                                        source.Read(read =>
                                            {
                                                read.Action("GetRefeitorios", "ScheduledMeals", new { targetDate });
                                            })
                                        ;
                                    })
                                .DataValueField("ID")
                                .DataTextField("Nome")
                                .SelectedIndex(0)
                                .HtmlAttributes(new { style = "width:100%; margin-top: 20px;" })
                                .Events(ev => ev.Change("changeRefeitorio")
                                                .DataBound("changeRefeitorio")
                                )
                        );
                }

            
            #line default
            #line hidden
WriteLiteral("                \r\n                <div");
WriteLiteral(" class=\"k-loading-mask\"");
WriteLiteral(" style=\"width: 100%; height: 100%\"");
WriteLiteral(">\r\n                    <span");
WriteLiteral(" class=\"k-loading-text\"");
WriteLiteral(">Loading...</span>\r\n                    <div");
WriteLiteral(" class=\"k-loading-image\"");
WriteLiteral(">\r\n                        <div");
WriteLiteral(" class=\"k-loading-color\"");
WriteLiteral(">\r\n                        </div>\r\n                    </div>\r\n                </div>" +
"\r\n\r\n                <div");
WriteLiteral(" id=\"touch\"");
WriteLiteral(">\r\n                    <div");
WriteLiteral(" id=\"load-meals\"");
WriteLiteral(" class=\"sg-container-content sg-scheduled-meals-container\"");
WriteLiteral(" style=\"display: none\"");
WriteLiteral(">\r\n");
            
            #line 119 "..\..\Views\Ementas\Index.cshtml"
                         if (refeitorios.Count == 1) {
                            Write(Html.Action("_EmentasVistaSemanal", "Ementas", new { targetDate, refeitorioID = refeitorios[0].ID, entidadeID = refeitorios[0].EntidadeID }));
                        }
                        else if (refeitorios.Count == 0)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <h4");
WriteLiteral(" class=\"text-uppercase no-meals\"");
WriteLiteral(" style=\"text-align: center\"");
WriteLiteral(">");
            
            #line 124 "..\..\Views\Ementas\Index.cshtml"
                                                                      Write(Strings.Utilizador_Nao_Tem_Refeitorios.Raw());
            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n");
            
            #line 125 "..\..\Views\Ementas\Index.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n                </div>\r\n            </div>\r\n        </div" +
">\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(function() {\r\n        $(\'.btn-group button[" +
"data-calendar-nav]\').each(function() {\r\n            var $this = $(this),\r\n             " +
"   type = $this.data(\"calendar-nav\"),\r\n                val = (type === \"prev\") ? -1 : " +
"(type === \"next\") ? 1 : 0;\r\n\r\n            if (val !== 0) {\r\n                $this.on(\"click" +
"\",\r\n                    function() {\r\n                        currentData.add(val, \'w\'" +
");\r\n                        _loadScheduledMeals();\r\n                    });\r\n            " +
"};\r\n        });\r\n    });\r\n\r\n    var currentData = moment(\"");
            
            #line 146 "..\..\Views\Ementas\Index.cshtml"
                        Write(targetDate.ToShortDateString());

            
            #line default
            #line hidden
WriteLiteral(@""", ""DD-MM-YYYY"", 'pt'),
        currentNavigationDate,

        _updateNavigationDate = function() {
            var $label = $("".sg-scheduled-meals-navigation"").find(""button.sg-meals-navigation-info""),
                startWeekDate = currentData.clone(),
                navigationDate = startWeekDate.startOf('week').format(""DD [a] "");
            currentNavigationDate= navigationDate
            navigationDate += startWeekDate.add(6, ""d"").format(""DD [de] MMMM [de] YYYY"");

            $label.html(navigationDate);
        },
        
        _loadScheduledMeals = function() {
            var dataToSend = { targetDate: currentData.format(""MM/DD/YYYY"") };
            var ajaxOptions = { dataType: ""html"", contentType: ""application/x-www-form-urlencoded; charset=UTF-8"" }

            quabelor.ajax.simpleCall('");
            
            #line 164 "..\..\Views\Ementas\Index.cshtml"
                               Write(Url.Action("Index", "Ementas"));

            
            #line default
            #line hidden
WriteLiteral("?targetDate=' + currentData.format(\"YYYY/MM/DD\"),\r\n                    dataToSend,\r\n" +
"                    ajaxOptions,\r\n                    true)\r\n                .done(fun" +
"ction(data) {\r\n                    $(\".sg-content\").html(data);\r\n                    _" +
"updateNavigationDate();\r\n                }).fail(function(err) {\r\n                    mici" +
"o.helpers.showErrorMessage(\"");
            
            #line 171 "..\..\Views\Ementas\Index.cshtml"
                                            Write(Strings.Nao_Foi_Possivel_Carregar_Dados);

            
            #line default
            #line hidden
WriteLiteral("\" +\r\n                        err.Message +\r\n                        \"\'.\");\r\n " +
"               });\r\n        };\r\n</script>");
        }
    }
}
#pragma warning restore 1591
