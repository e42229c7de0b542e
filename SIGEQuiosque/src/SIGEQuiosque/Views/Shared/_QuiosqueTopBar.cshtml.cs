using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

using MioResources;

using QuabeLor.Pages.MVC.Extensions;
using QuabeLor.Pages.Resources;
using Kendo.Mvc.UI;

#line 5 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using Kendo.Mvc.UI.Fluent;

#line 4 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using QuabeLor.Pages.MVC.Views;
#line 5 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using SIGE.Pages.Enums;
#line 6 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using SIGE.Pages.Models;
#line 7 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"

#line 10 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using SIGE.Pages;

#line 15 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using Newtonsoft.Json;

#line 17 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"

#line 18 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using System.IO;

#line 19 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"

#line 20 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using System.Security.Cryptography;

#line 21 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
using System.Web.Configuration;

namespace SIGEQuiosque.Views.Shared {
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_QuiosqueTopBar.cshtml")]
    public class _QuiosqueTopBar : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
    {
        public _QuiosqueTopBar()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" id=\"quiosque-top-bar-container-inner\"");

WriteLiteral(" class=\"k-content\"");

WriteLiteral(" data-bind=\"visible: showTopBar\"");

WriteLiteral(">\r\n\r\n    <div");

WriteLiteral(" class=\"user-info-container center-vertical height100\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"user-info-container-inner height100\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"all-fields-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"inline-block text-fields-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"text-field\"");

WriteLiteral(" data-bind=\"text: userInfo.Name\"");

WriteLiteral(">\r\n                        Nome\r\n                    </div>\r\n                    <d" +
"iv");

WriteLiteral(" class=\"text-field\"");

WriteLiteral(" data-bind=\"text: userInfo.Turma, visible: showTurma\"");

WriteLiteral(">\r\n                        Turma\r\n                    </div>\r\n                   " +
" <div");

WriteLiteral(" class=\"text-field\"");

WriteLiteral(" data-bind=\"text: userInfo.Escalao, visible: showEscalao\"");

WriteLiteral(">\r\n                        Escalao\r\n                    </div>\r\n                  " +
"  <div");

WriteLiteral(" class=\"text-field\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"inline-block\"");

WriteLiteral(" data-bind=\"visible: showSaldo\"");

WriteLiteral(">");

            #line 39 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
                                                              Write(MioResources.Strings.Saldo);

#line default
#line hidden
WriteLiteral(": <span");

WriteLiteral(" class=\"top-bar-saldo\"");

WriteLiteral(" data-bind=\"text: getSaldo\"");

WriteLiteral("></span></div>\r\n                        <script>\r\n                            (funct" +
"ion (showSaldo, showSaldoSiga) {\r\n                                if (showSaldo && showS" +
"aldoSiga) {\r\n                                    document.write(\'<s" +
"pan>&nbsp;&nbsp;|&nbsp;&nbsp;</span>\');\r\n                                }\r\n                            })(w" +
"indow.showSaldo, window.showSaldoSiga);\r\n                        </script>\r\n                " +
"        <div");

WriteLiteral(" class=\"inline-block\"");

WriteLiteral(" data-bind=\"visible: showSaldoSiga\"");

WriteLiteral(">");

            #line 47 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
                                                                  Write(MioResources.Strings.SIGA);

#line default
#line hidden
WriteLiteral(": <span");

WriteLiteral(" data-bind=\"text: getSaldoSIGA\"");

WriteLiteral("></span></div>\r\n                    </div>\r\n                </div>\r\n\r\n");

WriteLiteral("                ");

            #line 52 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
           Write(Html.Kendo().Button().Content("").HtmlAttributes(new {@class = "inline-block"}).Name("top-bar-carregar-button").Content("<span class='sg-btn sg-btn-carregar' title='"+ Strings.Carregar+"'></span>")
                .Events(e => e.Click(
                    item => new HelperResult(writer => {
                        WriteLiteralTo(writer, "\r\n                            function(e) {\r\n" +
"                                if(!topBarViewModel.temWalletSIGA() && ");
                        WriteTo(writer, SIGE.Business.Apps.App.Parametros.Integracao.CarregamentoSocial.ToString().ToLower());
                        WriteLiteralTo(writer, " == true)\r\n                                {\r\n" +
"                                    quabelor.showAlertError(\"Utilizador sem Wallet SIGA, por isso não pode realizar carregamento social\");\r\n" +
"                                }\r\n" +
"                                else {\r\n" +
"                                    _quiosqueRouter.navigate(\"#\"+\"");
                        WriteTo(writer, SPARoutePathsGetter.GetPath(QuiosqueRoutePaths.SocialRecharge));
                        WriteLiteralTo(writer, "\");\r\n                                }\r\n                            }\r\n                        ");
                    }))
        ));

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n            <img");

WriteLiteral(" class=\"user-photo k-block\"");

WriteLiteral(" src=\"\"");

WriteLiteral(" title=\"Quiosque\"");

WriteLiteral(" data-bind=\"attr: { src: userPhoto }\"");

WriteLiteral(" />\r\n");

WriteLiteral("            ");

            #line 71 "..\..\Views\Shared\_QuiosqueTopBar.cshtml"
       Write(Html.Kendo().Button().Content(@Strings.Sair).Name("top-bar-logout-button").Content(@Strings.Sair)
                .Events(e => e.Click(item => new HelperResult(writer => {
                    WriteLiteralTo(writer, "\r\n            function(e) {\r\n" +
"                quabelor.quiosque.onMoneyReaderPaymentFinishedCallback = function (result) {\r\n" +
"                    quabelor.quiosque.closeUserSession();\r\n" +
"                    _quiosqueRouter.navigate(\"#\"+\"");
                    WriteTo(writer, SPARoutePathsGetter.GetPath(QuiosqueRoutePaths.StandbyMenu));
                    WriteLiteralTo(writer, "\");\r\n                };\r\n                quabelor.hardware.moneyreader.close();\r\n\r\n            }\r\n        ");
                }))));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"app-logo-container center-vertical\"");

WriteLiteral(">\r\n        <img");

WriteLiteral(" class=\"app-logo\"");

WriteAttribute("src", Tuple.Create(" src=\"", 3556), Tuple.Create("\"", 3630)
, Tuple.Create(Tuple.Create("", 3562), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/icons/Apps/icone_app_quiosque_completo.svg")
, 3562), false)
);

WriteLiteral(" title=\"Quiosque\"");

WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n\r\n</div>");
        }
    }
}
#pragma warning restore 1591
