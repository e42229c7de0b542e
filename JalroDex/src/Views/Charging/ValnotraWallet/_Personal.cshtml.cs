#pragma warning disable 1591

namespace JalroDex.Views.Charging.ValnotraWallet
{
    #line 1 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    #line 2 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
using JalroDex.Enums;
    
    #line default
    #line hidden
    #line 3 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
using JalroDex.ViewModels;
    
    #line default
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Net.Mail;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Charging/ValnotraWallet/_Personal.cshtml")]
    public class _Personal : System.Web.Mvc.WebViewPage<JalroDex.ViewModels.CarregarCartaoViewModel>
    {
        public _Personal()
        {
        }
        public override void Execute()
        {
            
            #line 7 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
  
    ViewBag.Title = CalleNor.Strings.Carregamentos.Raw();
    ViewBag.SelectedItemMenuTipo = MainMenuTipos.CarregarCartao;

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-charging sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 400), Tuple.Create("\"", 435)
, Tuple.Create(Tuple.Create("", 408), Tuple.Create<System.Object, System.Int32>(CalleNor.Strings.Carregamento.Raw()
, 408), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(" id=\"sg-container-content-charging\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-form\"");

WriteLiteral(">\r\n                    <form");

WriteLiteral(" class=\"form-horizontal\"");

WriteLiteral(" id=\"sg-subscribe-form\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-10\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 37 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.LabelFor( p => p.Nome, CalleNor.Strings.Nome.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 38 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.Nome, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 39 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                    Write(Html.ValidationMessageFor(m => m.Nome, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 45 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                     Write(Html.LabelFor( p => p.Nif, CalleNor.Strings.NIF.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 46 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.Nif, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 47 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                 Write(Html.ValidationMessageFor(m => m.Nif, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-10\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 53 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                 Write(Html.LabelFor( p => p.Morada, CalleNor.Strings.Morada.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 54 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.Morada, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 55 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                       Write(Html.ValidationMessageFor(m => m.Morada, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 61 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                           Write(Html.LabelFor( p => p.CodigoPostal, CalleNor.Strings.CodigoPostal.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 62 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.CodigoPostal, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 63 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                             Write(Html.ValidationMessageFor(m => m.CodigoPostal, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 69 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.LabelFor( p => p.Localidade, CalleNor.Strings.Localidade.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 70 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.Localidade, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 71 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                         Write(Html.ValidationMessageFor(m => m.Localidade, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-10\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 77 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                 Write(Html.LabelFor( p => p.Email, CalleNor.Strings.Email.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 78 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.Email, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 79 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                       Write(Html.ValidationMessageFor(m => m.Email, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 85 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                              Write(Html.LabelFor( p => p.Telemovel, CalleNor.Strings.Telemovel.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 86 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.Telemovel, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 87 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                           Write(Html.ValidationMessageFor(m => m.Telemovel, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"col-sm-3 text-field\"");

WriteLiteral(">\r\n                                ");

            
            #line 89 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                           Write(CalleNor.Strings.Carregamento_Via_MBWay.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">");

WriteLiteral("\r\n                                ");

            
            #line 93 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                     Write(Html.LabelFor(p => p.TelemovelAlternativo, CalleNor.Strings.TelemovelAlternativo));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                ");

            
            #line 94 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                          Write(Html.TextBoxFor(p => p.TelemovelAlternativo, new { @class = "k-textbox" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 95 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                                        Write(Html.ValidationMessageFor(m => m.TelemovelAlternativo, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"col-sm-3 text-field\"");

WriteLiteral(">\r\n                                ");

            
            #line 97 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                           Write(CalleNor.Strings.Carregamento_Via_MBWay.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n\r\n       " +
"                 <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-md-12\"");

WriteLiteral(" style=\"text-align: center;\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" id=\"sg-charging-step-save\"");

WriteLiteral(" class=\"sg-btn sg-btn-check sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5592), Tuple.Create("\"", 5624)
, Tuple.Create(Tuple.Create("", 5600), Tuple.Create<System.Object, System.Int32>(CalleNor.Strings.Confirmar.Raw()
, 5600), false)
);

WriteLiteral(" />\r\n                            </div>\r\n                        </div>\r\n\r\n    " +
"                    <div");

WriteLiteral(" class=\"logo-row\"");

WriteLiteral(">\r\n                            <img");

WriteAttribute("src", Tuple.Create(" src=\"", 5780), Tuple.Create("\"", 5841)
, Tuple.Create(Tuple.Create("", 5786), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/poweredby_wallet.jpg")
, 5786), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 5842), Tuple.Create("\"", 5879)
, Tuple.Create(Tuple.Create("", 5850), Tuple.Create<System.Object, System.Int32>(CalleNor.Strings.Valnotra_wallet.Raw()
, 5850), false)
);

