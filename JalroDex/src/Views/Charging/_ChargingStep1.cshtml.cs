namespace JalroDex.Views.Charging
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.Owin;
    using QuabeLor.Pages.MVC.Extensions;
    using MioResources;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Owin;
    using SIGE.Business.Enums;
    using SIGE.Business.ViewModels;
    using SIGEPortal.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Charging/_ChargingStep1.cshtml")]
    public class _ChargingStep1 : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<SIGE.Business.ViewModels.TiposCarregamentoVM>>
    {
        public _ChargingStep1()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-charging sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 286), Tuple.Create("\"", 321)
, Tuple.Create(Tuple.Create("", 294), Tuple.Create<System.Object, System.Int32>(
#line 9 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                    MioResources.Strings.Carregamento.Raw()

#line default
#line hidden
, 294), false)
);

WriteLiteral(" />\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(" id=\"sg-container-content-charging\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-step-1 fade in\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"row sg-container-content-charging-step-1-text\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"col-xs-12 col-sm-12\"");

WriteLiteral(">\r\n                            <p>\r\n");

WriteLiteral("                                ");

            
            #line 16 "..\..\Views\Charging\_ChargingStep1.cshtml"
                           Write(MioResources.Strings.Descricao_Carregamentos.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </p>\r\n                        </div>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"row sg-container-content-charging-step-1-table\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"col-xs-12 col-sm-12\"");

WriteLiteral(">\r\n                            <table");

WriteLiteral(" class=\"table\"");

WriteLiteral(">\r\n                                <tbody>\r\n");

            
            #line 25 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                     if (Model.Find(p => p.Tipo == TiposCarregamentosMultibanco.MBDinamico) != null)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <tr>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2 text-center hidden-xs\"");

WriteLiteral(" style=\"text-align: left;\"");

WriteLiteral(">\r\n                                                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 1450), Tuple.Create("\"", 1506)
, Tuple.Create(Tuple.Create("", 1456), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/Emultibanco.png")
, 1456), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1507), Tuple.Create("\"", 1540)
, Tuple.Create(Tuple.Create("", 1515), Tuple.Create<System.Object, System.Int32>(
#line 32 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                   MioResources.Strings.Multibanco.Raw()

#line default
#line hidden
, 1515), false)
);

WriteLiteral(" width=\"50\"");

WriteLiteral(" />\r\n                                                ");

WriteLiteral("\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n                                                <a");

WriteLiteral(" class=\"sg-charging-table-link\"");

WriteLiteral(" data-tipo=\"");

            
            #line 35 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                 Write(TiposCarregamentosMultibanco.MBDinamico);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 35 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                Write(MioResources.Strings.Carregar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-8\"");

WriteLiteral(">");

            
            #line 36 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                               Write(MioResources.Strings.Descricao_MBDinamico.Raw());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                        </tr>\r\n");

            
            #line 38 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 39 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                     if (Model.Find(p => p.Tipo == TiposCarregamentosMultibanco.MBWay) != null)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <tr>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2 text-center hidden-xs\"");

WriteLiteral(" style=\"text-align: left;\"");

WriteLiteral(">\r\n                                                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 2613), Tuple.Create("\"", 2673)
, Tuple.Create(Tuple.Create("", 2619), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/Emultibanco_way.png")
, 2619), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2674), Tuple.Create("\"", 2711)
, Tuple.Create(Tuple.Create("", 2682), Tuple.Create<System.Object, System.Int32>(
#line 46 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                   MioResources.Strings.Multibanco_Way.Raw()

#line default
#line hidden
, 2682), false)
);

WriteLiteral(" width=\"100\"");

WriteLiteral(" />\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n                                                <a");

WriteLiteral(" class=\"sg-charging-table-link\"");

WriteLiteral(" data-tipo=\"");

            
            #line 49 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                 Write(TiposCarregamentosMultibanco.MBWay);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 49 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                            Write(MioResources.Strings.Carregar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-8\"");

