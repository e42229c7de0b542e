#pragma warning disable 1591

namespace SIGEPortal.Views.Shared
{
    #line hidden
    using System.Data.SqlClient;
    using System.Net.Http;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using SIGE.Business;
    using SIGE.Business.Data;
    using SIGE.Business.ViewModels;
    using QuabeLor.Pages.MVC.Views;
    using Kendo.Mvc.UI;

    using System.Linq.Expressions;

    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_AlertSideBar.cshtml")]
    public class _AlertSideBar : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
public _AlertSideBar()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" id=\"top-menu-bar-message-panel\"");

WriteLiteral(" class=\"top-menu-bar-column k-group\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"k-link top-menu-bar-message-container k-rtl center-vertical\"");

WriteLiteral(">\r\n        <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n            var topMenuAlertas = new quabelor.TopMenuAlertas({\r\n                listviewI" +
"d: \'#lvTopMenuAlertas\'\r\n            });\r\n            $(function () {\r\n                topMe" +
"nuAlertas.init();\r\n            });\r\n        </script>\r\n        <span");

WriteLiteral(" class=\"message-counter badge\"");

WriteLiteral("></span>\r\n        <div");

WriteLiteral(" class=\"k-image menu-message-icon center-vertical\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(" id=\"alertas-grupo-template\"");

WriteLiteral(">\r\n    <div class=\"grupo-alertas\">\r\n      <div class=\"tipo-alerta\">\r\n       <span>" +
" # if (IconUrl && IconUrl.trim() !== \"\") { #\r\n          <div class=\"alerta-img" +
"\">\r\n            <img src=\"#: IconUrl #\" class=\"aimg\" alt=\"Icone\" />\r\n          <" +
"/div>\r\n        # } #\r\n         #: TipoAlerta # </span>\r\n\r\n        # if (Alert" +
"as.length > 1) { #\r\n          <span class=\"alerta-quantidade\"> (#: Alertas.length #)</span>\r\n        # } #\r\n\r\n      </div>\r\n\r\n     " +
" <ul class=\"lista-Alertas\">\r\n        # for (var i = 0; i < Alertas.length; i++) " +
"{ #\r\n          <li class=\"alerta\" data-index=\"#= i #\" style=\"display: #= i >= 2 ? \'no" +
"ne\' : \'flex\' #;\">\r\n\r\n            #= renderTemplate(Alertas[i]) #\r\n\r\n            <but" +
"ton class=\"k-icon k-i-close btn-remover\" data-alerta-id=\"#: Alertas[i].Id #\" onclick=" +
"\"removerAlerta(this)\"/>\r\n          </li>\r\n        # } #\r\n      </ul>\r\n\r\n      #" +
" if (Alertas.length > 2) { #\r\n          <div class=\"alerta\">\r\n                <bu" +
"tton class=\"btn-toggle-alertas\" onclick=\"toggleAlertas(this)\">");

            
            #line 82 "..\..\Views\Shared\_AlertSideBar.cshtml"
                                                                    Write(MioResources.Strings.VerMais);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n          </div>\r\n      # } #\r\n    </div>\r\n</script>\r\n\r\n");

WriteLiteral("\r\n<script");

WriteLiteral(" id=\"Alerta-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n     <div class=\'AlertaBox\'>\r\n          # if (ImagemUrl) { #\r\n              " +
"<div class=\"alerta-img\">\r\n                  <img src=\"#: ImagemUrl #\" alt=\"Icon\" />\r\n" +
"              </div>\r\n          # } #\r\n          ");

