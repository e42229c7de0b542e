// Helpers of the site's pages.
quabelor.helpers = quabelor.helpers || {};

// an information message with a title
quabelor.helpers.showNotificationInfo = function (title, message) {
    return quabelor.showAlertInfo(title ? "<strong>" + title + "</strong><br/>" + message : message);
};

// an amount of money as the pages show it (1,50 €)
quabelor.getCurrencyString = function (value) {
    return (Number(value) || 0).toFixed(2).replace(".", ",") + " €";
};
