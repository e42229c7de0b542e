// The project's client library: one plain object that the site's scripts, and each plug-in's, extend with their
// namespaces (quabelor.ajax, quabelor.widget, ...). Here: the messages shown at the top right of the page.
var quabelor = window.quabelor || {};

(function ($) {
    // a message of the given type; a click closes it, else it goes after a few seconds
    function showAlert(type, message) {
        var $box = $("#quabelor-alerts");
        if (!$box.length) $box = $('<div id="quabelor-alerts"></div>').appendTo("body");
        var $alert = $('<div class="quabelor-alert"></div>').addClass("quabelor-alert-" + type).html(message).appendTo($box);
        $alert.on("click", function () { $alert.remove(); });
        setTimeout(function () { $alert.fadeOut(400, function () { $alert.remove(); }); }, 8000);
        return $alert;
    }

    quabelor.showAlertError = function (message) { return showAlert("error", message); };
    quabelor.showAlertWarning = function (message) { return showAlert("warning", message); };
    quabelor.showAlertSuccess = function (message) { return showAlert("success", message); };
    quabelor.showAlertInfo = function (message) { return showAlert("info", message); };
})(jQuery);
