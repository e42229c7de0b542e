namespace SIGEQuiosque.Views.Templates
{
    using Kendo.Mvc.UI;
    using QuabeLor.Core.Extensions;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Views;
    using QuabeLor.Pages.ViewModels;
    using MioResources;
    using SIGE.Business.Data2.Projections;
    using SIGEQuiosque.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosquePedirDocumentos.tmpl.cshtml")]
    public class _quiosquePedirDocumentos_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosquePedirDocumentos_tmpl()
        {
        }
        public override void Execute()
        {

WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-pedir-documentos-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-pedir-documentos-page-container\" class=\"height100\"></div>\r" +
"\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pedir-documentos-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("        ");

            
            #line 33 "..\..\Views\Templates\_quiosquePedirDocumentos.tmpl.cshtml"
   Write(Html.Micro().ListViewTouch<RequisicaoViewModel>(new ListPagerOptionsViewModel
                        {
                            ListId = "quiosque-pedir-documentos-listview",
                            AutoBind = true,
                            ClientTemplateId = "quiosque-pedir-documentos-item-template",
                            ContainerId = "quiosque-pedir-documentos-list-container",

                            HtmlAttributes = new Dictionary<string, object> { 
                                { "data-bind", "events:{dataBound: onQuiosquePedirDocumentosDataBound, change: onQuiosquePedirDocumentosChange }" } 
                            },

                            DrawInfo = true,
                            PageSize = 8,
                            ReadActionName = "GetPedirDocumentosByUtilizadorId",
                            ReadControllerName = "Documento", 
                            ReadActionDataParametersHandler = "quiosquePedirDocumentosParams",
                            ModelId = "ID",
                            BlockWidgetDuringRequest = true,
                            ToClientTemplate = true
                        }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <p class=\"button-navigation-container\">\r\n");

WriteLiteral("        ");

            
            #line 56 "..\..\Views\Templates\_quiosquePedirDocumentos.tmpl.cshtml"
   Write(Html.Kendo().Button().Content(
                        Strings.Pedir).Name("pedirdocumento-by-utilizador-button").ImageUrl(Url.Content("~/Content/icons/Quiosque/icone_confirmar.svg")).HtmlAttributes(new { @class = "ok-button" })
                    .Events(e => e.Click("pedirDocumentoClick")).ToClientTemplate());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-pedir-documentos-item-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <li class=\"pedir-documentos-list-item-template\">\r\n        <div class=\"l" +
"eft-side height100\">\r\n            <div class=\"document-name center-vertical\">" +
"#:Nome#</div>\r\n        </div>\r\n        <div class=\"right-side height100\">\r\n  " +
"          <div class=\"price center-vertical\">${quabelor.getCurrencyString(Prec" +
"o)}</div>\r\n        </div>\r\n        <div class=\"clear\"></div>\r\n    </li>\r\n<" +
"/script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    quiosquePedirDocumentosViewModel = kendo.observable({\r\n        onQuios" +
"quePedirDocumentosDataBound: quiosquePedirDocumentosDataBound,\r\n        onQu" +
"iosquePedirDocumentosChange: quiosquePedirDocumentosChange\r\n    });\r\n\r\n    f" +
"unction quiosquePedirDocumentosDataBound() {\r\n    }\r\n\r\n    function quiosquePe" +
"dirDocumentosChange() {\r\n    }\r\n\r\n    function quiosquePedirDocumentosParams() {" +
"\r\n        var session = quabelor.getSessionObject(\"POSUserInSession\");\r\n       " +
" return { userId: session.UserId };\r\n    }\r\n\r\n    function pedirDocumentoClick(" +
") {\r\n        quabelor.quiosque.HandlePedirDocumentos.pedirDocumento();\r\n\r\n    }\r" +
"\n\r\n    function _pedirDocumentoViewShownCallback() {\r\n        $(\"#quiosque-fu" +
"nctionality-bar-wrapper .functionality-bar\").find(\".functionality-bar-icon\").a" +
"ttr(\"src\", \"");

            
            #line 112 "..\..\Views\Templates\_quiosquePedirDocumentos.tmpl.cshtml"
                                                                                                   Write(Url.Content("~/Content/icons/Quiosque/icone_pedirdocumentos.svg"));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.paramete" +
"rs.QuiosqueSistema, \"pedirdocumentos\",\r\n                    \"");

            
            #line 114 "..\..\Views\Templates\_quiosquePedirDocumentos.tmpl.cshtml"
                     Write(Html.Raw(Strings.PedirDocumentos.ToUpper()));

            
            #line default
            #line hidden
WriteLiteral("\", \"item-func-pedirdocumentos\");\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 118 "..\..\Views\Templates\_quiosquePedirDocumentos.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-pedir-documentos-template", "quabelor.quiosque.HandlePedirDocumentos.renderPedirDocumentosPage", String.Empty, "_pedirDocumentoViewShownCallback"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
