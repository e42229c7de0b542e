// The page's connection to the site's SignalR hub HardwareHub (app=browser): started when the page loads, once the
// workstation is known (quabelor.hardware, when the page has it), shown in the top bar (#top-menu-bar-connection-status),
// tried again 5 s after it is lost. Once connected, the page joins the workstation's group and then its own groups
// (quabelor.signalr.joinGroupsSignalR, which a page may define). The site's and the workstation's update notices
// (ShowUpdateStart/End) show as warnings (and subscribe the page to the hub, which a page's own handlers also do).
var quabelor = quabelor || {};
quabelor.signalr = quabelor.signalr || {};

(function ($, signalr) {
    var estados = {};
    estados[$.signalR.connectionState.connecting] = ["connection-connecting", "A ligar ao servidor"];
    estados[$.signalR.connectionState.connected] = ["connection-connected", "Ligado ao servidor"];
    estados[$.signalR.connectionState.reconnecting] = ["connection-reconnecting", "A religar ao servidor"];
    estados[$.signalR.connectionState.disconnected] = ["connection-disconnected", "Sem ligação ao servidor"];

    function mostraEstado(state) {
        var estado = estados[state];
        $("#top-menu-bar-connection-status")
            .removeClass("connection-connecting connection-connected connection-reconnecting connection-disconnected")
            .addClass(estado[0]).attr("title", estado[1]);
    }

    // The hub's proxy (the script /signalr/hubs), loaded when the page has not loaded it.
    function proxy() {
        if ($.connection.hardwareHub) return $.Deferred().resolve().promise();
        return $.getScript(quabelor.siteRoot() + "/signalr/hubs");
    }

    function aviso(texto) {
        if (quabelor.showAlertWarning) quabelor.showAlertWarning(texto);
    }

    var started = false;

    function liga(hardware) {
        var hub = $.connection.hub, client = $.connection.hardwareHub.client;
        client.showUpdateStart = client.showUpdateStart || function (mensagem) { aviso(mensagem); };
        client.showUpdateEnd = client.showUpdateEnd || function (ok, mensagem) { aviso(mensagem); };
        hub.qs = { app: "browser" };
        if (!started) {
            started = true;
            hub.stateChanged(function (change) { mostraEstado(change.newState); });
            hub.disconnected(function () { setTimeout(signalr.start, 5000); });
        }
        mostraEstado(hub.state);
        hub.start().done(function () {
            if (hardware) hardware.joinGroupHardwareService();
            if (signalr.joinGroupsSignalR) signalr.joinGroupsSignalR();
        });
    }

    signalr.start = function () {
        var hardware = quabelor.hardware && quabelor.hardware.readLocalInfo ? quabelor.hardware : null;
        return proxy().then(function () {
            $.when(hardware && hardware.readLocalInfo()).always(function () { liga(hardware); });
        });
    };

    $(function () { signalr.start(); });
})(jQuery, quabelor.signalr);

// The hardware panel's "Atualizar ligação": the workstation read again and the connection made anew.
function refreshHardwareConnection(force) {
    if (force) $.connection.hub.stop();
    quabelor.signalr.start();
}
