namespace JalroDex.Views.Store
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc.UI;
    using System.IO;
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Store/_Loja.cshtml")]
    public class _Loja : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Loja()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/x-kendo-tmpl\"");

WriteLiteral(" id=\"template\"");

WriteLiteral(">\r\n    <div data-id=\"#:ProdutoID#\"\r\n         data-descricao=\"#:Descricao#\"\r\n         dat" +
"a-preco-normal=\"#:PrecoBase#\"\r\n         data-preco-subsidiado=\"#:PrecoSubsidio#" +
"\"\r\n         data-codigo=\"#:Codigo#\"\r\n         data-estado=\"#:Estado#\"\r\n      " +
"   data-ponto-nome=\"#:PontoEntrega.Descricao#\"\r\n         data-ponto-id=\"#:Ponto" +
"Entrega.ID#\"\r\n         data-contas-disponiveis=\'#=getContasDisponiveis(Disponiv" +
"elParaOsTiposDeConta)#\'\r\n         data-ref-imagem=\"#:refImagem#\"\r\n         " +
"data-ref-entidade=\"#:EntidadeID#\"\r\n         class=\"#=checkDisponivel(Estado)#\"" +
">\r\n        <div class=\"produto-imagem\">\r\n            <img src=\"");

            
            #line 18 "..\..\Views\Store\_Loja.cshtml"
                                   Write(Url.Action("GetImagem", "Account"));

            
            #line default
            #line hidden
WriteLiteral("?id=#:refImagem#&tipo=0\" alt=\"#:Descricao# image\" />\r\n            <span cla" +
"ss=\"#=checkSubsidiada(DisponivelParaOsTiposDeConta)#\">Sub</span>\r\n            <" +
"span class=\"overlayEstado\">#=checkOverlayText(Estado)#</span>\r\n        </div>\r" +
"\n        <div class=\"produto-info\">\r\n            <p class=\"produto-descricao\">#:" +
"Descricao#</p>\r\n            <p>#: kendo.toString(PrecoBase, \'C\') #</p>\r\n       " +
" </div>\r\n        <div class=\"produto-add\">\r\n            <input class=\"numeric-l" +
"istView\" id=\"numeric-#:ProdutoID#\" type=\"number\" title=\"numeric\" data-decimal" +
"s=\"0\" value=\"1\" min=\"0\" max=\"99\" step=\"1\" />\r\n            <span class=\"sg-btn " +
"sg-btn-more sg-btn-medium\" id=\"sg-confirm-item\" />\r\n        </div>\r\n    </div>" +
"\r\n</script>\r\n\r\n<script>\r\n    function checkOverlayText(estado) {\r\n        var" +
" overlayText;\r\n\r\n        switch (estado) {\r\n            case 1: //Disponível\r" +
"\n                overlayText = \"\";\r\n                break;\r\n            case " +
"2: //Indisponível\r\n                overlayText = \"");

            
            #line 77 "..\..\Views\Store\_Loja.cshtml"
                          Write(MioResources.Strings.Indisponivel);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n                break;\r\n            case 3: //Bloqueado\r\n             " +
"   overlayText = \"");

            
            #line 80 "..\..\Views\Store\_Loja.cshtml"
                          Write(MioResources.Strings.Bloqueado);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n                break;\r\n            case 4: //Esgotado\r\n             " +
"   overlayText = \"");

            
            #line 83 "..\..\Views\Store\_Loja.cshtml"
                          Write(MioResources.Strings.Esgotado);

            
            #line default
            #line hidden
