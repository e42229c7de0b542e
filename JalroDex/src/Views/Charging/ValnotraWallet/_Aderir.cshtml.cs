#pragma warning disable 1591

namespace JalroDex.Views.Charging.ValnotraWallet
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages.MVC.Extensions;
    using Microsoft.CSharp.RuntimeBinder;
    using MioResources;
    using JalroDex.Controllers;
    using JalroDex.Enums;
    using JalroDex.Models;
    using JalroDex.ViewModels;
    
    #line 2 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Charging/ValnotraWallet/_Aderir.cshtml")]
    public class _Aderir : System.Web.Mvc.WebViewPage<JalroDex.ViewModels.CarregarCartaoViewModel>
    {
        public _Aderir()
        {
        }
        public override void Execute()
        {

            
            #line 2 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
   
    ViewBag.Title = MioResources.Strings.Carregamentos.Raw();
    ViewBag.SelectedItemMenuTipo = MainMenuTipos.CarregarCartao;

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-container-no-tabstrip\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-charging sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 425), Tuple.Create("\"", 460)
            
            #line 15 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
, Tuple.Create(Tuple.Create("", 433), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Carregamento.Raw()
            
            #line default
            #line hidden
, 433), false)
);
WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(" id=\"sg-container-content-charging\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-text\"");

WriteLiteral(">\r\n                    <p>");

            
            #line 18 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                  Write(MioResources.Strings.Subscribe_Info1.Raw());

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                    <p>");

            
            #line 19 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                  Write(MioResources.Strings.Subscribe_Info2.Raw());

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-form\"");

WriteLiteral(">\r\n                    <form");

WriteLiteral(" class=\"form-horizontal\"");

WriteLiteral(" id=\"sg-subscribe-form\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 24 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.Nome, MioResources.Strings.Nome.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 25 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.Nome, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 26 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                   Write(Html.ValidationMessageFor(m => m.Nome, null, new {@class = "k-error-colored"}));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n              " +
"          <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 30 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.Nif, MioResources.Strings.NIF.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 31 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.Nif, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 32 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                  Write(Html.ValidationMessageFor(m => m.Nif, null, new {@class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 36 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.Morada, MioResources.Strings.Morada.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 37 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.Morada, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 38 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                     Write(Html.ValidationMessageFor(m => m.Morada, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 42 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.CodigoPostal, MioResources.Strings.CodigoPostal.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 43 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.CodigoPostal, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 44 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                       Write(Html.ValidationMessageFor(m => m.CodigoPostal, null, new { @class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 48 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.Localidade, MioResources.Strings.Localidade.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 49 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.Localidade, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 50 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                       Write(Html.ValidationMessageFor(m => m.Localidade, null, new {@class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 54 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.Email, MioResources.Strings.Email.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 55 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.Email, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 56 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                    Write(Html.ValidationMessageFor(m => m.Email, null, new {@class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 60 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.Telemovel, MioResources.Strings.Telemovel.Raw()));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 61 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.Telemovel, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 62 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                      Write(Html.ValidationMessageFor(m => m.Telemovel, null, new {@class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"col-sm-3 text-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 64 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(MioResources.Strings.Carregamento_Via_MBWay.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"col-sm-offset-1 col-sm-6\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 67 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.LabelFor(p => p.TelemovelAlternativo, MioResources.Strings.TelemovelAlternativo));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                ");

            
            #line 68 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(Html.TextBoxFor(p => p.TelemovelAlternativo, new {@class = "k-textbox"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <div");

WriteLiteral(" class=\"validation-message-container\"");

WriteLiteral(">");

            
            #line 69 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                                  Write(Html.ValidationMessageFor(m => m.TelemovelAlternativo, null, new {@class = "k-error-colored" }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"col-sm-3 text-field\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 71 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                           Write(MioResources.Strings.Carregamento_Via_MBWay.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n           " +
"             <div");

WriteLiteral(" class=\"form-group-center\"");

WriteLiteral(">\r\n                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"sg-btn sg-btn-arrow sg-btn-medium\"");

WriteLiteral(" id=\"sg-charging-step-forward\"");

WriteLiteral("></button>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"logo-row\"");

WriteLiteral(">\r\n                            <img");

WriteAttribute("src", Tuple.Create(" src=\"", 5889), Tuple.Create("\"", 5950)
            
            #line 74 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
, Tuple.Create(Tuple.Create("", 5895), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/poweredby_wallet.jpg")
            
            #line default
            #line hidden
, 5895), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 5951), Tuple.Create("\"", 5988)
            
            #line 74 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
, Tuple.Create(Tuple.Create("", 5959), Tuple.Create<System.Object, System.Int32>(MioResources.Strings.Valnotra_wallet.Raw()
            
            #line default
            #line hidden
, 5959), false)
);
WriteLiteral(" />\r\n                        </div>\r\n                    </form>\r\n\r\n               " +
" </div>\r\n\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-conditions\"");

WriteLiteral(">\r\n                    <iframe");

WriteAttribute("src", Tuple.Create(" src=\"", 6182), Tuple.Create("\"", 6220)
            
            #line 80 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
, Tuple.Create(Tuple.Create("", 6188), Tuple.Create<System.Object, System.Int32>(ViewBag.CondicoesUtilizacaoHTML
            
            #line default
            #line hidden
, 6188), false)
);

WriteLiteral(" name=\"condicoes-iframe\"");

