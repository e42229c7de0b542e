#pragma warning disable 1591

namespace JalroDex.Views.Store
{
    #line 1 "..\..\Views\Store\_EscolherCarregamento.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\Store\_EscolherCarregamento.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Store\_EscolherCarregamento.cshtml"
    using QuabeLor.Pages;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Store/_EscolherCarregamento.cshtml")]
    public class _EscolherCarregamento : System.Web.Mvc.WebViewPage<dynamic>
    {
        private const string ContentMarkup =
            "\r\n" +
            "                   <div class=\"sg-container-content\" id=\"sg-container-content-charging\">\r\n" +
            "\r\n" +
            "                       <div class=\"sg-container-content-charging-step-1 fade in\">\r\n" +
            "                           <div class=\"row sg-container-content-charging-step-1-text\">\r\n" +
            "                               <div class=\"col-xs-12 col-sm-12\">\r\n" +
            "                                   <p>\r\n" +
            "                                       Já pode começar a utilizar o nosso serviço de carregamentos! Selecione uma das opções abaixo e comece\r\n" +
            "                                       já a usufruir do serviço comodamente, de forma eficaz e segura.\r\n" +
            "                                   </p>\r\n" +
            "                               </div>\r\n" +
            "                           </div>\r\n" +
            "                           <div class=\"row sg-container-content-charging-step-1-table\">\r\n" +
            "                               <div class=\"col-xs-12 col-sm-12\">\r\n" +
            "                                   <table class=\"table\">\r\n" +
            "                                       <tbody>\r\n" +
            "                                       <tr>\r\n" +
            "                                           <td class=\"col-sm-1\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"MBDinamico\">Carregar</a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-2 text-center hidden-xs\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"MBDinamico\">\r\n" +
            "                                                   <img src=\"/Content/Images/multibanco.png\" title=\"Multibanco\" width=\"100\">\r\n" +
            "                                               </a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-3\">\r\n" +
            "                                               Referência MB dinâmica\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-6\">\r\n" +
            "                                               Carregamento IMEDIATO com referência MB dinâmica e de utilização única (1 referência diferente para cada carregamento).\r\n" +
            "                                           </td>\r\n" +
            "                                       </tr>\r\n" +
            "                                       <tr>\r\n" +
            "                                           <td class=\"col-sm-1\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"MBAnual\">Carregar</a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-2 text-center hidden-xs\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"MBAnual\">\r\n" +
            "                                                   <img src=\"/Content/Images/multibanco.png\" title=\"Multibanco\" width=\"100\">\r\n" +
            "                                               </a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-3\">\r\n" +
            "                                               Referência MB anual\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-6\">\r\n" +
            "                                               Carregamento IMEDIATO utilizando o saldo da sua conta bancária.\r\n" +
            "                                           </td>\r\n" +
            "                                       </tr>\r\n" +
            "                                       <tr>\r\n" +
            "                                           <td class=\"col-sm-1\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"MBWay\">Carregar</a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-2 text-center hidden-xs\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"MBWay\">\r\n" +
            "                                                   <img src=\"/Content/Images/multibanco_way.png\" title=\"Multibanco Way\" width=\"100\">\r\n" +
            "                                               </a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-3\">\r\n" +
            "                                               MB Way\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-6\">\r\n" +
            "                                               Até 24h - Carregamento com referência MB válida por 1 ano (a mesma referência para todos os carregamentos ao longo do ano).\r\n" +
            "                                           </td>\r\n" +
            "                                       </tr>\r\n" +
            "                                       <tr>\r\n" +
            "                                           <td class=\"col-sm-1\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"CartaoCredito_MeoWallet\">Carregar</a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-2 text-center hidden-xs\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"CartaoCredito_MeoWallet\">\r\n" +
            "                                                   <img src=\"/Content/Images/visa.png\" title=\"Cartão de crédito\" width=\"100\">\r\n" +
            "                                               </a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-3\">\r\n" +
            "                                               Cartão de crédito\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-6\">\r\n" +
            "                                               Carregamento IMEDIATO com cartão de crédito.\r\n" +
            "                                           </td>\r\n" +
            "                                       </tr>\r\n" +
            "                                       <tr>\r\n" +
            "                                           <td class=\"col-sm-1\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"CartaoCredito_MeoWallet\">Carregar</a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-2 text-center hidden-xs\">\r\n" +
            "                                               <a class=\"sg-charging-table-link\" data-link-type=\"CartaoCredito_MeoWallet\">\r\n" +
            "                                                   <img src=\"/Content/Images/meo_wallet.png\" title=\"MEO Wallet\" width=\"100\">\r\n" +
            "                                               </a>\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-3\">\r\n" +
            "                                               Saldo MeoWallet\r\n" +
            "                                           </td>\r\n" +
            "                                           <td class=\"col-sm-6\">\r\n" +
            "                                               Carregamento IMEDIATO utilizando o seu saldo MEO Wallet.\r\n" +
            "                                           </td>\r\n" +
            "                                       </tr>\r\n" +
            "                                       </tbody>\r\n" +
            "                                   </table>\r\n" +
            "                               </div>\r\n" +
            "                           </div>\r\n" +
            "                           <div class=\"row sg-container-content-charging-step-1-logo\">\r\n" +
            "                               <div class=\"col-xs-12 col-sm-12 text-center\">\r\n" +
            "                                   <img src=\"/Content/Images/poweredby_wallet.jpg\" title=\"Valnotra Wallet\">\r\n" +
            "                               </div>\r\n" +
            "                           </div>\r\n" +
            "                           <div class=\"row sg-container-content-charging-step-1-links\">\r\n" +
            "                               <div class=\"col-xs-12 text-center\">\r\n" +
            "                                   <a href=\"http://payments.example/PortalMB/condicoesutilizacao.html\" target=\"_blank\">\r\n" +
            "                                       Condições de Utilização\r\n" +
            "                                   </a> |\r\n" +
            "                                   <a href=\"http://payments.example/PortalMB/pdf.php?name=condicoesutilizacao\" target=\"_blank\">\r\n" +
            "                                       Condições Gerais de Carregamentos (PDF)\r\n" +
            "                                   </a> |\r\n" +
            "                                   <a href=\"http://payments.example/PortalMB/pdf.php?name=condicoesutilizacao\" target=\"_blank\">\r\n" +
            "                                       Condições Gerais de Pagamentos (PDF)\r\n" +
            "                                   </a> |\r\n" +
            "                                   <a href=\"http://payments.example/PortalMB/privacidade.html\" target=\"_blank\">\r\n" +
            "                                       Privacidade e Segurança (PDF)\r\n" +
            "                                   </a> |\r\n" +
            "                                   <a href=\"http://payments.example/PortalMB/contactos.html\" target=\"_blank\">\r\n" +
            "                                       Contactos\r\n" +
            "                                   </a>\r\n" +
            "                               </div>\r\n" +
            "                           </div>\r\n" +
            "                       </div>\r\n" +
            "\r\n" +
            "                       <div class=\"sg-container-content-charging-step-2 fade hidden\">\r\n" +
            "                       </div>\r\n" +
            "\r\n" +
            "                       <div class=\"sg-container-content-charging-step-3 fade hidden\">\r\n" +
            "                       </div>\r\n" +
            "                   </div>\r\n" +
            "                ";

public _EscolherCarregamento()
        {
        }
        public override void Execute()
        {
            
            #line 11 "..\..\Views\Store\_EscolherCarregamento.cshtml"
Write((Html.Kendo().Window()
    .Name("escolherCarregamento")
    .Modal(true)
    .Title(@"")
    .Visible(false)
    .Content(item => new HelperResult(writer =>
    {
        WriteLiteralTo(writer, ContentMarkup);
    }))
    .Width(800)));

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
