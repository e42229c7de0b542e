// The workstation's hardware service as the pages see it: who the workstation is (its LocalInfo API on
// http://localhost:12344, kept in sessionStorage "LocalInfo", localStorage "ServiceInstalled" and the "hostname" cookie
// the server reads), the HardwareHub groups a page joins through it, and its money readers.
var quabelor = quabelor || {};
quabelor.hardware = quabelor.hardware || {};

(function ($, hardware) {
    var localInfoUrl = "http://localhost:12344/LocalInfo/Info";

    function hub() {
        return $.connection.hardwareHub.server;
    }

    // The workstation's name (lower case, as the hub's groups have it), or null without the service.
    hardware.posto = function () {
        var info = quabelor.getSessionObject("LocalInfo");
        return info && info.postoName;
    };

    // Shuts the workstation down (its hardware service, through the hub).
    hardware.posto.fecharPosto = function () {
        return hub().fecharPosto();
    };

    // The screens of the workstation `posto` (an ID) drop the escorted pupils' calls `ids`: the pupils left.
    hardware.chamadaAcompanhadaSaida = function (posto, ids) {
        return hub().chamadaAcompanhadaSaida(posto, ids);
    };

    // Asks the local hardware service who the workstation is.
    hardware.readLocalInfo = function () {
        return $.ajax({ url: localInfoUrl, dataType: "json", timeout: 3000 })
            .done(function (info) {
                info.postoName = (info.postoName || "").toLowerCase();
                quabelor.setSessionObject("LocalInfo", info);
                localStorage.setItem("ServiceInstalled", "true");
                document.cookie = "hostname=" + encodeURIComponent(info.postoName) + "; path=/";
            })
            .fail(function () {
                localStorage.setItem("ServiceInstalled", "false");
            });
    };

    hardware.hardwareServiceDownloadPath = function () {
        return "https://updates.example/instaladores/HardwareInterface.msi";
    };

    // The workstation's group: the service's answers (pings, card reads) and the update notices of the workstation.
    hardware.joinGroupHardwareService = function () {
        var posto = hardware.posto();
        if (!posto) return $.Deferred().resolve().promise();
        return $.when(hub().joinGroupHardwareService(posto, 0), hub().joinGroupUpdateNotifications(posto));
    };

    // A canteen's screen: its chosen period and shift, and the groups of its workstation's canteens (their readers' passes).
    hardware.joinGroupsRefeitorios = function (periodoId, turnoId) {
        return hub().joinGroupsRefeitorios(periodoId, turnoId);
    };

    // The sign-in screen: the card reads of each device of the workstation.
    hardware.joinGroupLogin = function () {
        var posto = hardware.posto();
        if (!posto) return $.Deferred().resolve().promise();
        return hub().requestHardwareList(posto).then(function (devices) {
            return $.when.apply($, $.map(devices, function (device) { return hub().joinGroupLogin(String(device.ID)); }));
        });
    };

    // The sign-in screen's QR code: the sign-in the users' app makes with it.
    hardware.joinGroupLoginApp = function (id) {
        return hub().joinGroupLoginApp(id);
    };
    // The workstation's money readers (coin and note acceptors, device types 1002-1005), through the hub: a session
    // opened for a user's top-up, for a direct sale's total, or as a test; the amounts show as they come (#LastValue,
    // #MoneyRecived); closing the session ends it: the hub answers moneyReaderPaymentFinished (the top-up's total) to
    // onMoneyReaderPaymentFinishedCallback, at once when no session is open.
    var moneyreader = hardware.moneyreader = {
        sessionId: 0,
        userId: 0,
        available: function () {
            return $.grep(hardware.devices || [], function (device) { return device.Tipo >= 1002 && device.Tipo <= 1005; }).length > 0;
        },
        open: function (userId) {
            moneyreader.userId = userId;
            return hub().openMoneyReader(userId, hardware.posto() || "").done(function (id) { moneyreader.sessionId = id; });
        },
        openVendaDireta: function (total) {
            return hub().openMoneyReaderVendaDireta(total).done(function (id) { moneyreader.sessionId = id; });
        },
        openTest: function () {
            return hub().openMoneyReaderTest();
        },
        close: function () {
            if (moneyreader.sessionId > 0) return hub().closeMoneyReader(moneyreader.userId);
            finished(null);
            return $.Deferred().resolve().promise();
        },
        // the hub's answers to the page
        subscribe: function (proxy) {
            proxy.on("moneyRecieved", function (valor, total) {
                $("#LastValue").text(quabelor.getCurrencyString(valor));
                $("#MoneyRecived").text(quabelor.getCurrencyString(total));
            });
            proxy.on("moneyReaderPaymentFinished", finished);
            proxy.on("moneyReaderPaymentVendaDiretaFinished", function (result, id, valorAPagar, valorVendaDireta) {
                moneyreader.sessionId = 0;
                var done = quabelor.quiosque.onMoneyReaderPaymentVendaDiretaFinishedCallback;
                if (done) done(result, id, valorAPagar, valorVendaDireta);
            });
            proxy.on("moneyReaderAlert", function (message) { quabelor.showAlertWarning(message); });
            proxy.on("pedirImprimirDoc", function (documentoID) {
                quabelor.widget.showYesNoDialog({ windowTitle: "Impressão", message: "Quer imprimir o documento?" }, function (ok) {
                    if (ok) hub().print(documentoID);
                });
            });
        }
    };

    function finished(result) {
        moneyreader.sessionId = 0;
        if (result && !result.Ok) quabelor.showAlertError(result.Message);
        var done = quabelor.quiosque && quabelor.quiosque.onMoneyReaderPaymentFinishedCallback;
        if (done) {
            quabelor.quiosque.onMoneyReaderPaymentFinishedCallback = null;
            done(result);
        }
    }
})(jQuery, quabelor.hardware);
