// The user signed in at a touch application (kiosk): in session or not, its balances brought up to date.
quabelor.logica = quabelor.logica || {};

quabelor.logica.isUserInSession = function () {
    return !!quabelor.getSessionObject("POSUserInSession");
};

// the user's balances asked again (Quiosque/GetSaldo) and shown
quabelor.logica.UserSessionUpdateSaldo = function () {
    var user = quabelor.getSessionObject("POSUserInSession");
    if (!user) return $.Deferred().reject().promise();
    return $.getJSON(quabelor.quiosque.url("GetSaldo"), { userId: user.UserId }).done(function (result) {
        if (result.Ok) quabelor.quiosque.updateUser(result.Value);
    });
};
