// The canteen's screen (Refeitorio/RefeitorioHorizontal): the workstation's canteen is kept in sessionStorage
// (RefeitorioIDSelected) for the screen's reads and forms; then, once the hub is connected, the page's
// checkRefeitorioHubConnection chooses the period and shift and joins the canteens' groups. Each pass shown refreshes the
// statistics; the screen's clock (#digital-clock) ticks every second, as the gatehouse's.
var quabelor = quabelor || {};
quabelor.timer = quabelor.timer || {};

// calls fn every `milliseconds` from start() until stop()
quabelor.timer.timer = function (fn, milliseconds) {
    var id = null;
    this.start = function () {
        if (id === null) id = setInterval(fn, milliseconds);
        return this;
    };
    this.stop = function () {
        clearInterval(id);
        id = null;
        return this;
    };
};

quabelor.refeitorio = {
    refreshWhenUserCardReceived: function () {
        if (quabelor.timeline.refreshStatGrids) quabelor.timeline.refreshStatGrids();
    },

    // the workstation's canteen (0 and the message when it has none)
    readRefeitorio: function () {
        return quabelor.ajax.nonBlockCall(quabelor.siteRoot() + "/Apps/Refeitorio/GetRefeitorioIDByMachineName").done(function (result) {
            quabelor.setSessionObject("RefeitorioIDSelected", result.Ok ? result.Value : 0);
            if (!result.Ok) quabelor.showAlertError(result.Message);
        });
    }
};

$(function () {
    if (typeof checkRefeitorioHubConnection === "function") quabelor.refeitorio.readRefeitorio().always(checkRefeitorioHubConnection);
    setInterval(function () { $("#digital-clock").text(moment().format("HH:mm:ss")); }, 1000);
});