WriteLiteral("\r\n          # if (refImagemUtilizador) { #\r\n               <div class=\"photo" +
" k-block user-photo-container inline-block float-left\" style=\"height: max-content;" +
"\">\r\n                   <img src=\"");

            
            #line 108 "..\..\Views\Shared\_AlertSideBar.cshtml"
                        Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("/#: refImagemUtilizador #\" alt=\"#: Titulo #\" class=\"alerta-img-user\"/>\r\n      " +
"         </div>\r\n          # } #\r\n         <div class=\'alerta-detalhes\'>\r\n         " +
"    <span class=\'titulo\'>#: Titulo #</span>\r\n             <span class=\'subtitulo\'>#" +
": Subtitulo #</span>\r\n             <span class=\'mensagem\'>#: Mensagem #</span>\r\n     " +
"        <span class=\'mensagem\'>#: Mensagem2 #</span>\r\n             <span class=\'data\'" +
">#: kendo.toString(kendo.parseDate(Data), \'HH:mm\') #</span>\r\n         </div>\r\n    " +
" </div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"AlertaComoBotao-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n     <div class=\"k-link top-menu-message-item alertClick\" title=\'Clique aqui!\'  o" +
"nclick=\"gotoAction(\'#= Controller #\',\'#= Action #\')\">\r\n         <div class=\'Alerta" +
"Box\'>\r\n            # if (ImagemUrl) { #\r\n                <div class=\"alerta-img\">\r\n" +
"                    <img src=\"#: ImagemUrl #\" alt=\"Icon\" />\r\n                </div>\r" +
"\n            # } #\r\n           ");

WriteLiteral("\r\n           # if (refImagemUtilizador) { #\r\n                <div class=\"photo" +
" k-block user-photo-container inline-block float-left\" style=\"height: max-content;" +
"\">\r\n                    <img src=\"");

            
            #line 128 "..\..\Views\Shared\_AlertSideBar.cshtml"
                         Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("/#: refImagemUtilizador #\" alt=\"#: Titulo #\" class=\"alerta-img-user\"/>\r\n       " +
"         </div>\r\n           # } #\r\n             <div class=\'alerta-detalhes\'>\r\n   " +
"              <span class=\'titulo\'>#: Titulo #</span>\r\n                 <span class" +
"=\'subtitulo\'>#: Subtitulo #</span>\r\n                 <span class=\'mensagem\'>#: Mensa" +
"gem #</span>\r\n                 <span class=\'mensagem\'>#: Mensagem2 #</span>\r\n       " +
"          <span class=\'data\'>#: kendo.toString(kendo.parseDate(Data), \'HH:mm\') #</sp" +
"an>\r\n                 <span class=\'ClickMessage\'> Clique aqui para Continuar.</span" +
">\r\n             </div>\r\n         </div>\r\n     </div>\r\n</script>\r\n\r\n");

WriteLiteral("\r\n<script");

WriteLiteral(" id=\"AlertaComoBotaoComParametos-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <a class=\"k-link top-menu-message-item alertClick\" title=\"Clique aqui!\" href=" +
"\"");

            
            #line 151 "..\..\Views\Shared\_AlertSideBar.cshtml"
                                           Write(Url.Action("EditView", "Mensagem"));

            
            #line default
            #line hidden
WriteLiteral("?id=#: MensagemOrigemId #&tipo=#: Tipo #\">\r\n        <div class=\"AlertaBox\">\r\n" +
"            # if (ImagemUrl) { #\r\n            <div class=\"alerta-img\">\r\n            " +
"    <img src=\"#: ImagemUrl #\" alt=\"Icon\" />\r\n            </div>\r\n            # } " +
"#\r\n            ");

WriteLiteral("\r\n             # if (refImagemUtilizador) { #\r\n                  <div clas" +
"s=\"photo k-block user-photo-container inline-block float-left\" style=\"height: max-" +
"content;\">\r\n                      <img src=\"");

            
            #line 160 "..\..\Views\Shared\_AlertSideBar.cshtml"
                            Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("/#: refImagemUtilizador #\" alt=\"#: Titulo #\" class=\"alerta-img-user\"/>\r\n    " +
"              </div>\r\n             # } #\r\n            <div class=\"alerta-detalhes" +
"\">\r\n                <span class=\"titulo\">#: Titulo #</span>\r\n                <span " +
"class=\"subtitulo\">#: Subtitulo #</span>\r\n                <span class=\"mensagem\">#: " +
"Mensagem #</span>\r\n                <span class=\"mensagem\">#: Mensagem2 #</span>\r\n  " +
"              <span class=\"data\">#: kendo.toString(kendo.parseDate(Data), \'HH:mm\') #" +
"</span>\r\n                <span class=\"ClickMessage\">Clique aqui para Continuar.</sp" +
"an>\r\n            </div>\r\n        </div>\r\n    </a>\r\n</script>\r\n\r\n\r\n\r\n<div");

