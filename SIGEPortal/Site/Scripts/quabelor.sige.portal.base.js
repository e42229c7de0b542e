// The portal's base: the library's other name, the site's address, the session store, and what the sign-in form, the
// top menu bar, its alerts side bar and the left menu call.
var microio = quabelor;

(function ($) {
    // the address of the site whose virtual path is given ("/" at the server's root), with a slash at the end
    quabelor.getBaseUrl = function (appVirtualPath) {
        var path = appVirtualPath || "/";
        return location.protocol + "//" + location.host + (path.charAt(path.length - 1) === "/" ? path : path + "/");
    };

    // the site's address without the slash at the end (the layouts keep it in sessionStorage as BaseURL)
    quabelor.siteRoot = function () {
        return (sessionStorage.getItem("BaseURL") || quabelor.getBaseUrl("/")).replace(/\/$/, "");
    };

    // values kept as JSON in the browser's sessionStorage; null when there is none
    quabelor.getSessionObject = function (key) {
        var value = sessionStorage.getItem(key);
        return value === null ? null : JSON.parse(value);
    };

    quabelor.setSessionObject = function (key, value) {
        sessionStorage.setItem(key, JSON.stringify(value));
    };

    quabelor.Window = {
        // opens url in the target window, sending params (arrays as repeated fields) by the method, as a form does
        open: function (method, url, params, target) {
            var name = target === "_blank" ? "quabelor-window-" + $.now() : target;
            var opened = window.open("", name);
            var $form = $("<form></form>").attr({ method: method, action: url, target: name }).hide();
            $.each(params || {}, function (field, value) {
                $.each($.isArray(value) ? value : [value], function (i, item) {
                    $('<input type="hidden" />').attr({ name: field, value: item }).appendTo($form);
                });
            });
            $form.appendTo("body").submit().remove();
            return opened;
        }
    };

    quabelor.keyboard = {
        // an on-screen keyboard after the last of the inputs (selectors); its keys type into the one last focused
        fullKeyboardWithoutBtnMultiple: function (selectors) {
            var $inputs = $(selectors.join(",")), $target = $inputs.first();
            $inputs.on("focus.quabelorKeyboard", function () { $target = $(this); });
            var $keyboard = $('<div class="quabelor-keyboard"></div>');
            $.each("1234567890qwertyuiopasdfghjklzxcvbnm".split("").concat(["\u2190"]), function (i, key) {
                $('<button type="button" class="k-button"></button>').text(key).on("click", function () {
                    $target.val(key === "\u2190" ? $target.val().slice(0, -1) : $target.val() + key).focus();
                }).appendTo($keyboard);
            });
            $keyboard.insertAfter($inputs.last());
        },

        closeAndDestroyAll: function (selectors) {
            $(selectors.join(",")).off(".quabelorKeyboard");
            $(".quabelor-keyboard").remove();
        }
    };

    // The alerts side bar: the operator's unread messages and the system's alerts (Home/MensagensNovas_Read) in the list
    // (options.listviewId), their count on the top menu bar; a message's button marks it read (Home/SetMensagemLida).
    quabelor.TopMenuAlertas = function (options) {
        this.options = options;
    };

    quabelor.TopMenuAlertas.prototype.init = function () {
        var that = this;
        $(that.options.listviewId).on("click", ".btn-remover", function () {
            $.post(quabelor.siteRoot() + "/Home/SetMensagemLida", { id: $(this).data("alerta-id") }).done(function (result) {
                if (result.Ok) that.read(); else quabelor.showAlertError(result.Message);
            });
        });
        return that.read();
    };

    quabelor.TopMenuAlertas.prototype.read = function () {
        var that = this;
        return $.post(quabelor.siteRoot() + "/Home/MensagensNovas_Read").done(function (result) {
            var $list = $(that.options.listviewId).empty();
            $.each(result.Data, function (i, message) {
                var $details = $('<div class="alerta-detalhes"><span class="titulo"></span><span class="subtitulo"></span><span class="data"></span></div>');
                $details.children(".titulo").text(message.Assunto || "");
                $details.children(".subtitulo").text(message.NomeRemetente || "");
                $details.children(".data").text(kendo.toString(kendo.parseDate(message.DataEnvio), "dd-MM-yyyy HH:mm"));
                var $item = $('<li class="alerta"></li>').append($details).appendTo($list);
                if (message.Id > 0)
                    $('<button type="button" class="k-icon k-i-close btn-remover" title="Marcar como lida"></button>').attr("data-alerta-id", message.Id).appendTo($item);
            });
            that.dataBound();
        });
    };

    // the count of the list's alerts on the top menu bar
    quabelor.TopMenuAlertas.prototype.dataBound = function () {
        var count = $(this.options.listviewId).children().length;
        $(".message-counter").text(count > 0 ? count : "");
    };

    quabelor.menuGestorModuleOperationsMenu = {
        // closes the top menu bar's drop-downs, the module operations menu among them
        closeMenu: function () {
            var menu = $("#TopBarMenu").data("kendoMenu");
            if (menu) menu.close(menu.element.children("li"));
        }
    };

    // places the left menu's content panel (#left-menu-ajax-container) beside the menu
    quabelor.handleLeftMenuAjaxWrapperPosition = function () {
        $("#left-menu-ajax-container").css("left", $(".left-menu-wrapper").outerWidth() || 0);
    };
})(jQuery);