WriteLiteral(" />\r\n                        </div>\r\n                    </form>\r\n\r\n     " +
"           </div>\r\n\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-links\"");

WriteLiteral(">\r\n                    <a");

            
            #line 126 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
               WriteAttribute("href", Tuple.Create(" href=\"", 6063), Tuple.Create("\"", 6106)
            
            #line 126 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
, Tuple.Create(Tuple.Create("", 6070), Tuple.Create<System.Object, System.Int32>(@ViewBag.FicheiroCondicoesUtilizacao
            
            #line default
            #line hidden
, 6070), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 126 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                      Write(CalleNor.Strings.CondicoesDeUtilizacao);

            
            #line default
            #line hidden
WriteLiteral("</a> |\r\n                    <a");

WriteLiteral(" href=\"https://www.wallet-portal.example/uploads/wallet/Privacidade-e-Seg" +
"uranca.pdf\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 127 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                                                                                                                                       Write(CalleNor.Strings.Privacidade_e_Seguranca);

            
            #line default
            #line hidden
WriteLiteral(" (PDF)</a> |\r\n                    <a");

WriteLiteral(" href=\"https://www.wallet-portal.example/uploads/wallet/contactos.html\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 128 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                                                                                                                                                                                                                                               Write(CalleNor.Strings.Contactos);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"feedback-container hidden\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"k-block result-container\"");

WriteLiteral(">\r\n                        <h2");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 132 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                               Write(CalleNor.Strings.Tudo_Ok.Raw());

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n" +
"        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(function () {\r\n        //parsi" +
"ng the unobtrusive attributes when we get content via ajax\r\n        $(\"#sg-ch" +
"arging-step-forward\").on(\"click\", function () {\r\n            if ($(\"#sg-subs" +
"cribe-form\").valid()) {\r\n                $(\".sg-container-content-charging-te" +
"xt, .sg-container-content-charging-form\").fadeOut();\r\n                feedb" +
"ackResponse(\"ok\");\r\n            }\r\n        });\r\n\r\n        $(\"#sg-charging-" +
"step-save\").on(\"click\", function () {\r\n            var form = $(\"#sg-subscr" +
"ibe-form\");\r\n            if ($(\"#sg-subscribe-form\").valid()) {\r\n            " +
"    var linkToSubmit = \"");

            
            #line 154 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                           Write(Url.Action("EditProfile", "Charging"));

            
            #line default
            #line hidden
WriteLiteral(@""";
                quabelor.ajax.simpleCall(linkToSubmit, $('#sg-subscribe-form').serialize(),
                    { type: ""POST"", contentType: ""application/x-www-form-urlencoded; charset=UTF-8"" })
                    .done(function (data) {
                        if (data.Ok) {
                            quabelor.showAlertSuccess(""");

            
            #line 158 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                               Write(CalleNor.Strings.AlteracaoConcluida.Raw());

            
            #line default
            #line hidden
WriteLiteral(@""");
                        } else {
                            feedbackResponse(""");

            
            #line 160 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                        Write(CalleNor.Strings.Erro_Adesao.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" + data.Message + \"\'.\");\r\n                        }\r\n                    }" +
").fail(function () {\r\n                        feedbackResponse(\"");

            
            #line 162 "..\..\Views\Charging\ValnotraWallet\_Personal.cshtml"
                                    Write(CalleNor.Strings.Erro_Adesao_Desconhecido.Raw());

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                    });\r\n            }\r\n        });\r\n\r\n    });\r\n\r\n   " +
" function feedbackResponse(message) {\r\n        quabelor.showAlertError(messag" +
"e);\r\n        //var $formContainer = $(\"#sg-subscribe-form\"),\r\n        //   " +
" $feedbackContainer = $(\".feedback-container\"),\r\n        //    $feedbackMes" +
"sagebox = $feedbackContainer.find(\"h2\");\r\n\r\n        //$feedbackMessagebox." +
"html(message);\r\n\r\n        //$feedbackContainer.show();\r\n        //$formCont" +
"ainer.hide();\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