WriteLiteral(">");

            
            #line 50 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                           Write(MioResources.Strings.Descricao_MBWay.Raw());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                        </tr>\r\n");

            
            #line 52 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 53 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 53 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                     if (Model.Find(p => p.Tipo == TiposCarregamentosMultibanco.MeoWallet) != null)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <tr>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2 text-center hidden-xs\"");

WriteLiteral(" style=\"text-align: left;\"");

WriteLiteral(">\r\n                                                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 3616), Tuple.Create("\"", 3672)
, Tuple.Create(Tuple.Create("", 3622), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/Emeo_wallet.png")
, 3622), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3673), Tuple.Create("\"", 3706)
, Tuple.Create(Tuple.Create("", 3681), Tuple.Create<System.Object, System.Int32>(
#line 60 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                    MioResources.Strings.MEO_Wallet.Raw()

#line default
#line hidden
, 3681), false)
);

WriteLiteral(" width=\"50\"");

WriteLiteral(" />\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n                                                <a");

WriteLiteral(" class=\"sg-charging-table-link\"");

WriteLiteral(" data-tipo=\"");

            
            #line 63 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                 Write(TiposCarregamentosMultibanco.MeoWallet);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 63 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                              Write(MioResources.Strings.Carregar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-8\"");

WriteLiteral(">");

            
            #line 64 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                             Write(MioResources.Strings.Descricao_MeoWallet.Raw());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                        </tr>\r\n");

            
            #line 66 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 67 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 67 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                     if (Model.Find(p => p.Tipo == TiposCarregamentosMultibanco.MBAnual) != null)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <tr>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2 text-center hidden-xs\"");

WriteLiteral(" style=\"text-align: left;\"");

WriteLiteral(">\r\n                                                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 5930), Tuple.Create("\"", 5986)
, Tuple.Create(Tuple.Create("", 5936), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/Emultibanco.png")
, 5936), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 5987), Tuple.Create("\"", 6020)
, Tuple.Create(Tuple.Create("", 5995), Tuple.Create<System.Object, System.Int32>(
#line 74 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                   MioResources.Strings.Multibanco.Raw()

#line default
#line hidden
, 5995), false)
);

WriteLiteral(" width=\"50\"");

WriteLiteral(" />\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n                                                <a");

WriteLiteral(" class=\"sg-charging-table-link\"");

WriteLiteral(" data-tipo=\"");

            
            #line 77 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                 Write(TiposCarregamentosMultibanco.MBAnual);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 77 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                Write(MioResources.Strings.Carregar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-8\"");

WriteLiteral(">");

            
            #line 78 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                               Write(MioResources.Strings.Descricao_MBAnual.Raw());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                        </tr>\r\n");

            
            #line 80 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 81 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 81 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                     if (Model.Find(p => p.Tipo == TiposCarregamentosMultibanco.PayShop) != null)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <tr>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2 text-center hidden-xs\"");

WriteLiteral(" style=\"text-align: left;\"");

WriteLiteral(">\r\n                                                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 6926), Tuple.Create("\"", 6985)
, Tuple.Create(Tuple.Create("", 6932), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/Edlogo_payshop.png")
, 6932), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 6986), Tuple.Create("\"", 7016)
, Tuple.Create(Tuple.Create("", 6994), Tuple.Create<System.Object, System.Int32>(
#line 88 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                   MioResources.Strings.PayShop.Raw()

#line default
#line hidden
, 6994), false)
);

WriteLiteral(" width=\"100\"");

WriteLiteral(" />\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n                                                <a");

WriteLiteral(" class=\"sg-charging-table-link\"");

WriteLiteral(" data-tipo=\"");

            
            #line 91 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                 Write(TiposCarregamentosMultibanco.PayShop);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 91 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                      Write(MioResources.Strings.Carregar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-8\"");

