// Helpers of the site's pages.
quabelor.helpers = quabelor.helpers || {};

// an information message with a title
quabelor.helpers.showNotificationInfo = function (title, message) {
    return quabelor.showAlertInfo(title ? "<strong>" + title + "</strong><br/>" + message : message);
};

// a key press that types a digit (inputs that take numbers only: onkeypress="return quabelor.helpers.isNumber(event)")
quabelor.helpers.isNumber = function (event) {
    var code = event.which || event.keyCode;
    return code < 32 || (code >= 48 && code <= 57);
};

// closes the application: the workstation's service closes it (through the hub, when the page has it), then the window
quabelor.helpers.closeBrowser = function () {
    if ($.connection && $.connection.hardwareHub) $.connection.hardwareHub.server.fecharAplicacao("Quiosque");
    window.close();
};

// an amount of money as the pages show it (1,50 €); withSymbol false: without the symbol
quabelor.getCurrencyString = function (value, withSymbol) {
    var text = (Number(value) || 0).toFixed(2).replace(".", ",");
    return withSymbol === false ? text : text + " €";
};

// the description of an enumeration's value, from a list of { Value, Description }
quabelor.getDescriptionFromEnumByValue = function (list, value) {
    var found = $.grep(list || [], function (item) { return String(item.Value) === String(value); })[0];
    return found ? found.Description : value;
};

// a colour kept as a decimal number (RGB) as the CSS #rrggbb
quabelor.decimalToHexString = function (value) {
    var hex = (Number(value) & 0xFFFFFF).toString(16);
    return "#" + "000000".substring(hex.length) + hex;
};

// the site's address joined with a relative path
quabelor.concatAndResolveUrl = function (root, path) {
    return root.replace(/\/$/, "") + "/" + path.replace(/^\//, "");
};
