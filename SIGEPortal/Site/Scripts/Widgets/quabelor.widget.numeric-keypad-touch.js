// A touch keypad (the kiosk's PIN and number screens): its .key buttons type their digit into the input (up to maxLength),
// data-op="clear" empties it, data-op="cancel" cancels, data-op="ok" (or value="ok") hands the input's value to ok.
quabelor.widget = quabelor.widget || {};

quabelor.widget.numericKeypad = function ($container, options) {
    var $input = function () { return $container.find(options.input); };
    var max = parseInt(options.maxLength, 10) || 0;
    $container.off(".keypad")
        .on("click.keypad", ".key", function () {
            var value = $input().val();
            if (!max || value.length < max) $input().val(value + $.trim($(this).text()));
        })
        .on("click.keypad", "[data-op=clear]", function () { $input().val(""); })
        .on("click.keypad", "[data-op=cancel]", function () { $input().val(""); if (options.cancel) options.cancel(); })
        .on("click.keypad", "[data-op=ok], [value=ok]", function () { if (options.ok) options.ok($input().val()); });
};
