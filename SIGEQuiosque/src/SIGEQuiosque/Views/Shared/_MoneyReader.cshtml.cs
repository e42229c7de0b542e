using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

using MioResources;

using QuabeLor.Pages.MVC.Extensions;
using QuabeLor.Pages.Resources;
using Kendo.Mvc.UI;

#line 5 "..\..\Views\Shared\_MoneyReader.cshtml"
using Kendo.Mvc.UI.Fluent;

#line 4 "..\..\Views\Shared\_MoneyReader.cshtml"
using QuabeLor.Pages.MVC.Views;
#line 5 "..\..\Views\Shared\_MoneyReader.cshtml"
using SIGE.Pages.Enums;
#line 6 "..\..\Views\Shared\_MoneyReader.cshtml"
using SIGE.Pages.Models;
#line 7 "..\..\Views\Shared\_MoneyReader.cshtml"

#line 10 "..\..\Views\Shared\_MoneyReader.cshtml"
using SIGE.Pages;

#line 15 "..\..\Views\Shared\_MoneyReader.cshtml"
using Newtonsoft.Json;

#line 17 "..\..\Views\Shared\_MoneyReader.cshtml"

#line 18 "..\..\Views\Shared\_MoneyReader.cshtml"

#line 19 "..\..\Views\Shared\_MoneyReader.cshtml"

#line 20 "..\..\Views\Shared\_MoneyReader.cshtml"
using System.Security.Cryptography;

#line 21 "..\..\Views\Shared\_MoneyReader.cshtml"
using System.Web.Configuration;

namespace SIGEQuiosque.Views.Shared {
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_MoneyReader.cshtml")]
    public class _MoneyReader : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object>
    {
        public _MoneyReader()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"money-reader-container height100\"");

WriteLiteral(">\r\n\r\n    <table");

WriteLiteral(" class=\"\"");

WriteLiteral(" cellpadding=\"10\"");

WriteLiteral(">\r\n        <tr>\r\n            <td");

WriteLiteral(" class=\"k-header top\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\".center-vertical\"");

WriteLiteral(">");

            #line 27 "..\..\Views\Shared\_MoneyReader.cshtml"
                   Write(MioResources.Strings.Ultimo_valor_introduzido.Raw());

#line default
#line hidden
WriteLiteral("</span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\".center-vertical\"");

WriteLiteral(" id=\"LastValue\"");

WriteLiteral(">");

            #line 30 "..\..\Views\Shared\_MoneyReader.cshtml"
                                                      Write(0.ToString("C").ToString());

#line default
#line hidden
WriteLiteral("</span>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"spacer\"");

WriteLiteral(">\r\n            <td></td>\r\n        </tr>\r\n        <tr>\r\n            <td");

WriteLiteral(" class=\"k-block bottom\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\".center-vertical\"");

WriteLiteral(">");

            #line 37 "..\..\Views\Shared\_MoneyReader.cshtml"
                   Write(QuabeLorPages.Total.Raw());

#line default
#line hidden
WriteLiteral("</span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\".center-vertical\"");

WriteLiteral(" id=\"MoneyRecived\"");

WriteLiteral(">");

            #line 40 "..\..\Views\Shared\_MoneyReader.cshtml"
                                                        Write(0.ToString("C").ToString());

#line default
#line hidden
WriteLiteral("</span>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr");

WriteLiteral(" class=\"spacer\"");

WriteLiteral(">\r\n            <td></td>\r\n        </tr>\r\n    </table>\r\n\r\n    <p");

WriteLiteral(" class=\"button-navigation-container\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            #line 50 "..\..\Views\Shared\_MoneyReader.cshtml"
   Write(Html.Kendo().Button().Content("<span class='text'>" + QuabeLorPages.Ok + "</span>")
                .Name("money-reader-close")
                .Events(e => e.Click(
                    item => new HelperResult(writer => {
                        WriteLiteralTo(writer, "function()\r\n                        {\r\n" +
"                            quabelor.quiosque.onMoneyReaderPaymentFinishedCallback = function (result) {\r\n" +
"                                if (!quabelor.pos.parameters.POSMultioperacoes) {\r\n" +
"                                    quabelor.quiosque.closeUserSession();\r\n" +
"                                    quabelor.quiosque.standby.goToStandby();\r\n" +
"                                    }\r\n" +
"                                    else if (quabelor.pos.parameters.POSMultioperacoes) {\r\n" +
"                                    quabelor.widget.showYesNoDialog(quabelor.pos.resources.QuerEfectuarMaisOperacoes, function (ok) {\r\n" +
"                                        if (ok) {\r\n" +
"                                            if (quabelor.logica.isUserInSession()) {\r\n" +
"                                                _quiosqueRouter.navigate(quabelor.quiosque.paths.UserMenu);\r\n" +
"                                            } else {\r\n" +
"                                                quabelor.quiosque.standby.goToStandby();\r\n" +
"                                            }\r\n" +
"                                        } else {\r\n" +
"                                            quabelor.quiosque.closeUserSession();\r\n" +
"                                            quabelor.quiosque.standby.goToStandby();\r\n" +
"                                        }\r\n" +
"                                    });\r\n" +
"                                }\r\n" +
"                            };\r\n" +
"                            quabelor.hardware.moneyreader.close();\r\n" +
"                        }\r\n                    ");
                    }))
                 ).ToClientTemplate());

#line default
#line hidden
WriteLiteral("\r\n    </p>\r\n\r\n</div>");
        }
    }
}
#pragma warning restore 1591
