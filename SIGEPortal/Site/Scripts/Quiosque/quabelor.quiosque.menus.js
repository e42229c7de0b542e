// The kiosk's screens of the user's session and menus: the typed card number, the choice of account, the user's menu, its
// balance and PIN, and the operator's menu and options.
(function ($, q) {
    function render(container, template) {
        return quabelor.kendo.renderAndBindTemplate(container, template);
    }

    // the typed card number, then its PIN
    q.HandleEntradaManual = {
        renderEntradaManualPage: function () {
            render("#quiosque-entrada-manual-page-container", "#quiosque-entrada-manual-content-template");
        },
        initKeypad: function () {
            quabelor.widget.numericKeypad($("#quiosque-entrada-manual"), {
                input: ".cartao-input",
                cancel: function () { _quiosqueRouter.navigate(q.paths.StandBy); },
                ok: function (numero) {
                    if (!numero) return;
                    quabelor.setSessionObject("POSCartaoLido", { CardNumber: numero });
                    _quiosqueRouter.navigate(q.paths.Login);
                }
            });
        }
    };

    // the screen's step (the typed number: 1)
    window.step = { current: 1, change: function (value) { this.current = value; } };

    // the user's accounts (no balance shown for the kind 4); the one chosen is the session's
    q.HandleEscolhaConta = {
        renderEscolhaContaPage: function () {
            render("#quiosque-contas-lista", "#quiosque-escolhaconta-lista-contas-template");
        },
        refreshPage: function () {
            var user = q.user();
            if (!user) return _quiosqueRouter.navigate(q.paths.StandBy);
            $(".escolha-conta-container .user-name").text(user.Name);
            $(".escolha-conta-container .card-number-value").text(user.CardNumber || "");
            if (!user.Contas || !user.Contas.length) {
                quabelor.setSessionObject("POSUserContaTipoSelected", { id: 0, name: "", value: 0, saldo: 0 });
                return _quiosqueRouter.navigate(q.paths.UserMenu);
            }
            var list = $("#contas-utilizador-list").data("kendoListView");
            list.dataSource.data(user.Contas);
        },
        cancelarEscolhaConta: function () {
            q.closeUserSession();
            _quiosqueRouter.navigate(q.paths.StandBy);
        }
    };

    q.HandleUserMenuPath = {
        renderHandleUserMenuPage: function () {
            render("#quiosque-user-menu-page-container", "#quiosque-user-menu-content-template");
        }
    };

    // the user's balances: its account's and its SIGA wallet's
    q.HandleSaldoPath = {
        renderHandleSaldoPage: function () {
            render("#quiosque-saldo-page-container", "#quiosque-saldo-content-template");
            q.HandleSaldoPath.getSaldo();
        },
        getSaldo: function () {
            return quabelor.logica.UserSessionUpdateSaldo().done(function () {
                var user = q.user();
                $("#quiosque-saldo-page-container .saldo").text(quabelor.getCurrencyString(user.Saldo));
                $("#quiosque-saldo-page-container .saldoSiga").text(quabelor.getCurrencyString(user.SaldoSIGA));
                $("#quiosque-saldo-page-container .mostraSigaMenuQuiosque").toggle(!!user.TemWalletSIGA);
            });
        }
    };

    // the new PIN, typed twice
    var novoPin = null;
    q.HandleAlterarPin = {
        renderAlterarPinPage: function () {
            render("#quiosque-alterar-pin-page-container", "#quiosque-alterar-pin-content-template");
        },
        initKeypad: function (options) {
            novoPin = null;
            $("#quiosque-alterar-pin .pin-text").text("INTRODUZIR PIN:");
            $("#quiosque-alterar-pin .alterar-pin-box").val("");
            if (options.resetOnly) return;
            quabelor.widget.numericKeypad($("#quiosque-alterar-pin"), {
                input: ".alterar-pin-box", maxLength: options.maxLength,
                cancel: function () { _quiosqueRouter.navigate(q.paths.UserMenu); },
                ok: function (pin) {
                    $("#quiosque-alterar-pin .alterar-pin-box").val("");
                    if (novoPin === null) {
                        novoPin = pin;
                        return $("#quiosque-alterar-pin .pin-text").text("CONFIRMAR PIN:");
                    }
                    $.post(q.url("AlterarPin"), { userId: q.user().UserId, pin: novoPin, confirmacao: pin }).done(function (result) {
                        if (result.Ok) {
                            quabelor.showAlertSuccess("PIN alterado.");
                            _quiosqueRouter.navigate(q.paths.UserMenu);
                        } else {
                            quabelor.showAlertError(result.Message);
                            q.HandleAlterarPin.initKeypad({ resetOnly: true });
                        }
                    });
                }
            });
        }
    };

    // the operator's menu: an option with a handler runs it, the others open their screen
    q.HandleUserOpcoesPath = {
        renderHandleOpcoesMenuPage: function () {
            render("#quiosque-operador-menu-page-container", "#quiosque-operador-menu-content-template")
                .on("click", "[data-handler]", function (e) {
                    var handler = $(this).data("handler");
                    if (!handler) return;
                    e.preventDefault();
                    quabelor.spa.run(handler);
                });
        }
    };

    function hub() {
        return $.connection.hardwareHub.server;
    }

    q.HandleOpcoes = {
        confirmarFechoCaixa: function () {
            quabelor.widget.showYesNoDialog({ windowTitle: "Fecho de caixa", message: "Confirma o fecho da caixa?" }, function (ok) {
                if (ok) _quiosqueRouter.navigate(q.paths.FecharCaixa);
            });
        },
        // a test ticket on the workstation's printer
        testeImpressao: function () {
            hub().printTextTicketServer("", 1, "Teste de impressão\n" + kendo.toString(new Date(), "dd-MM-yyyy HH:mm"));
        },
        // the workstation is shut down by its service
        fecharPosto: function () {
            quabelor.widget.showYesNoDialog({ windowTitle: "Desligar posto", message: "Confirma que quer desligar o posto?" }, function (ok) {
                if (ok) hub().fecharPosto();
            });
        },
        // the workstation's hardware service's page
        paginaHardware: function () {
            window.open("http://localhost:12344/", "_blank");
        }
    };
})(jQuery, quabelor.quiosque);