WriteLiteral(" id=\"message-menu-actions-container\"");

WriteLiteral(" class=\"message-menu\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <ul");

WriteLiteral(" id=\"message-menu\"");

WriteLiteral(">\r\n        <h3");

WriteLiteral(" class=\"Alert-Title\"");

WriteLiteral(">");

            
            #line 186 "..\..\Views\Shared\_AlertSideBar.cshtml"
                                   Write(MioResources.Strings.Alertas);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n\r\n");

WriteLiteral("        ");

            
            #line 189 "..\..\Views\Shared\_AlertSideBar.cshtml"
   Write(Html.Kendo().ListView<SIGE.Business.ViewModels.BaseAlerta>()
         .Name("lvTopMenuAlertas")
         .TagName("ul")
         .ClientTemplateId("alertas-grupo-template")
         .DataSource(dataSource => dataSource
                .Read(read => read.Url(Url.Action("ObterAlertasAgrupados", "Alertas")))
                .PageSize(5))
         .Events(ev => ev.DataBound("topMenuAlertas.dataBound"))
         .HtmlAttributes(new { @class = "AlertContainer" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </ul>\r\n</div>\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(@">
    //funçao de render para os tempolates consuante o templete esculhido no enum do basealerta.alertainfo.Template....
    function renderTemplate(data) {
        var t = ""#Alerta-template"";

        if (data.Template == 1) {
            t = ""#Alerta-template"";
        } else if (data.Template == 2) {
            t = ""#AlertaComoBotao-template"";
        } else if (data.Template == 3) {
            t = ""#AlertaComoBotaoComParametos-template"";
        }
        return kendo.template($(t).html())(data);
    }

    //load window
    var $messageMenu = $(""#top-menu-bar-message-panel""),
        $messageMenuActions = $(""#message-menu-actions-container"");

    $messageMenu.hover(function () {
        $(this).addClass(""k-state-hover"");
    }, function () {
        $(this).removeClass(""k-state-hover"");
    });

      $messageMenu.find("".k-link"").addClass(""k-state-active"");
      $messageMenuActions.show();

    $(""body"").on(""click.top-menu-bar-message-panel"", function (e) {
        if (!$(e.target).closest(""#message-menu-actions-container"").length && !$(e.target).closest(""#top-menu-bar-message-panel"").length) {
            $messageMenuActions.stop(true, true).slideUp(""fast"");
            $messageMenu.find("".k-link"").removeClass(""k-state-active"");
        }
    });

    // Ao clicar no menu de mensagens
    $messageMenu.click(function (event) {
        var $klink = $(this).find("".k-link"");
        $klink.toggleClass(""k-state-active"");


        // Verifica se o menu de ações está visível ou não antes de exibir/ocultar
        if ($messageMenuActions.is("":visible"")) {
            $messageMenuActions.stop(true, true).slideUp(""fast"");
        } else {
            $messageMenuActions.stop(true, true).slideDown(""fast"");
        }

        //caso o menu de operaçoes esteja visivel ele esconde antes de mostra os alertas
        quabelor.menuGestorModuleOperationsMenu.closeMenu();

        event.stopImmediatePropagation();

        // Fechar o menu se clicar fora
        if ($klink.hasClass(""k-state-active"")) {
            $(""body"").on(""click.top-menu-bar-message-panel"", function (e) {
                // Garante que o menu não seja fechado caso clique dentro dele
                if (!$(e.target).closest(""#message-menu-actions-container"").length && !$(e.target).closest(""#top-menu-bar-message-panel"").length) {
                    $klink.removeClass(""k-state-active"");
                    $messageMenuActions.stop(true, true).slideUp(""fast"");
                    $(""body"").off(""click.top-menu-bar-message-panel"");
                }
            });
        } else {
            $(""body"").off(""click.top-menu-bar-message-panel"");
        }
    });

    $messageMenuActions.appendTo($(""body""));

    // Função que remove o alerta da interface
    function removerAlerta(buttonElement) {
        var alertaId = $(buttonElement).data(""alerta-id"");

        if (!alertaId) {
            console.error(""ID do alerta não encontrado."");
            return;
        }

        $.ajax({
            url: '");

Write(Url.Action("MarcarAlertaComoLido", "Alertas"));

WriteLiteral(@"',
            contentType: ""application/json"",
            type: 'POST',
            data: JSON.stringify({ alertaId: alertaId }),
            dataType: 'json',
            success: function (response) {
                if (response.success) {
                    var listView = $(""#lvTopMenuAlertas"").data(""kendoListView"");

                    listView.dataSource.data(response.alertasAtualizados);
                } else {
                    console.error('Erro ao remover alerta:', response.message);
                    alert('Erro ao remover alerta: ' + response.message);
                }
            },
            error: function () {
                alert('Falha na comunicação com o servidor.');
            }
        });
    }

    //Função - quando tem mais de 2 alertas por grupo, exibe um botão para mostrar os restantes alertas...
function toggleAlertas(button) {
    var grupoAlertas = $(button).closest("".grupo-alertas"");
    var alertasEscondidos = grupoAlertas.find("".lista-Alertas .alerta"").filter(function () {
        return parseInt($(this).attr(""data-index""), 10) >= 2;
    });

    var verMenus = '");

Write(MioResources.Strings.VerMenus);

WriteLiteral("\';\r\n    var verMais = \'");

Write(MioResources.Strings.VerMais);

WriteLiteral(@"';

    if ($(button).text() === verMenus) {
        alertasEscondidos.slideUp(""fast"");  
        $(button).text(verMais);
    } else {
        alertasEscondidos.slideDown(""fast""); 
        $(button).text(verMenus);
    }
}

    function gotoAction(Controller, Action) {
        JITRouter.navigate(quabelor.siteRoot() + ""/"" + Controller + ""/"" + Action, null, null, null, false, """");
    }

</script>


<style>
    .Alert-Title {
        margin: 10px;
        color: black;
    }

    .message-menu {
        position: absolute;
        right: 0px;
        background-color: white;
        border-left: solid 5px;
        border-bottom: solid 5px;
        z-index: 1001;
        display: inline-block;
        padding: 10px;
        height: -webkit-fill-available;
        border-left-color: #333333;
        width: 300px;
        border-bottom-color: #333333;
        overflow: hidden;
        overflow-y: auto;
    }

    .AlertContainer {
        background-color: transparent;
        border: none;
    }

    .AlertaBox {
        display: flex;
        width: 100%;
    }

    .grupo-alertas {
        background-color: rgba(192, 192, 192, 0.2);
        padding: 5px;
        margin-bottom: 15px;
        border-radius: 10px;
    }

    .tipo-alerta {
        font-weight: bold;
        font-size: 16px;
        display: flex;
        align-items: center;
        padding: 5px 0 5px 0;
        justify-content: space-between;
    }

    .alerta-img {
        display: inline-block;
        margin-right: 10px;
    }
    .alerta-img-user {
        width:40px;
    }
    .aimg {
        width: 80%;
    }

    .alerta-detalhes {
        justify-items: start;
        display: flex;
        flex-direction: column;
        align-items: flex-start;
        width: 90%;
        gap: 2px;
    }

    .btn-remover {
        position: absolute;
        top: 4px;
        right: 0px;
        border: none;
        background: none;
        z-index: 1001;
    }

    .mensagem,.subtitulo {
        text-align: left;
    }

    .titulo {
        font-weight: bolder;
        text-align: start;
    }
    /* Estilo básico para todos os alertas */
    .alerta {
        position: relative;
        background-color: white;
        border-radius: 5px;
        padding: 10px 0 10px 5px;
        display: flex;
        box-shadow: 0 2px 5px rgba(0, 0, 0, 0.1);
        transition: background-color 0.3s ease;
    }

    .alertClick {
        width: 100%;
    }

    .alerta:has(.alertClick:hover) {
        background-color: #dddddd;
    }

    .btn-toggle-alertas {
        background-color: transparent;
        color: #007bff;
        border: none;
        width: 100%;
    }

        .btn-toggle-alertas:hover {
            color: #0056b3;
        }

    .alerta-quantidade {
        font-size: 14px;
        font-weight: normal;
        color: #666;
        margin: 5px;
    }

    .ClickMessage {
        color: #cccaca;
    }
    .alerta:has(.alertClick:hover) .ClickMessage {
        color: white;
    }
</style>
");

        }
    }
}
#pragma warning restore 1591
