// The portal's shared script: the user's session for the pages, alerts and AJAX calls that answer a Result ({Ok, Message, Value}).
var quabelor = quabelor || {};
quabelor.casa = quabelor.casa || {};

quabelor.casa.setUserSession = function (signedIn, user) {
    quabelor.casa.signedIn = signedIn;
    quabelor.casa.user = user || null;
};

quabelor.showAlert = function (kind, message) {
    var box = document.getElementById("sg-alerts");
    if (!box) {
        box = document.createElement("div");
        box.id = "sg-alerts";
        document.body.appendChild(box);
    }
    var item = document.createElement("p");
    item.className = "sg-alert sg-alert-" + kind;
    item.textContent = message;
    box.appendChild(item);
};
quabelor.showAlertInfo = function (message) { quabelor.showAlert("info", message); };
quabelor.showAlertError = function (message) { quabelor.showAlert("error", message); };
quabelor.showAlertSuccess = function (message) { quabelor.showAlert("success", message); };

// POSTs data to url; a Result that is not Ok shows its message; done(value, result) gets the Result's value.
quabelor.ajax = function (url, data, done) {
    return $.post(url, data).done(function (result) {
        if (result && result.Ok === false) {
            quabelor.showAlertError(result.Message);
            return;
        }
        if (done) done(result && result.Value !== undefined ? result.Value : result, result);
    }).fail(function (xhr) {
        if (xhr.status === 401) window.location = window.location.pathname.split("/").slice(0, 1).join("/") + "/Account/Login";
        else quabelor.showAlertError("Erro " + xhr.status);
    });
};

// The shop's basket (localStorage "carrinho", the products added) as the pages show it: its number of items in each .sg-carrinho.
quabelor.casa.gerarCarrinho = function () {
    var itens = JSON.parse(localStorage.getItem("carrinho")) || [];
    $(".sg-carrinho").text(itens.length);
};
