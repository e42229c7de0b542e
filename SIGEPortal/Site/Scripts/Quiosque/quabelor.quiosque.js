// The kiosk (Apps/Quiosque): its screens' paths, the top bar and the functionality bar, the user's session (sign-in by card
// and PIN, by the mobile app's QR code, or by a typed card number), the standby with its advertisements, the operator's
// options, and what the workstation's devices send through the hub (card reads, money).
var quabelor = window.quabelor || {};
quabelor.quiosque = quabelor.quiosque || {};

(function ($, q) {
    var paths = q.paths = {};
    $.each(["StandBy", "StandbyMenu", "UserMenu", "EscolhaConta", "Login", "EntradaManual", "Publicidade", "OperadorMenu", "PreviewDoc",
        "VendaDireta", "DadosVendaDireta", "PagamentoVendaDireta", "MarcarRefeicoes", "DesmarcarRefeicoes", "SemPaginas", "SaldoCaixa",
        "FecharCaixa", "TesteMoneyReaders", "OperadorMovimentos", "AssociarCartao", "RegistoAssiduidade", "RefeicoesSIGA", "TakeAway"], function (i, name) {
        paths[name] = "#/" + name;
    });
    paths.Pay = "#/Comprar";

    q.url = function (action) {
        return quabelor.siteRoot() + "/Apps/Quiosque/" + action;
    };

    // the user signed in at the kiosk (its data, balances and accounts), or null
    q.user = function () {
        return quabelor.getSessionObject("POSUserInSession");
    };

    // what the top bar shows of the user
    window.topBarViewModel = kendo.observable({
        showTopBar: false,
        userInfo: {},
        userPhoto: "",
        saldo: null,
        saldoSIGA: null,
        wallet: false,
        showTurma: function () { return !!this.get("userInfo.Turma"); },
        showEscalao: function () { return !!this.get("userInfo.Escalao"); },
        showSaldo: function () { return this.get("saldo") != null; },
        getSaldo: function () { return quabelor.getCurrencyString(this.get("saldo")); },
        showSaldoSiga: function () { return this.get("saldoSIGA") != null; },
        getSaldoSIGA: function () { return quabelor.getCurrencyString(this.get("saldoSIGA")); },
        temWalletSIGA: function () { return this.get("wallet"); }
    });

    // the bar under the top bar: the screen's icon, title and colour (cssClass), a back button to the user's menu (or the
    // page's function backCallback names; none with hideBack); showExtraInfo keeps the bar's extra information shown
    q.functionalityBar = {
        showBar: function (sistema, icon, title, cssClass, showExtraInfo, backCallback, hideBack) {
            var $bar = $("#quiosque-functionality-bar-wrapper .functionality-bar");
            $bar.attr("class", "functionality-bar " + (cssClass || "")).css("visibility", "");
            $bar.find(".title").html(title || "");
            $bar.find(".extra-info").toggle(!!showExtraInfo);
            $("#functionality-back-button").toggle(!hideBack).off("click").on("click", function () {
                if (backCallback) quabelor.spa.run(backCallback);
                else _quiosqueRouter.navigate(q.user() ? paths.UserMenu : paths.StandBy);
            });
        },
        hideBar: function () {
            $("#quiosque-functionality-bar-wrapper .functionality-bar").css("visibility", "hidden");
        }
    };

    function showUser(user) {
        topBarViewModel.set("userInfo", user || {});
        topBarViewModel.set("showTopBar", !!user);
        topBarViewModel.set("saldo", user && user.Saldo !== null && user.Saldo !== undefined ? user.Saldo : null);
        topBarViewModel.set("saldoSIGA", user && user.SaldoSIGA !== null && user.SaldoSIGA !== undefined ? user.SaldoSIGA : null);
        topBarViewModel.set("wallet", !!(user && user.TemWalletSIGA));
        topBarViewModel.set("userPhoto", user && user.refImagem > 0 ? quabelor.concatAndResolveUrl(quabelor.siteRoot(), "Imagem/View/" + user.refImagem) : "");
    }

    // a signed-in user (Quiosque/LoginUtilizador's answer): kept, shown, and on to the choice of its account
    q.setUserSession = function (user) {
        quabelor.setSessionObject("POSUserInSession", user);
        sessionStorage.removeItem("POSUserContaTipoSelected");
        sessionStorage.removeItem("POSCartaoLido");
        $("#quiosque-main-right-wrapper").data({ shouldClearProdutosShoppingBasket: true, shouldClearRefeicoesShoppingBasket: true });
        showUser(user);
        _quiosqueRouter.navigate(paths.EscolhaConta);
    };

    q.updateUser = function (changes) {
        var user = $.extend(q.user(), changes);
        quabelor.setSessionObject("POSUserInSession", user);
        showUser(user);
    };

    // ends the user's session (the server's and the page's)
    q.closeUserSession = function () {
        $.post(q.url("TerminarSessaoUtilizador"));
        $.each(["POSUserInSession", "POSUserContaTipoSelected", "POSCartaoLido", "POSDocumentSelectedToPreview"], function (i, key) {
            sessionStorage.removeItem(key);
        });
        showUser(null);
    };

    function signIn(request) {
        return request.done(function (result) {
            if (result.Ok) q.setUserSession(result.Value);
            else quabelor.showAlertError(result.Message);
        });
    }

    // the standby: the card prompt, manual entry, direct sale, the app's QR code; after a while, the advertisements
    var idle;
    q.standby = {
        renderHandleStandbyPage: function () {
            quabelor.kendo.renderAndBindTemplate("#quiosque-standby-page-container", "#quiosque-standby-content-template");
            $("#quiosque-standby").on("click", "#entrada-manual", function () { _quiosqueRouter.navigate(paths.EntradaManual); });
        },
        // direct sale is offered when the workstation has a money reader
        configureButtonVendaDireta: function () {
            $(".venda-direta-button").toggle(quabelor.hardware.moneyreader.available());
        },
        goToVendaDireta: function () {
            q.closeUserSession();
            _quiosqueRouter.navigate(paths.VendaDireta);
        },
        goToStandby: function () {
            _quiosqueRouter.navigate(paths.StandBy);
        },
        waitForAdvertisements: function () {
            clearTimeout(idle);
            idle = setTimeout(function () {
                if (q.currentPath === "/StandBy" && $("#quiosque-standby-publicidade-content-template").html().indexOf("<li>") >= 0)
                    _quiosqueRouter.navigate(paths.Publicidade);
            }, 30000);
        }
    };

    // the advertisements, one after the other; a touch goes back to the standby
    q.standbyPublicidade = {
        slideShowInstance: null,
        currentSlider: 0,
        renderHandleStandbyPublicidadePage: function () {
            quabelor.kendo.renderAndBindTemplate("#quiosque-standby-publicidade-page-container", "#quiosque-standby-publicidade-content-template");
        },
        setupSlider: function () {
            var p = q.standbyPublicidade, $show = $(".rslides-publicidade"), timer;
            function go() {
                var $slides = $show.children("li");
                $slides.hide().eq(p.currentSlider % Math.max($slides.length, 1)).show();
                p.currentSlider++;
            }
            $show.data("methods", {
                startSlideShow: function () { clearInterval(timer); go(); timer = setInterval(go, 6000); },
                stopSlideShow: function () { clearInterval(timer); }
            });
            p.slideShowInstance = $show;
            $show.data("methods").startSlideShow();
        }
    };

    // the card read on the standby (or typed): its PIN on the keypad, then the user's session
    q.login = {
        renderHandleLoginPage: function () {
            quabelor.kendo.renderAndBindTemplate("#quiosque-login-page-container", "#quiosque-login-content-template");
        },
        initLoginKeypad: function (options) {
            quabelor.widget.numericKeypad($("#quiosque-login"), {
                input: ".loginBox", maxLength: options.maxLength,
                cancel: function () { sessionStorage.removeItem("POSCartaoLido"); _quiosqueRouter.navigate(paths.StandBy); },
                ok: function (pin) {
                    var cartao = quabelor.getSessionObject("POSCartaoLido");
                    $("#quiosque-login .loginBox").val("");
                    if (!cartao) return _quiosqueRouter.navigate(paths.StandBy);
                    signIn($.post(q.url("LoginUtilizador"), { cartao: cartao.CardNumber, pin: pin }));
                }
            });
        }
    };

    // a card the workstation's reader (or the app) identified: refused, on to the PIN, or (the app) signed in at once
    q.cardDetected = function (result) {
        if (q.currentPath === "/AssociarCartao") return q.HandleAssociarCartao.cardRead(result);
        if (q.user()) return;
        if (!result.Ok) return quabelor.showAlertError(result.Message);
        if (result.Value.SemPin) return signIn($.post(q.url("LoginUtilizadorSemPin"), { utilizadorId: result.Value.UserId }));
        quabelor.setSessionObject("POSCartaoLido", result.Value);
        _quiosqueRouter.navigate(paths.Login);
    };

    // the operator menu's options whose key the operator lacks are hidden
    q.hideNotPermitedOptions = function () {
        $.getJSON(q.url("GetNotPermitedOptions"), { operadorid: quabelor.pos.parameters.OperadorID }).done(function (keys) {
            $(".operador-menu-table .item-button").each(function () {
                $(this).toggle($.inArray($(this).data("security-key"), keys) < 0);
            });
        });
    };

    // another operator: this one signs out
    quabelor.logoffQuiosque = function () {
        q.closeUserSession();
        location.href = quabelor.siteRoot() + "/Account/Logout";
    };

    // the page's script errors, to the server's log
    window.onerror = function (message, url, line, column, error) {
        // (request validation refuses "<" and "&#": the stack names "<anonymous>")
        var text = function (value) { return String(value || "").replace(/</g, "‹").replace(/&/g, "+"); };
        $.post(q.url("LogErrorJavaScript"), { Message: text(message), Url: text(url), Line: line, Column: column || 0, Stack: text(error && error.stack), Page: location.hash });
    };

    function hub() {
        return $.connection.hardwareHub;
    }

    // the workstation's devices' groups (card reads, money) and the app's sign-in group, once connected
    var subscribed = false;
    quabelor.signalr.joinGroupsSignalR = function () {
        var posto = quabelor.hardware.posto();
        if (!subscribed) {
            subscribed = true;
            hub().on("newCardDetected", q.cardDetected);
            quabelor.hardware.moneyreader.subscribe(hub());
        }
        if (!posto) return;
        hub().server.joinGroupHardwareService("app-" + posto, 0);
        hub().server.requestHardwareList(posto).done(function (devices) {
            quabelor.hardware.devices = devices;
            $.each(devices, function (i, device) { hub().server.joinGroupHardwareService(String(device.ID), 0); });
            q.standby.configureButtonVendaDireta();
        });
        hub().server.getPontoAcesso().done(function (result) {
            quabelor.setSessionObject("AccessPointName", result.Value);
        });
    };

    // the page's start: the screens' templates, then the route of the address (the standby)
    q.start = function () {
        kendo.bind($("#quiosque-top-bar-container-inner"), topBarViewModel);
        showUser(q.user());
        var $templates = $("#quiosque-templates");
        $.get($templates.data("url")).done(function (html) {
            $templates.html(html);
            _quiosqueRouter.start();
        });
    };

    $(function () {
        if ($("#quiosque-templates").length) q.start();
    });
})(jQuery, quabelor.quiosque);