WriteLiteral(" id=\"sg-container-content-charging-conditions-iframe\"");

WriteLiteral(" frameborder=\"0\"");

WriteLiteral(" marginwidth=\"0\"");

WriteLiteral(" marginheight=\"0\"");

WriteLiteral(" vspace=\"0\"");

WriteLiteral(" hspace=\"0\"");

WriteLiteral(" scrolling=\"auto\"");

WriteLiteral(" position=\"relative\"");

WriteLiteral("></iframe>\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-charging-checkbox\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 82 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                   Write(Html.Kendo().CheckBoxFor(m => m.AceitoCondicoesServico).Label(MioResources.Strings.Li_e_aceito_as_condicoes_do_servico).HtmlAttributes(new { data_bind = "checked: aceitoCondicoes" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"sg-container-content-charging-actions\"");

WriteLiteral(">\r\n                        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"sg-charging-button\"");

WriteLiteral(" id=\"sg-charging-step-backward\"");

WriteLiteral(">");

            
            #line 84 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                             Write(MioResources.Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"sg-charging-button\"");

WriteLiteral(" id=\"sg-charging-step-save\"");

WriteLiteral(" data-bind=\"visible: aceitoCondicoes\"");

WriteLiteral(">");

            
            #line 85 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                                                               Write(MioResources.Strings.Aderir.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                    </div>\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-links\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"col-xs-12 text-center\"");

WriteLiteral(">\r\n                        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 7360), Tuple.Create("\"", 7403)
            
            #line 93 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
, Tuple.Create(Tuple.Create("", 7367), Tuple.Create<System.Object, System.Int32>(ViewBag.FicheiroCondicoesUtilizacao
            
            #line default
            #line hidden
, 7367), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 94 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                       Write(MioResources.Strings.CondicoesDeUtilizacao.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </a> |\r\n                        <a");

WriteLiteral(" href=\"https://docs.example/wp-content/uploads/walletvalnotra/Privacidade-e-Segura" +
"nca.pdf\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 97 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                       Write(MioResources.Strings.Privacidade_e_Seguranca.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </a> |\r\n                        <a");

WriteLiteral(" id=\"open-contactos\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 100 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                       Write(MioResources.Strings.Contactos.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </a>\r\n                    </div>\r\n                </di" +
"v>\r\n\r\n\r\n                <div");

WriteLiteral(" class=\"feedback-container hidden\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"k-block result-container\"");

WriteLiteral(">\r\n                        <h2");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 106 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                   Write(MioResources.Strings.Tudo_Ok.Raw());

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n  " +
"      </div>\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 113 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
Write(Html.Partial("~/Views/Charging/ValnotraWallet/_Contactos.cshtml"));

            
            #line default
            #line hidden
WriteLiteral(@"


<script>
    $(document).ready(function () {
        $(""#sg-charging-step-forward"").on(""click"", function () {
            if ($(""#sg-subscribe-form"").valid()) {
                $("".sg-container-content-charging-text, .sg-container-content-charging-form"").fadeOut();
                $("".sg-container-content-charging-conditions"").fadeIn();
            }
        });

        $(""#sg-charging-step-backward"").on(""click"", function () {
            $("".sg-container-content-charging-text, .sg-container-content-charging-form"").fadeIn();
            $("".sg-container-content-charging-conditions"").fadeOut();
        });

        $(""#sg-charging-step-save"").on(""click"", function () {
            if ($(""#sg-subscribe-form"").valid()) {
                quabelor.ajax.simpleCall(""");

            
            #line 136 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                    Write(Url.Action("Subscribe", "ValnotraWallet"));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                    $(\'#sg-subscribe-form\').serialize() + \"&AceitoCondicoesServi" +
"co=\" + $(\"#AceitoCondicoesServico\").prop(\"checked\"),\r\n                    { type: \"P" +
"OST\", contentType: \"application/x-www-form-urlencoded; charset=UTF-8\" })\r\n              " +
"      .done(function (data) {\r\n                        if (data.Ok) {\r\n                   " +
"         window.location.href = \"");

            
            #line 141 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                                     Write(Url.Action("Index", "Charging"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n                        } else {\r\n                            feedbackResponse(\"");

            
            #line 143 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                         Write(MioResources.Strings.Erro_Adesao.Raw());

            
            #line default
            #line hidden
WriteLiteral("\" + data.Message);\r\n                        }\r\n                    }).fail(functio" +
"n () {\r\n                        feedbackResponse(\"");

            
            #line 145 "../../Views/Charging/ValnotraWallet/_Aderir.cshtml"
                                     Write(MioResources.Strings.Erro_Adesao_Desconhecido.Raw());

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                    });\r\n            }\r\n        });\r\n\r\n        var carregar" +
"CartaoObservable = kendo.observable({\r\n            aceitoCondicoes: false\r\n        " +
"});\r\n        kendo.bind($(\"#sg-container-content-charging\"), carregarCartaoObservabl" +
"e);\r\n\r\n        $(\"#open-contactos\").click(function () {\r\n            $(\"#contactos-win" +
"dow\").data(\"kendoWindow\").center();\r\n            $(\"#contactos-window\").data(\"kendoW" +
"indow\").open();\r\n        });\r\n\r\n    });\r\n\r\n    function feedbackResponse(message) " +
"{\r\n        quabelor.showAlertError(message);\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
