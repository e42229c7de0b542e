// The site's AJAX calls: jQuery's, with the page blocked (and a message shown) until the answer comes, or not.
quabelor.ajax = quabelor.ajax || {};

// url with data; ajaxOptions are jQuery's ($.ajax), e.g. { type: "POST" }
quabelor.ajax.nonBlockCall = function (url, data, ajaxOptions) {
    return $.ajax($.extend({ url: url, data: data, cache: false }, ajaxOptions));
};

// the same, with the page covered until it ends; blockOptions.message is shown meanwhile
quabelor.ajax.blockCall = function (url, data, blockOptions, ajaxOptions) {
    var $overlay = $('<div class="quabelor-block-overlay"><span></span></div>').appendTo("body");
    $overlay.children("span").text((blockOptions && blockOptions.message) || "");
    return quabelor.ajax.nonBlockCall(url, data, ajaxOptions).always(function () { $overlay.remove(); });
};

// a Result's answer ({ Ok, Message }) shown as the top right message: its text in green when Ok, else in red
quabelor.ajax.handleResultAlertMessages = function (result) {
    if (!result) return;
    if (result.Ok) { if (result.Message) quabelor.showAlertSuccess(result.Message); }
    else quabelor.showAlertError(result.Message || "Erro");
};