WriteLiteral(">");

            
            #line 92 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                           Write(MioResources.Strings.Descricao_PayShop.Raw());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                        </tr>\r\n");

            
            #line 94 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

            
            #line 98 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    
            
            #line default
            #line hidden
            
            #line 98 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                     if (Model.Find(p => p.Tipo == TiposCarregamentosMultibanco.AutorizacaoConsumo) != null)
                                    {

            
            #line default
            #line hidden
WriteLiteral("                                        <tr>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2 text-center hidden-xs\"");

WriteLiteral(" style=\"text-align: left;\"");

WriteLiteral(">\r\n                                                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 7938), Tuple.Create("\"", 8005)
, Tuple.Create(Tuple.Create("", 7944), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/Logo_AutorizacaoDebito.png")
, 7944), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 8006), Tuple.Create("\"", 8036)
, Tuple.Create(Tuple.Create("", 8014), Tuple.Create<System.Object, System.Int32>(
#line 106 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                      MioResources.Strings.PayShop.Raw()

#line default
#line hidden
, 8014), false)
);

WriteLiteral(" height=\"42\"");

WriteLiteral(" />\r\n                                            </td>\r\n                                            <td");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n                                                <a");

WriteLiteral(" class=\"sg-charging-table-link\"");

WriteLiteral(" data-tipo=\"");

            
            #line 109 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                 Write(TiposCarregamentosMultibanco.AutorizacaoConsumo);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">Autorização de débito</a>\r\n                                            </td>\r\n                 " +
"                           <td");

WriteLiteral(" class=\"col-sm-8\"");

WriteLiteral(">Autoriza o débito, que será faturado no mês seguinte</td>\r\n                     " +
"                   </tr>\r\n");

            
            #line 113 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </tbody>\r\n                            </table>\r\n     " +
"                   </div>\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"row sg-container-content-charging-step-1-logo\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"col-xs-12 col-sm-12 text-center\"");

WriteLiteral(">\r\n                            <img");

WriteAttribute("src", Tuple.Create(" src=\"", 8931), Tuple.Create("\"", 8992)
, Tuple.Create(Tuple.Create("", 8937), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Images/poweredby_wallet.jpg")
, 8937), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 8993), Tuple.Create("\"", 9030)
, Tuple.Create(Tuple.Create("", 9001), Tuple.Create<System.Object, System.Int32>(
#line 120 "..\..\Views\Charging\_ChargingStep1.cshtml"
                                                                                                                                                                                     MioResources.Strings.Valnotra_wallet.Raw()

#line default
#line hidden
, 9001), false)
);

WriteLiteral(" />\r\n                        </div>\r\n                    </div>\r\n\r\n                  " +
"  <div");

WriteLiteral(" class=\"row sg-container-content-charging-step-1-links\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"col-xs-12 text-center\"");

WriteLiteral(">\r\n                            <a");

