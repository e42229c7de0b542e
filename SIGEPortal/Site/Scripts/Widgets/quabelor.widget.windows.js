// Dialogs of the site: a question with two answers, and the password windows of the apps menu.
quabelor.widget = quabelor.widget || {};

(function ($) {
    // a modal window with the message and two buttons; callback(true) for the first, callback(false) for the second
    function ask(title, message, labels, callback) {
        var html = '<div class="quabelor-dialog"><p>' + message + '</p><div class="quabelor-dialog-buttons">'
            + '<button type="button" class="k-button k-primary" data-ok="true"></button> '
            + '<button type="button" class="k-button" data-ok="false"></button></div></div>';
        var win = quabelor.widget.showWindowAjaxForm({ windowId: "quabelor-dialog", windowTitle: title, content: html, maxWidth: 500 });
        var $buttons = win.element.find("button");
        $buttons.first().text(labels[0]);
        $buttons.last().text(labels[1]);
        $buttons.on("click", function () {
            var ok = $(this).data("ok") === true;
            win.close();
            if (callback) callback(ok);
        });
        return win;
    }

    quabelor.widget.showConfirmDialog = function (message, callback) {
        return ask("Confirmação", message, ["OK", "Cancelar"], callback);
    };

    // options: windowTitle, message (or the message alone)
    quabelor.widget.showYesNoDialog = function (options, callback) {
        if (typeof options === "string") options = { windowTitle: "", message: options };
        return ask(options.windowTitle, options.message, ["Sim", "Não"], callback);
    };

    // options: windowTitle, startValue, maxValue; callback(the whole number from 1 to maxValue given, or false when cancelled)
    quabelor.widget.showPromptInteger = function (options, callback) {
        var win = ask(options.windowTitle, '<input type="number" class="k-textbox" min="1" step="1" />', ["OK", "Cancelar"], function (ok) {
            var value = parseInt($input.val(), 10);
            callback(ok && value >= 1 && value <= options.maxValue ? value : false);
        });
        var $input = win.element.find("input").attr("max", options.maxValue).val(options.startValue);
        return win;
    };

    // the operator's password has expired (or was never set): the window that says so
    quabelor.widget.showWindowAlterarPassword = function (utilizadorId, modal) {
        return quabelor.widget.showWindowAjaxForm({
            windowId: "alterar-password-window", windowTitle: "Password expirada", modal: modal, maxWidth: 500,
            content: '<div class="quabelor-dialog"><p>A sua password expirou ou não está definida. Altere-a.</p></div>'
        });
    };

    // asks whether to change the password; yes opens the password window
    quabelor.widget.showWindowAskAlterarPassword = function (utilizadorId, modal) {
        return ask("Alterar password", "Pretende alterar a sua password?", ["Sim", "Não"], function (ok) {
            if (ok) quabelor.widget.showWindowAlterarPassword(utilizadorId, modal);
        });
    };
})(jQuery);
