// The touch keyboard of the kiosk's forms (Html.Micro().TouchKeyboardQuiosque): letters, digits, space, delete and OK,
// typing into its input; OK hands the text to the page's function.
quabelor.widget = quabelor.widget || {};

quabelor.widget.touchKeyboard = function (container, options) {
    var $container = $(container), $input = $container.find(".touch-keyboard-input"), $keys = $container.find(".touch-keyboard-keys");
    $.each(["1234567890", "qwertyuiop", "asdfghjklç", "zxcvbnm,.-@"], function (i, row) {
        var $row = $('<div class="touch-keyboard-row"></div>').appendTo($keys);
        $.each(row.split(""), function (j, key) { $('<button type="button" class="k-button key"></button>').text(key).appendTo($row); });
    });
    var $last = $('<div class="touch-keyboard-row"></div>').appendTo($keys);
    $('<button type="button" class="k-button space">espaço</button>').appendTo($last);
    $('<button type="button" class="k-button delete">apagar</button>').appendTo($last);
    $('<button type="button" class="k-button ok">OK</button>').appendTo($last);
    $keys.on("click", ".key", function () { $input.val($input.val() + $(this).text()); })
        .on("click", ".space", function () { $input.val($input.val() + " "); })
        .on("click", ".delete", function () { $input.val($input.val().slice(0, -1)); })
        .on("click", ".ok", function () {
            var callback = kendo.getter(options.callback)(window);
            if ($.isFunction(callback)) callback($input.val());
        });
};
