#pragma warning disable 1591

namespace JalroDex.Views.Home
{
    #line 3 "..\..\Views\Home\_Alarms.cshtml"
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
    using MioResources;
    using QuabeLor.Core.Extensions;
    
    #line 1 "..\..\Views\Home\_Alarms.cshtml"
    using SIGE.Business.Logica.Autenticacao;

    #line default
    #line hidden
    
    #line 2 "..\..\Views\Home\_Alarms.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Home/_Alarms.cshtml")]
    public partial class _Alarms : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Alarms()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Home\_Alarms.cshtml"
 var portalUserInfo = SIGE.Business.Apps.App.Operador as PortalUserInfo;

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"col-xs-12 sg-container sg-no-padding\"");

WriteLiteral(" id=\"sg-container-alarms\"");

WriteLiteral(">\r\n    <div>\r\n        <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-alarms sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 321), Tuple.Create("\"", 351)
, Tuple.Create(Tuple.Create("", 329), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Alarmes
), 329), false)
);

WriteLiteral(" />\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sg-container-content-body\"");

WriteLiteral(">\r\n                <table");

WriteLiteral(" class=\"table\"");

WriteLiteral(">\r\n                    <tbody>\r\n");

            
            #line 18 "..\..\Views\Home\_Alarms.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\Home\_Alarms.cshtml"
                         if (SIGE.Business.Apps.App.Parametros.Web.WebMenuMensagens || !portalUserInfo.IsCliente())
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <tr");

WriteLiteral(" class=\"sg-container-alarm\"");

WriteLiteral(" id=\"sg-container-alarm-1\"");

WriteLiteral(">\r\n                                <td");

WriteLiteral(" class=\"sg-container-alarm-left\"");

WriteLiteral("></td>\r\n                                <td");

WriteLiteral(" class=\"sg-container-alarm-middle\"");

WriteLiteral("></td>\r\n                                <td");

WriteLiteral(" class=\"sg-container-alarm-right\"");

WriteLiteral(">\r\n                                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1030), Tuple.Create("\"", 1069)
, Tuple.Create(Tuple.Create("", 1037), Tuple.Create<System.Object, System.Int32>(Url.Action("Index", "Messages")
, 1037), false)
);

WriteLiteral(">\r\n                                        <span");

WriteLiteral(" class=\"sg-btn sg-btn-chevron-no-background sg-btn-small\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1175), Tuple.Create("\"", 1207)
, Tuple.Create(Tuple.Create("", 1183), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Mensagens)
, 1183), false)
);

WriteLiteral(" />\r\n                                    </a>\r\n                                </t" +
"d>\r\n                            </tr>\r\n");

            
            #line 31 "..\..\Views\Home\_Alarms.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                        ");

            
            #line 32 "..\..\Views\Home\_Alarms.cshtml"
                         if (SIGE.Business.Apps.App.Parametros.Web.WebMenuDocumentos || portalUserInfo.IsCliente())
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <tr");

WriteLiteral(" class=\"sg-container-alarm\"");

WriteLiteral(" id=\"sg-container-alarm-2\"");

WriteLiteral(">\r\n                                <td");

WriteLiteral(" class=\"sg-container-alarm-left\"");

WriteLiteral("></td>\r\n                                <td");

WriteLiteral(" class=\"sg-container-alarm-middle\"");

WriteLiteral("></td>\r\n                                <td");

WriteLiteral(" class=\"sg-container-alarm-right\"");

WriteLiteral(">\r\n                                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1848), Tuple.Create("\"", 1912)
, Tuple.Create(Tuple.Create("", 1855), Tuple.Create<System.Object, System.Int32>(Url.Action("Index", "Documentation", new { type=2 })
, 1855), false)
);

WriteLiteral(">\r\n                                        <span");

WriteLiteral(" class=\"sg-btn sg-btn-chevron-no-background sg-btn-small\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2018), Tuple.Create("\"", 2051)
, Tuple.Create(Tuple.Create("", 2026), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(Strings.Documentos)
, 2026), false)
);

WriteLiteral(" />\r\n                                    </a>\r\n                                </t" +
"d>\r\n                            </tr>\r\n");

            
            #line 45 "..\..\Views\Home\_Alarms.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </tbody>\r\n                </table>\r\n            </div>\r\n " +
