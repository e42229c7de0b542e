namespace SIGEQuiosque.Views.Templates
{
	#line hidden
	using System;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using QuabeLor.Pages.Resources;
	using SIGE.Pages.Enums;
	using System.Web.Routing;
	using SIGE.Business.Data2.Projections;
	using QuabeLor.Pages.ViewModels;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Collections.Generic;
	using QuabeLor.Core.Enums;
	using QuabeLor.Pages.HtmlHelpers;
	using QuabeLor.Pages.MVC.Extensions;
	using QuabeLor.Pages.ViewModels;
	using Strings = MioResources.Strings;
	using QuabeLor.Core.Extensions;
	using SIGE.Business.Apps;
	using SIGE.Business.Data2.Projections;
	
	#line 2 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data2.Projections;
	
	#line default
	#line hidden
	
	#line 3 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System.Collections.Generic;
	
	#line default
	#line hidden
	
	#line 4 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 5 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 6 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System.Web.Mvc;
	
	#line default
	#line hidden
	
	#line 7 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System.Web.Mvc.Html;
	
	#line default
	#line hidden
	
	#line 8 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using Kendo.Mvc;
	
	#line default
	#line hidden
	
	#line 9 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using Kendo.Mvc.UI;
	
	#line default
	#line hidden
	
	#line 10 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Core.Extensions;
	
	#line default
	#line hidden
	
	#line 11 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 12 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Core.Utils;
	
	#line default
	#line hidden
	
	#line 13 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Pages.HtmlHelpers;
	
	#line default
	#line hidden
	
	#line 14 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Pages.MVC.Extensions;
	
	#line default
	#line hidden
	
	#line 15 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Pages.Resources;
	
	#line default
	#line hidden
	
	#line 16 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 17 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 18 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Apps;
	
	#line default
	#line hidden
	
	#line 19 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data;
	
	#line default
	#line hidden
	
	#line 20 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 21 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 22 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 23 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Pages.Enums;
	
	#line default
	#line hidden
	
	#line 24 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data2.Projections;
	
	#line default
	#line hidden
	
	#line 25 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Pages.ViewModels.POS;
	
	#line default
	#line hidden
	
	#line 26 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data2.Projections;
	
	#line default
	#line hidden
	
	#line 27 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 28 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System.Collections.Generic;
	
	#line default
	#line hidden
	
	#line 29 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 30 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 31 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Apps;
	
	#line default
	#line hidden
	
	#line 32 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data;
	
	#line default
	#line hidden
	
	#line 33 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 34 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 35 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data2.Projections;
	
	#line default
	#line hidden
	
	#line 36 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System;
	
	#line default
	#line hidden
	
	#line 37 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 38 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 39 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 40 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System.Web.Mvc;
	
	#line default
	#line hidden
	
	#line 41 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using System.Web.Mvc.Html;
	
	#line default
	#line hidden
	
	#line 42 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 43 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 44 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	#line 45 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Pages.HtmlHelpers;
	
	#line default
	#line hidden
	
	#line 46 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Pages.MVC.Extensions;
	
	#line default
	#line hidden
	
	#line 47 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Pages.ViewModels;
	
	#line default
	#line hidden
	
	#line 48 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Core.Utils;
	
	#line default
	#line hidden
	
	#line 49 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using QuabeLor.Core.Extensions;
	
	#line default
	#line hidden
	
	#line 50 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using SIGE.Business.Data2.Projections;
	
	#line default
	#line hidden
	
	#line 51 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
using MioResources;
	
	#line default
	#line hidden
	
	#line 52 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosquePager.tmpl.cshtml")]
	public class _quiosquePager_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
	{
        public _quiosquePager_tmpl()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-pager-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-pager-content\"></div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pager-inner-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div class=\"pager-title-container\">\r\n        <div class=\"paginas-title-cont" +
"ainer pager-title float-right\"><label class=\"center-vertical\">");

            
            #line 11 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
                                                                  Write(MvcExtensions.Raw(MioResources.Strings.Categorias));

            
            #line default
            #line hidden
WriteLiteral("</label></div>\r\n        <div class=\"triangle-bottom-right\"></div>\r\n        <div" +
" class=\"pagina-selected-container pager-title\">");

            
            #line 13 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
                                                                   Write(Html.Label("-",new {@class = "center-vertical", data_bind = "text: pagerPosPageNameselected" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div class=\"triangle-up-left\"></div>\r\n        <div class=\"clear" +
"\"></div>\r\n    </div>\r\n");

WriteLiteral("    ");

            
            #line 16 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
Write(Html.Hidden("posPagerSelectedPageID", 0,new { data_bind="value: pagerPosPageIDselected" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 17 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
Write(Html.Hidden("posPagerSelectedPageTipo", 0,new { data_bind="value: pagerPosPageTiposelected" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 18 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
Write(Html.Micro().ListViewTouch<POSPaginaInfoViewModel>(new ListPagerOptionsViewModel {
    ListId = "quiosquePagerListView",
    AutoBind = true,
    ClientTemplateId = "quiosque-pager-item-template",
    ContainerId = "quiosque-pager-list-container",
    HtmlAttributes = new Dictionary<string, object>() { { "data-bind", "events: { dataBound: onPosPagerDataBound, change: onPosPagerChange }" } },
    DrawInfo = true,
    PageSize = 10,
    ReadActionName = "GetPaginasPOS",
    ReadControllerName = "Produtos",
	ReadActionDataParametersHandler = "_getPaginasPOSParams",
	ModelId = "POSPaginaID",
    BlockWidgetDuringRequest = true,
	ToClientTemplate = true,
}));

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pager-item-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    #\r\n    var styleValue;\r\n    if (refImagem != null) { styleValue = \"backg" +
"round-image:url(\'");

            
            #line 30 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
                                                                  Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("/\" + refImagem + \"\');\" }\r\n    else if (Cor != \"0\") { styleValue = \"background-c" +
"olor: \" + quabelor.decimalToHexString(Cor) + \";\" }\r\n    else { styleValue = \"\" }" +
"\r\n    #\r\n\r\n    <div class=\"pos-pager-item-container k-content\">\r\n        <div>" +
"\r\n            <div class=\"image-or-color-container\" style=\"${styleValue}\">\r\n    " +
"        </div>\r\n            <span class=\"pos-page-item-button-text\">\r\n       " +
"         # if (Nome == \"\") { # - # } else { # ${Nome} # } #\r\n            </span>\r" +
"\n        </div>\r\n    </div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _getPaginasPOSParams() {\r\n        var contaSelected = quabelor." +
"getSessionObject(\"POSUserContaTipoSelected\");\r\n        if (contaSelected != nul" +
"l && contaSelected != undefined) {\r\n            return {\r\n                tipoC" +
"onta: contaSelected.value,\r\n                incluirRefeicoes: false,\r\n        " +
"        isQuiosque: true\r\n            };\r\n        } else {\r\n            retur" +
"n {\r\n                tipoConta: null,\r\n                incluirRefeicoes: false," +
"\r\n                isQuiosque: true\r\n            };\r\n        }\r\n    }\r\n\r\n");

            
            #line 78 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
    var pos = SIGE.Business.Apps.App.Parametros.POS.PaginaInicial != null ? SIGE.Business.Apps.App.Parametros.POS.PaginaInicial.POSPaginaID : 0;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    posPagerViewModel = kendo.observable({\r\n        pagerPosPageIDselected:" +
" \"");

            
            #line 81 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
                                         Write(pos);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        pagerPosPageNameselected: \"\",\r\n        pagerPosPageTiposelected:" +
" 1,\r\n        onPosPagerDataBound: posPagerDataBound,\r\n        onPosPagerChange" +
": posPagerChange\r\n    });\r\n\r\n    function posPagerDataBound() {\r\n        var" +
" list = $(\"#quiosquePagerListView\").data(\"kendoListView\");\r\n        var dataIte" +
"m;\r\n        if (list.dataSource.total() == 0) {\r\n            quabelor.showAlert" +
"Error(\"");

            
            #line 91 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
                Write(MvcExtensions.Raw(QuabeLorPages.Sem_pagina_para_apresentar));

            
            #line default
            #line hidden
WriteLiteral(".\");\r\n            var lv = $(\"#produtos-list\").data(\"kendoListView\");\r\n    " +
"        var produtosListDataSource = lv.dataSource;\r\n            produtosListDat" +
"aSource.data([]);\r\n            lv.refresh();\r\n            return;\r\n        }" +
"\r\n        if (posPagerViewModel.get(\"pagerPosPageIDselected\") == 0) {\r\n         " +
"   list.select(list.element.children().first());\r\n            dataItem = list.da" +
"taSource.view()[0];\r\n        } else {\r\n            dataItem = list.dataSource.g" +
"et(posPagerViewModel.get(\"pagerPosPageIDselected\"));\r\n            if (dataItem =" +
"== undefined) {\r\n                list.select(list.element.children().first());" +
"\r\n                dataItem = list.dataSource.view()[0];\r\n            } else {\r" +
"\n                list.select(list.element.children().filter(\"[data-uid=\'\" + dataIt" +
"em.uid + \"\']\").first());\r\n            }\r\n        }\r\n        updatePosPagerVie" +
"wModel(dataItem);\r\n    }\r\n\r\n    function posPagerChange() {\r\n        var list" +
" = $(\"#quiosquePagerListView\").data(\"kendoListView\");\r\n        var index = list.s" +
"elect().index();\r\n        var dataItem = list.dataSource.view()[index];\r\n\r\n   " +
"     updatePosPagerViewModel(dataItem);\r\n        $(\"#produtos-list\").data(\"kendo" +
"ListView\").dataSource.page(1);\r\n    }\r\n\r\n    function updatePosPagerViewModel" +
"(dataItem) {\r\n        posPagerViewModel.set(\"pagerPosPageNameselected\", dataItem" +
".Nome);\r\n        posPagerViewModel.set(\"pagerPosPageIDselected\", dataItem.POSPag" +
"inaID);\r\n        posPagerViewModel.set(\"pagerPosPageTiposelected\", dataItem.POSPa" +
"ginaTipo);\r\n    }\r\n\r\n    function _pagerPOSPaginasFirstTimeViewShownCallback(" +
") {\r\n        var template = kendo.template($(\"#quiosque-pager-inner-content-te" +
"mplate\").html())\r\n        kendo.bind($(\"#quiosque-pager-content\").html(templat" +
"e({})), posPagerViewModel);\r\n    }\r\n\r\n    function _pagerPOSPaginasViewShownCal" +
"lback() {\r\n        $(\"#quiosquePagerListView\").data(\"kendoListView\").dataSource." +
"fetch(function () { });\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 156 "..\..\Views\Templates\_quiosquePager.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-pager-template", "_pagerPOSPaginasFirstTimeViewShownCallback", "_pagerPOSPaginasViewShownCallback", "", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
	}
}
#pragma warning restore 1591