WriteAttribute("href", Tuple.Create(" href=\"", 9271), Tuple.Create("\"", 9314)
            
            #line 124 "..\..\Views\Charging\_ChargingStep1.cshtml"
   , Tuple.Create(Tuple.Create("", 9278), Tuple.Create<System.Object, System.Int32>(base.ViewBag.FicheiroCondicoesUtilizacao
, 9278), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 125 "..\..\Views\Charging\_ChargingStep1.cshtml"
                           Write(MioResources.Strings.CondicoesDeUtilizacao.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </a> |\r\n                            <a");

WriteLiteral(" href=\"https://docs.example/uploads/wallet/Privacidade-e-Seguranca.pdf\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 128 "..\..\Views\Charging\_ChargingStep1.cshtml"
                           Write(MioResources.Strings.Privacidade_e_Seguranca.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </a> |\r\n                            <a");

WriteLiteral(" id=\"open-contactos\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 131 "..\..\Views\Charging\_ChargingStep1.cshtml"
                           Write(MioResources.Strings.Contactos.Raw());

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </a>\r\n                        </div>\r\n                  " +
"  </div>\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-step-2 fade hidden\"");

WriteLiteral(">\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"sg-container-content-charging-step-3 fade hidden\"");

WriteLiteral(">\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 144 "..\..\Views\Charging\_ChargingStep1.cshtml"
Write(Html.Partial("~/Views/Charging/ValnotraWallet/_Contactos.cshtml"));

            
            #line default
            #line hidden
WriteLiteral(@"

<script>
    $(document).ready(function () {
        $("".sg-container-content-charging-step-1-table .sg-charging-table-link"").on(""click"", function () {
            var tipo = $(this).data(""tipo"");
            var data = '';

            switch (tipo) {
                case ""MBDinamico"":
                    data = '");

            
            #line 148 "..\..\Views\Charging\_ChargingStep1.cshtml"
                  Write(Html.Raw(Json.Encode(Model.FirstOrDefault(m => m.Tipo == TiposCarregamentosMultibanco.MBDinamico))));

            
            #line default
            #line hidden
WriteLiteral(@"';
                    break;
                case ""MBAnual"":
                    data = '");

            
            #line 150 "..\..\Views\Charging\_ChargingStep1.cshtml"
                      Write(Html.Raw(Json.Encode(Model.FirstOrDefault(m => m.Tipo == TiposCarregamentosMultibanco.MBAnual))));

            
            #line default
            #line hidden
WriteLiteral(@"';
                    break;
                case ""MeoWallet"":
                    data = '");

            
            #line 152 "..\..\Views\Charging\_ChargingStep1.cshtml"
                      Write(Html.Raw(Json.Encode(Model.FirstOrDefault(m => m.Tipo == TiposCarregamentosMultibanco.MeoWallet))));

            
            #line default
            #line hidden
WriteLiteral(@"';
                    break;
                case ""MBWay"":
                    data = '");

            
            #line 154 "..\..\Views\Charging\_ChargingStep1.cshtml"
                      Write(Html.Raw(Json.Encode(Model.FirstOrDefault(m => m.Tipo == TiposCarregamentosMultibanco.MBWay))));

            
            #line default
            #line hidden
WriteLiteral(@"';
                    break;
                case ""PayShop"":
                    data = '");

            
            #line 156 "..\..\Views\Charging\_ChargingStep1.cshtml"
                      Write(Html.Raw(Json.Encode(Model.FirstOrDefault(m => m.Tipo == TiposCarregamentosMultibanco.PayShop))));

            
            #line default
            #line hidden
WriteLiteral(@"';
                    break;
                case ""AutorizacaoConsumo"":
                    data = '");

            
            #line 158 "..\..\Views\Charging\_ChargingStep1.cshtml"
                      Write(Html.Raw(Json.Encode(Model.FirstOrDefault(m => m.Tipo == TiposCarregamentosMultibanco.AutorizacaoConsumo))));

            
            #line default
            #line hidden
WriteLiteral(@"';
                    break;
                default:
            }

            $.ajax({
                method: ""POST"",
                contentType: ""application/json"",
                url: """);

            
            #line 164 "..\..\Views\Charging\_ChargingStep1.cshtml"
                 Write(Url.Action("GoToStep2", "Charging"));

            
            #line default
            #line hidden
WriteLiteral(@""",
                data: data
            }).done(function (result) {
                $(""div[class^='sg-container-content-charging-step-']"").addClass(""hidden"").removeClass(""in"");
                $(""div[class^='sg-container-content-charging-step-"" + result.Step + ""']"").addClass(""in"").removeClass(""hidden"");
                $(""div[class^='sg-container-content-charging-step-"" + result.Step + ""']"").html(result.View);
            });
        });

        $( ""#open-contactos"" ).click(function() {
            $(""#contactos-window"").data(""kendoWindow"").center();
            $(""#contactos-window"").data(""kendoWindow"").open();
        });

    });

</script>");

        }
    }
}
#pragma warning restore 1591