"       </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(document).ready(functi" +
"on () {\r\n");

            
            #line 53 "..\..\Views\Home\_Alarms.cshtml"
         if (SIGE.Business.Apps.App.Parametros.Web.WebMenuMensagens || portalUserInfo.IsCliente())
        {

            
            #line default
            #line hidden
WriteLiteral("        ");

WriteLiteral(@"
        quabelor.casa.getMensagensNovasCount(quabelor.casa.accountSelected()).done(function (result) {
            if (result.Ok && result.Value > 0) {
                if (result.Value == 1) {
                    $(""#sg-container-alarm-1 .sg-container-alarm-left"").html(result.Value);
                    $(""#sg-container-alarm-1 .sg-container-alarm-middle"").html(""");


            
            #line 60 "..\..\Views\Home\_Alarms.cshtml"
                                                                                        Write(MvcExtensions.Raw(Strings.Mensagem_nova));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                } else {\r\n                    $(\"#sg-container-al" +
"arm-1 .sg-container-alarm-left\").html(result.Value);\r\n                    $(" +
"\"#sg-container-alarm-1 .sg-container-alarm-middle\").html(\"");


         
            
            #line 62 "..\..\Views\Home\_Alarms.cshtml"
                                                                                         Write(MvcExtensions.Raw(Strings.Mensagens_novas));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                }\r\n            } else {\r\n                $(\"#sg-" +
"container-alarm-1 .sg-container-alarm-middle\").html(\"");


            
            #line 65 "..\..\Views\Home\_Alarms.cshtml"
                                                                          Write(MvcExtensions.Raw(Strings.Nao_tem_mensagens_novas));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n            }\r\n        });\r\n        ");

WriteLiteral("\r\n");

            
            #line 68 "..\..\Views\Home\_Alarms.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 69 "..\..\Views\Home\_Alarms.cshtml"
         if (SIGE.Business.Apps.App.Parametros.Web.WebMenuDocumentos || portalUserInfo.IsCliente())
        {

            
            #line default
            #line hidden
WriteLiteral("        ");

WriteLiteral(@"
        quabelor.casa.getDocumentosProntosCount(quabelor.casa.accountSelected()).done(function (result) {
            if (result.Ok && result.Value > 0) {
                if (result.Value == 1) {
                    $(""#sg-container-alarm-2 .sg-container-alarm-left"").html(result.Value);
                    $(""#sg-container-alarm-2 .sg-container-alarm-middle"").html(""");


            
            #line 76 "..\..\Views\Home\_Alarms.cshtml"
                                                                                        Write(MvcExtensions.Raw(Strings.Documento));

            
            #line default
            #line hidden
WriteLiteral(" ");


            
            #line 76 "..\..\Views\Home\_Alarms.cshtml"
                                                                                                                        Write(MvcExtensions.Raw(Strings.Novo.ToLowerCaseFirstLetter()));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                } else {\r\n                    $(\"#sg-container-al" +
"arm-2 .sg-container-alarm-left\").html(result.Value);\r\n                    $(" +
"\"#sg-container-alarm-2 .sg-container-alarm-middle\").html(\"");


         
            
            #line 78 "..\..\Views\Home\_Alarms.cshtml"
                                                                                         Write(MvcExtensions.Raw(Strings.Documentos));

            
            #line default
            #line hidden
WriteLiteral(" ");


            
            #line 78 "..\..\Views\Home\_Alarms.cshtml"
                                                                                                                     Write(MvcExtensions.Raw(Strings.Novos.ToLowerCaseFirstLetter()));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                }\r\n            } else {\r\n                $(\"#sg-" +
"container-alarm-2 .sg-container-alarm-middle\").html(\"");


            
            #line 81 "..\..\Views\Home\_Alarms.cshtml"
                                                                          Write(MvcExtensions.Raw(Strings.Nao_tem_documentos_novos));

            
            #line default
            #line hidden
WriteLiteral(".\");\r\n            }\r\n        });\r\n        ");

WriteLiteral("\r\n");

            
            #line 84 "..\..\Views\Home\_Alarms.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    });\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
