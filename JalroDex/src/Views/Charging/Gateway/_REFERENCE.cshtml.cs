#pragma warning disable 1591

namespace JalroDex.Views.Charging.Gateway
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using MioResources;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC.Extensions;
    
    #line 1 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Charging/Gateway/_REFERENCE.cshtml")]
    public partial 
    class _REFERENCE : System.Web.Mvc.WebViewPage<JalroDex.ViewModels.CarregarMBTiposViewModel>
    {
        public _REFERENCE()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script>\r\n    function carregarMultibanco() {\r\n        var valor = $(\"#TipoCarregamento_" +
"Valor\").data(\"kendoNumericTextBox\").value() || 0;\r\n\r\n        $.ajax({\r\n            ty" +
"pe: \"POST\",\r\n            url: \'");

            
            #line 10 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
             Write(Url.Action("Carregar", "Charging"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n            beforeSend: function() {\r\n                $(\"#loading-screen\").remove" +
"Class(\"hidden\");\r\n            },\r\n            data: {\r\n                Valor: valor." +
"toString().replace(\".\", \",\"),\r\n                Tipo: ");

            
            #line 16 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                 Write(10);

            
            #line default
            #line hidden
WriteLiteral("\r\n            },\r\n            success: function(result) {\r\n                if (re" +
"sult.Ok) {\r\n                    $(\"#sg-container-content-charging\").load(\'");

            
            #line 20 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                                                      Write(Url.Action("DpgShowMbData", "Charging"));

            
            #line default
            #line hidden
WriteLiteral("\', result.Value);\r\n                } else {\r\n                    quabelor.show" +
"AlertError(result.Message);\r\n                }\r\n            },\r\n            dataType: " +
"\'json\'\r\n        }).always(function() {\r\n            $(\"#loading-screen\").addClass(\"hid" +
"den\");\r\n        });\r\n    }\r\n</script>\r\n\r\n<h3 style=\"text-align: center; font-weight: b" +
"old\">MULTIBANCO</h3>\r\n\r\n<div class=\"sg-container-content\">\r\n\r\n    <div class=\"row text-" +
"center\">\r\n        Carregamento por Entidade e Referência\r\n    </div>\r\n\r\n    <div class=" +
"\"row text-center\">\r\n        <div class=\"col-sm-4 col-sm-offset-4 text-center\">\r\n    " +
"        ");

            
            #line 50 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
       Write(Html.Micro().LabelAndEditor(p => p.TipoCarregamento.Valor, new {min = 0d, step = 0.1, decimals = 2, format = "c"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"row text-center\">\r\n        ");

            
            #line 54 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
   Write(Strings.EscolhaUmValor);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 54 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                                Write(Model.TipoCarregamento.ValorMinimo);

            
            #line default
            #line hidden
WriteLiteral(" € ");

            
            #line 54 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                                                                        Write(Strings.E_);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 54 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                                                                                        Write(Model.TipoCarregamento.ValorMaximo);

            
            #line default
            #line hidden
WriteLiteral(" €\r\n    </div>\r\n\r\n    <div class=\"row charging-btn-container text-center\">\r\n" +
"        <button type=\"button\" class=\"sg-charging-button btn-back\" onclick=\"goToMetodos()\"" +
">");

            
            #line 57 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                                                                             Write(Strings.Voltar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\r\n        <button type=\"button\" class=\"sg-charging-button btn-back\" on" +
"click=\"carregarMultibanco()\">");

            
            #line 59 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                                                                                        Write(Strings.Gerar.Raw());

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n    </div>\r\n\r\n\r\n");

            
            #line 63 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
     if (ViewBag.HaveReferencias)
    {

            
            #line default
            #line hidden
WriteLiteral("        <hr style=\"height: 1px; border-width: 0; color: #C5C5C5; background-color:" +
" #C5C5C5\">\r\n        <h3 style=\"text-align: center; font-weight: bold\">Referência ativa</h3" +
">\r\n        <div class=\"row\">\r\n            <div class=\"col-sm-12\" style=\"text-align: cente" +
"r\">\r\n                <b>Entidade:</b> ");

            
            #line 69 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                            Write(ViewBag.Entidade);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n                <b>Referência:</b> ");

            
            #line 70 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                              Write(ViewBag.Referencia);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n                <b>Montante:</b> ");

            
            #line 71 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                            Write(ViewBag.Montante);

            
            #line default
            #line hidden
WriteLiteral("<br />\r\n                <b>Valida até:</b> ");

            
            #line 72 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
                             Write(ViewBag.DataValidade);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"row\">\r\n            <d" +
"iv class=\"col-sm-12\">\r\n                <br />\r\n            </div>\r\n        </d" +
"iv>\r\n        <div class=\"row\">\r\n            <div class=\"col-sm-12\">\r\n               " +
" Para efetuar o carregamento na rede SIBS, selecione a operação PAGAMENTOS e depois P" +
"AGAMENTOS de SERVIÇOS / COMPRAS,\r\n                introduzindo em seguida, a entidade, a" +
" referência e o valor. O talão emitido pela caixa automatica faz prova de carregamento" +
", conserve-o.\r\n                <br />\r\n            </div>\r\n\r\n        </div>\r\n");

            
            #line 82 "..\..\Views\Charging\Gateway\_REFERENCE.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>");

        }
    }
}
#pragma warning restore 1591