WriteLiteral(@""";
                break;
            default:
                overlayText = """";
        }

        return (overlayText);
    }

    function checkDisponivel(Estado) {
        var cssClass;

        switch (Estado) {
            case 1: //Disponível
                cssClass = ""product"";
                break;
            case 2: //Indisponível
                cssClass = ""product produto-inativo"";
                break;
            case 3: //Bloqueado
                cssClass = ""product produto-bloqueado"";
                break;
            case 4: //Esgotado
                cssClass = ""product produto-esgotado"";
                break;
            default:
                cssClass = ""product"";
        }

        return (cssClass);
    }

    function getContasDisponiveis(DisponivelParaOsTiposDeConta) {
        var data = [];
        var len = DisponivelParaOsTiposDeConta.length;

        for (i = 0; i < len; i++) {
            data.push(DisponivelParaOsTiposDeConta[i]);
        }

        return (JSON.stringify(data));
    }

    function checkSubsidiada(DisponivelParaOsTiposDeConta) {
        var len = DisponivelParaOsTiposDeConta.length;
        var cssClass = ""produto-thumb sg-btn sg-btn-conta-Subsidiada sg-btn-small"";

        // Mostrar icon subsidiada ou então esconder o elemento
        for (i = 0; i < len; i++) {
            if (DisponivelParaOsTiposDeConta[i] == ""Subsidiada"") {
                return (cssClass);
            }
        }
        return (""hidden"");
    }

    function productListView_dataBound() {
        // Convert inputs to Kendo NumericTextBoxes
        $("".numeric-listView"").addClass(""numeric-");

           
            #line 151 "..\..\Views\Store\_Loja.cshtml"
                                        Write(ViewBag.ListID);

            
            #line default
            #line hidden

WriteLiteral("\");\r\n        $(\".numeric-listView\").removeClass(\"numeric-listView\");\r\n        " +
"$(\".numeric-");

            
            #line 153 "..\..\Views\Store\_Loja.cshtml"
         Write(ViewBag.ListID);

            
            #line default
            #line hidden
WriteLiteral(@""").kendoNumericTextBox({
            format: '{0:0}'
        });

        // Adicionar border nas imagens dos produtos adicionados
        var carrinho = JSON.parse(localStorage.getItem('carrinho'));
        if (carrinho != null) {
            $.each(carrinho,
                function () {
                    $("".product[data-id="" + this.id + ""] > div.produto-imagem"").addClass('selected');
                });
        }

        $("".product #sg-confirm-item"").off(""click"").on(""click"", function () {
            var id = $(this).closest("".product"").data(""id"");
            var descricao = $(this).closest("".product"").data(""descricao"");
            var precoNormal = $(this).closest("".product"").data(""preco-normal"");
            var precoSubsidiado = $(this).closest("".product"").data(""preco-subsidiado"");
            var refImagem = $(this).closest("".product"").data(""ref-imagem"");
            var contasDisponiveis = $(this).closest("".product"").data(""contas-disponiveis"");
            var estado = $(this).closest("".product"").data(""estado"");
            var quantidade = $(""#numeric-"" + id).data(""kendoNumericTextBox"").value();
            var pontoID = $(this).closest("".product"").data(""ponto-id"");
            var pontoNome = $(this).closest("".product"").data(""ponto-nome"");
            var refEntidade = $(this).closest("".product"").data(""ref-entidade"");

            var produto = { 'id': id, 'descricao': descricao, 'precoNormal': precoNormal, 'precoSubsidiado': precoSubsidiado, 
                'quantidade': quantidade, 'refImagem': refImagem, 'contasDisponiveis': contasDisponiveis, 'pontoID': pontoID, 'pontoNome': pontoNome, 'refEntidade': refEntidade };

            // Cancelar se a qua" +
"ntidade for 0 ou se o produto não está disponível\r\n            if (produ" +
"to.quantidade == 0 || estado != 1) {\r\n                return;\r\n            }" +
"\r\n\r\n            var encomenda = ");

            
            #line 199 "..\..\Views\Store\_Loja.cshtml"
                       Write(SIGE.Business.Data.DOLicenca.IsDrarafen().ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(@";

            if (encomenda) {
                produto.conta = ""Normal"";
                localStorage.setItem('checkItem', JSON.stringify(produto));
                quabelor.casa.adicionarProduto();

                return;
            }


            if (contasDisponiveis.length == 1) {
                produto.conta = ""Normal"";
                localStorage.setItem('checkItem', JSON.stringify(produto));
                quabelor.casa.adicionarProduto();

            } else if (contasDisponiveis.length > 1) {
                localStorage.setItem('checkItem', JSON.stringify(produto));
                quabelor.widget.showConfirmConta(contasDisponiveis);
            }
        });
    }
</script>

<div");

WriteLiteral(" class=\"row inbox\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"col-xs-12 col-sm-10 col-sm-offset-1 sg-container sg-grid-container\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"sg-container-top-icon\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-btn-floating sg-btn-loja sg-btn-large\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6682), Tuple.Create("\"", 6709)
            
            #line 241 "..\..\Views\Store\_Loja.cshtml"
, Tuple.Create(Tuple.Create("", 6690), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Loja)
            
            #line default
            #line hidden
, 6690), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sg-container-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-container-content-body sg-product-list\"");

WriteLiteral(">\r\n                    \r\n");

            
            #line 245 "..\..\Views\Store\_Loja.cshtml"
                    
            
            #line default
            #line hidden

WriteLiteral("                    ");

            
            #line 246 "..\..\Views\Store\_Loja.cshtml"
               Write(Html.Kendo().ListView<JalroDex.ViewModels.PapelariaViewModel>()
                    .Name("produtos" + (string)ViewBag.ListID.ToString())
                    .TagName("div")
                    .ClientTemplateId("template")
                    .DataSource(dataSource =>
                    {
                        dataSource.Read(read =>
                        {
                            read.Action("GetProdutosDisponiveis", "Store", new { listId = ViewBag.ListID, pontoId = ViewBag.PontoID });
                        })
                        .ServerOperation(true);
                    })
                    .Events(e => e.DataBound("productListView_dataBound"))
            );

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n" +
"</div>");

        }
    }
}
