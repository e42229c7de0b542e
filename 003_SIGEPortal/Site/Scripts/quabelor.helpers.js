// Helpers of the site's pages.
quabelor.helpers = quabelor.helpers || {};

// an information message with a title
quabelor.helpers.showNotificationInfo = function (title, message) {
    return quabelor.showAlertInfo(title ? "<strong>" + title + "</strong><br/>" + message : message);
};
