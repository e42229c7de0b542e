namespace SIGEPortal.Views.Shared {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_SignalRPanel.cshtml")]
    public class _SignalRPanel : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic> {
#line hidden
        public _SignalRPanel() {
        }
        public override void Execute() {
            

WriteLiteral("\r\n<script");

WriteLiteral(" id=\"hardwareState-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(@">
    <iframe id=""iframe"" src=""http://localhost:12344/simple"" frameborder=""0"" style=""overflow:hidden;overflow-x:hidden;overflow-y:hidden;height:50vh;width:100%;top:0px;left:0px;right:0px;bottom:0px"" height=""100%"" width=""100%"" ></iframe>
</script>

<div");

WriteLiteral(" class=\"user-panel-details k-content tooltip-container\"");

WriteLiteral(">\r\n    <h4");

WriteLiteral(" style=\"text-align: center;\"");

WriteLiteral(">Serviço de Hardware</h4>\r\n    <div");

WriteLiteral(" class=\"user-info inline-block\"");

WriteLiteral(">\r\n\r\n        <p");

WriteLiteral(" id=\"estadoLigacao\"");

WriteLiteral("></p>\r\n        <p");

WriteLiteral(" id=\"servicoHardware\"");

WriteLiteral("></p>\r\n        <p");

WriteLiteral(" id=\"postoNome\"");

WriteLiteral("></p>\r\n\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"right-column inline-block\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"user-actions\"");

WriteLiteral(">\r\n\r\n            <a");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\'refreshState();\'");

WriteLiteral(">Atualizar ligação</a>\r\n            <a");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\'hardwareState();\'");

WriteLiteral(">Página</a>\r\n            <a");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" onclick=\'clickInstaladores();\'");

WriteLiteral(">Instaladores</a>\r\n\r\n        </div>\r\n    </div>\r\n</div>\r\n");

            
            #line 31 "..\..\Views\Shared\_SignalRPanel.cshtml"
    var temPermissao =  SIGE.Business.Apps.App.CheckSecurity("DescarregarInstaladores");

            
            #line default
            #line hidden


WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"template-instaladores\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div style=\"margin-bottom: 2%;\">\r\n        <div style=\"margin-top: 2%;\">\r\n               <a class=\"k-button\" style=\"padding-left: 5px !Important; width: 250px;\" onclick=\'downloadHardwareService();\'>Hardware Interface</a>\r\n       </div>\r\n\r\n");

            
            #line 40 "..\..\Views\Shared\_SignalRPanel.cshtml"
        if (temPermissao) {

            
            #line default
            #line hidden


WriteLiteral("         <div");

WriteLiteral("  style=\"margin-top: 2%;\"");

WriteLiteral(">\r\n               <a");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" style=\"padding-left: 5px !Important; width: 250px;\"");

WriteLiteral(" onclick=\'downloadDalraBexService();\'");

WriteLiteral(">DalraBex Service</a>\r\n       </div>\r\n");

WriteLiteral("         <div");

WriteLiteral(" style=\"margin-top: 2%;\"");

WriteLiteral(">\r\n               <a");

WriteLiteral(" class=\"k-button\"");

WriteLiteral(" style=\"padding-left: 5px !Important; width: 250px;\"");

WriteLiteral(" onclick=\'downloadDalraBexDevices();\'");

WriteLiteral(">DalraBex Devices</a>\r\n       </div>\r\n");

            
            #line 47 "..\..\Views\Shared\_SignalRPanel.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("       <div style=\"margin-top: 2%;\">\r\n               <a class=\"k-button\" style=\"padding-left: 5px !Important; width: 250px;\" onclick=\'downloadDriverLeitorUSB();\'>Driver leitor USB</a>\r\n       </div>\r\n     </div>\r\n</script>\r\n\r\n\r\n\r\n\r\n\r\n");

WriteLiteral(@"<script>
    function openSignalrPanel(e) {

        var estadoLigacao = $(""#top-menu-bar-connection-status"").prop(""title"");
        var servicoInstalado = localStorage.getItem(""ServiceInstalled"") == 'true';

        $('p#estadoLigacao').text(estadoLigacao);

        if (!servicoInstalado) {
            $('p#servicoHardware').text(""Serviço hardware não operacional"");
        }
        else {
            $('p#servicoHardware').text("""");
        }

        var nomePosto = quabelor.getSessionObject(""LocalInfo"")?.postoName;

        if (nomePosto) {
            if (servicoInstalado) {
                $('p#postoNome').text(""Posto: "" + nomePosto);
            } else {
                $('p#postoNome').text(""Posto do operador: "" + nomePosto);
            }
        }
        else {
            $('p#postoNome').text(""Sem posto"");
        }
    }

    function refreshState() {

        if (typeof (refreshHardwareConnection) != ""undefined"") {
            refreshHardwareConnection(true);
            }
    }

    function clickInstaladores() {
        quabelor.widget.showWindowAjaxForm({
            windowId: ""instaladoresTemplate"",
            windowTitle: ""Instaladores"",
            formContentTemplateId: ""template-instaladores"",
            maxWidth: 1050,
            width: ""20%"",
        });

    }


    function downloadHardwareService() {
        quabelor.widget.showConfirmDialog(""Deseja fazer download do serviço de hardware?"",
            function (ok) {
                if (ok) {
                    window.open(quabelor.hardware.hardwareServiceDownloadPath(), '_blank');
                }
            });

    }

    function downloadDalraBexService() {
        quabelor.widget.showConfirmDialog(""Deseja fazer download do DalraBex Service?"",
            function (ok) {
                if (ok) {
                    window.open(""https://updates.example/instaladores/DalraBex.Service.msi"", '_blank');
                }
            });

    }

    function downloadDalraBexDevices() {
        quabelor.widget.showConfirmDialog(""Deseja fazer download do DalraBex Devices?"",
            function (ok) {
                if (ok) {
                    window.open(""https://updates.example/instaladores/DalraBex.Devices.msi"", '_blank');
                }
            });

    }

    function downloadDriverLeitorUSB() {
        quabelor.widget.showConfirmDialog(""Deseja fazer download do Driver leitor USB?"",
            function (ok) {
                if (ok) {
                    window.open(""https://updates.example/Instaladores/Driver_MIOFare_Mini125_assinado.zip"", '_blank');
                }
            });

    }

    function hardwareState() {

        quabelor.ajax.blockCall(""http://localhost:12344/simple"", {},null, { type: ""Get"", dataType: ""html"", contentType:""text/plain"" })
            .done(function (data) {

                quabelor.widget.showWindowAjaxForm({
                    windowId: ""hardwareState"",
                    windowTitle: ""Serviço do Hardware"",
                    formContentTemplateId: ""hardwareState-content-template"",
                    maxWidth: 1050,
                    width: ""80%"",
                });

            }).fail(function () {
                quabelor.showAlertError(""O serviço de hardware não está operacional."");
            });
    }
</script>

");

        }
    }
}
#pragma warning restore 1591
