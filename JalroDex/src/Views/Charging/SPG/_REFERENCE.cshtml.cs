namespace JalroDex.Views.Charging.SPG
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Microsoft.CSharp.RuntimeBinder;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Extensions;
    using MioResources;
    using JalroDex.ViewModels;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Charging/SPG/_REFERENCE.cshtml")]
    public class _REFERENCE : System.Web.Mvc.WebViewPage<JalroDex.ViewModels.CarregarMBTiposViewModel>
    {
        public _REFERENCE()
        {
        }
        public override void Execute()
        {


WriteLiteral("<script>\r\n    function carregarMultibanco() {\r\n        var valor = $(\"#TipoCarregament" +
"o_Valor\").data(\"kendoNumericTextBox\").value() || 0;\r\n\r\n        $.ajax({\r\n      " +
"      type: \"POST\",\r\n            url: \'");

            
            #line 8 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
              Write(Url.Action("CarregarSPG", "Charging"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n            beforeSend: function() {\r\n                $(\"#loading-sc" +
"reen\").removeClass(\"hidden\");\r\n            },\r\n            data: {\r\n         " +
"       Valor: valor.toString().replace(\".\", \",\"),\r\n                Tipo: ");

            
            #line 14 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                   Write(10);

            
            #line default
            #line hidden
WriteLiteral("\r\n            },\r\n            success: function(result) {\r\n                if " +
"(result.Ok) {\r\n                    $(\"#sg-container-content-charging\").load(\'" +
"");

            
            #line 17 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                                                                             Write(Url.Action("DpgShowMbData", "Charging"));

            
            #line default
            #line hidden
WriteLiteral("\', result.Value);\r\n                } else {\r\n                    quabelor" +
".showAlertError(result.Message);\r\n                }\r\n            },\r\n            dat" +
"aType: \'json\'\r\n        }).always(function() {\r\n            $(\"#loading-screen\").add" +
"Class(\"hidden\");\r\n        });\r\n    }\r\n</script>\r\n\r\n<h3 style=\"text-align: center; " +
"font-weight: bold\">MULTIBANCO</h3>\r\n\r\n<div class=\"sg-container-content\">\r\n\r\n    <div " +
"class=\"row text-center\">\r\n        Carregamento por Entidade e Referência\r\n    </" +
"div>\r\n\r\n    <div class=\"row text-center\">\r\n        <div class=\"col-sm-4 col-sm-of" +
"fset-4 text-center\">\r\n");

WriteLiteral("            ");

            
            #line 50 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
       Write(Html.Micro<CarregarMBTiposViewModel>().LabelAndEditor(p => p.TipoCarregamento.Valor, new {  min = 0d, step = 0.10, decimals = 2, format = "c" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"row text-center\">\r\n");

WriteLiteral("        ");

            
            #line 55 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
   Write(Strings.EscolhaUmValor);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 55 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                                          Write(Model.TipoCarregamento.ValorMinimo);

            
            #line default
            #line hidden
WriteLiteral(" € ");

            
            #line 55 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                                                                               Write(Strings.E_);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 55 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                                                                                         Write(Model.TipoCarregamento.ValorMaximo);

            
            #line default
            #line hidden
WriteLiteral(" €\r\n    </div>\r\n\r\n    <div class=\"row charging-btn-container text-center\">\r\n      " +
"  <button type=\"button\" class=\"sg-charging-button btn-back\" onclick=\"goToMetodos(" +
")\">");

            
            #line 58 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                                                                               Write(Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\r\n        <button type=\"button\" class=\"sg-charging-button btn-back\" onc" +
"lick=\"carregarMultibanco()\">");

            
            #line 60 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                                                                                                    Write(Strings.Gerar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n    </div>\r\n\r\n\r\n");

            
            #line 63 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
     if (@ViewBag.HaveReferencias)
    {

            
            #line default
            #line hidden
WriteLiteral("        <hr style=\"height: 1px; border-width: 0; color: #C5C5C5; background-co" +
"lor: #C5C5C5\">\r\n");

WriteLiteral("        <h3 style=\"text-align: center; font-weight: bold\">Referência ativa</h3" +
">\r\n");

WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-sm-12\" style=\"text-alig" +
"n: center\">\r\n                <b>Entidade:</b> ");

            
            #line 69 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                            Write(ViewBag.Entidade);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n                <b>Referência:</b> ");

            
            #line 70 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                              Write(ViewBag.Referencia);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n                <b>Montante:</b> ");

            
            #line 71 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                            Write(ViewBag.Montante);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n                <b>Valida até:</b> ");

            
            #line 72 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
                              Write(ViewBag.DataValidade);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-sm-12\">\r\n                <br />" +
"\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-sm-12\">\r\n                " +
"Para efetuar o carregamento na rede SIBS, selecione a operação PAGAMENTOS e depois PA" +
"GAMENTOS de SERVIÇOS / COMPRAS,\r\n                introduzindo em seguida, a entidade, a" +
" referência e o valor. O talão emitido pela caixa automatica faz prova de carregament" +
"o, conserve-o.\r\n                <br />\r\n            </div>\r\n\r\n        </div>\r\n");

            
            #line 89 "..\..\Views\Charging\SPG\_REFERENCE.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>");

        }
    }
}
#pragma warning restore 1591
