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

// A page's call (a GET unless the options say otherwise) that answers HTML or JSON as the options say.
quabelor.ajax.simpleCall = function (url, data, options) {
    return $.ajax($.extend({ url: url, data: data }, options));
};

// Form fields that bind a list of objects to an action's parameter: name[0].field=value ...
quabelor.ajax.lista = function (name, items) {
    var campos = {};
    $.each(items, function (i, item) {
        $.each(item, function (campo, valor) { campos[name + "[" + i + "]." + campo] = valor; });
    });
    return campos;
};

// The shop's basket (localStorage "carrinho"): the product being added ("checkItem", with its account "conta") joins it.
quabelor.casa.carrinho = function (itens) {
    if (itens) localStorage.setItem("carrinho", JSON.stringify(itens));
    return JSON.parse(localStorage.getItem("carrinho")) || [];
};
quabelor.casa.adicionarProduto = function () {
    var produto = JSON.parse(localStorage.getItem("checkItem")), itens = quabelor.casa.carrinho();
    var igual = $.grep(itens, function (i) { return i.id === produto.id && i.conta === produto.conta && i.pontoID === produto.pontoID; })[0];
    if (igual) igual.quantidade += produto.quantidade; else itens.push(produto);
    quabelor.casa.carrinho(itens);
    $(".product[data-id=" + produto.id + "] > div.produto-imagem").addClass("selected");
    quabelor.showAlertSuccess(produto.quantidade + " x " + produto.descricao + " (" + produto.conta + ")");
};

quabelor.widget = quabelor.widget || {};
// Asks which of the product's accounts pays for it, then adds it to the basket.
quabelor.widget.showConfirmConta = function (contas) {
    var caixa = $("<div class='sg-confirm-conta'></div>").appendTo("body");
    $.each(contas, function (i, conta) {
        $("<button type='button' class='sg-btn'></button>").text(conta).appendTo(caixa).on("click", function () {
            var produto = JSON.parse(localStorage.getItem("checkItem"));
            produto.conta = conta;
            localStorage.setItem("checkItem", JSON.stringify(produto));
            caixa.remove();
            quabelor.casa.adicionarProduto();
        });
    });
};

// The account the user acts as (a guardian's dependant: setUserSession's user) and its balance of an account type.
quabelor.casa.accountSelected = function () {
    return quabelor.casa.user ? quabelor.casa.user.AccountSelected : 0;
};
quabelor.casa.getSaldoCall = function (tipo) {
    return $.post("/Transactions/GetSaldo", { tipo: tipo });
};

// The shop's basket (localStorage "carrinho", the products added) as the pages show it: its number of items in each .sg-carrinho.
quabelor.casa.gerarCarrinho = function () {
    $(".sg-carrinho").text(quabelor.casa.carrinho().length);
};

// The pages' client router: JITRouter.navigate(url, ...) opens url; its other arguments (callbacks, a flag, the page's title) serve a router
// that loads pages into the layout, which this portal has not: each page is a whole one.
var JITRouter = JITRouter || {};
JITRouter.navigate = function (url) {
    window.location.href = url;
};

// The library's other name (as the back office's base script gives it).
var microio = microio || quabelor;

// A grid's pager in the .sg-grid-pager beside it (the pages of the grid's data source), made when the grid is first bound.
function updateCustomGridPaginationIndex(gridSelector) {
    var grid = $(gridSelector).data("kendoGrid"), pager = $(gridSelector).parent().find(".sg-grid-pager").first();
    if (grid && pager.length && !pager.data("kendoPager")) pager.kendoPager({ dataSource: grid.dataSource });
}

// The form's fields as an object (name: value), as an action's model binds them.
$.fn.serializeObject = function () {
    var campos = {};
    $.each(this.serializeArray(), function (i, campo) { campos[campo.name] = campo.value; });
    return campos;
};

// Asks the question; confirmed() when the user agrees, else cancelled().
quabelor.widget.showConfirmAlert = function (message, confirmed, cancelled) {
    if (window.confirm(message)) confirmed(); else if (cancelled) cancelled();
};

// The pages' calls; each answers a Result. The actions read the account the user acts as from the session, not from these arguments.
quabelor.casa.getMensagensNovasCount = function () { return $.get("/Messages/MensagensNovas_Count"); };
quabelor.casa.getDocumentosProntosCount = function () { return $.get("/Documentation/DocumentosProntos_Count"); };
quabelor.casa.getMensagensRecebidasParameters = quabelor.casa.getAcessosParameters = function () { return { id: quabelor.casa.accountSelected() }; };
quabelor.casa.getMensagemRecebidaCompletaCall = function (id) { return $.post("/Messages/GetMensagemRecebidaCompleta", { id: id }); };
quabelor.casa.SetMensagemLidaByDestinoIdCall = function (id) { return $.post("/Messages/SetMensagemLidaByMensagemId", { mensagemId: id }); };
quabelor.casa.apagaMensagemRecebidaCall = function (id) { return $.post("/Messages/ApagaMensagemRecebida", { id: id }); };
quabelor.casa.getMensagemEnviadaCompletaCall = function (conta, id) { return $.post("/Messages/GetMensagemEnviadaCompleta", { id: id }); };
quabelor.casa.apagaMensagemEnviadaCall = function (id) { return $.post("/Messages/ApagaMensagemEnviada", { id: id }); };
quabelor.casa.addSpecificAuthCall = function (dados) { return $.post("/Access/AddSpecificAuth", dados); };
quabelor.casa.getSpecificAuthCall = function (conta, id) { return $.post("/Access/GetSpecificAuth", { id: id }); };
quabelor.casa.removeSpecificAuthCall = function (id) { return $.post("/Access/ApagaSpecificAuth", { id: id }); };
quabelor.casa.refreshSpecificAuthGrid = function () { $("#sg-grid-specific-auth").data("kendoGrid").dataSource.read(); };
// The grid row the user chose last (selectedItem, which the inbox's handler shows as read).
$(document).on("click", ".sg-grid-row", function () { window.selectedItem = $(this); });

// A message's window (_NewMessage, _ForwardMessage): a plain list's recipients read from its data-read-url when the window opens;
// its form posted to its data-send-url (a Result: an error shows its message, a success closes the window).
quabelor.widget.abrirJanela = kendo.ui.Window.fn.open;
kendo.ui.Window.fn.open = function () {
    this.element.find("select[data-read-url]").each(function () {
        var lista = $(this).empty();
        $.get(lista.data("read-url"), function (destinatarios) {
            $.each(destinatarios, function (i, d) { $("<option></option>").val(d.ID).text(d.Name).appendTo(lista); });
        });
    });
    return quabelor.widget.abrirJanela.apply(this, arguments);
};
$(document).on("submit", "form[data-send-url]", function (e) {
    e.preventDefault();
    var form = $(this);
    quabelor.ajax(form.data("send-url"), form.serialize(), function () {
        quabelor.showAlertSuccess(quabelor.resources.Sucesso);
        form.closest(".k-window-content").data("kendoWindow").close();
        form[0].reset();
    });
});
