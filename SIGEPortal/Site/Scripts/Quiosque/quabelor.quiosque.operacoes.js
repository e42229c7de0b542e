// The kiosk's screens of the user's records (messages, accesses, movements, documents to ask for, timetable, card,
// attendance), its money (top-up, sale by card, direct sale, meals booked and cancelled) and the operator's register.
(function ($, q) {
    function render(container, template) {
        return quabelor.kendo.renderAndBindTemplate(container, template);
    }

    function userId() {
        var user = q.user();
        return user ? user.UserId : 0;
    }

    function grid(id) {
        return $(document.getElementById(id)).data("kendoGrid");
    }

    // a POST of the values (a basket's lines as JSON; lists as repeated fields)
    function post(action, data) {
        if (data.items) data.items = JSON.stringify(data.items);
        return $.post(q.url(action), $.param(data, true));
    }

    function hub() {
        return $.connection.hardwareHub.server;
    }

    // the function's end: on to the user's menu, or the session's end (the setting POSMultioperacoes asks which)
    function terminarOperacao() {
        if (!quabelor.pos.parameters.POSMultioperacoes) {
            q.closeUserSession();
            return q.standby.goToStandby();
        }
        quabelor.widget.showYesNoDialog(quabelor.pos.resources.QuerEfectuarMaisOperacoes, function (ok) {
            if (ok && quabelor.logica.isUserInSession()) return _quiosqueRouter.navigate(q.paths.UserMenu);
            q.closeUserSession();
            q.standby.goToStandby();
        });
    }

    q.HandleMensagensPath = {
        renderHandleMensagensPage: function () {
            render("#quiosque-mensagens-page-container", "#quiosque-mensagens-content-template");
        },
        getUserId: function () { return { userId: userId() }; },
        // the count of unread messages on the menu's tile and the bar
        updateMensagensNovasfields: function () {
            if (!userId()) return;
            $.getJSON(quabelor.siteRoot() + "/Home/MensagensNovas_Count", { userId: userId() }).done(function (result) {
                var count = result.Ok ? result.Value : 0;
                $(".item-func-mensagens .subtitle").text(count > 0 ? count + " nova(s)" : "");
                $(".item-func-mensagens .icone-extra").toggle(count > 0);
                $(".functionality-bar.item-func-mensagens .extra-info").text(count > 0 ? count + " nova(s)" : "");
            });
        },
        // the message's text in a window; it is marked read
        lerMensagem: function (e) {
            var item = this.dataItem($(e.currentTarget).closest("tr"));
            $.getJSON(quabelor.siteRoot() + "/Home/Mensagem_Read", { mid: item.Id, userId: userId() }).done(function (result) {
                if (!result.Ok) return quabelor.showAlertError(result.Message);
                var $content = $('<div class="quabelor-dialog"><h3></h3><p></p></div>');
                $content.children("h3").text(result.Value.Assunto || "");
                $content.children("p").text(result.Value.Conteudo || "");
                quabelor.widget.showWindowAjaxForm({ windowId: "quiosque-mensagem", windowTitle: result.Value.NomeRemetente || "", content: $content[0].outerHTML, maxWidth: 800 });
            });
            $.post(quabelor.siteRoot() + "/Home/SetMensagemLida", { id: item.Id }).done(function () {
                grid("mensagens-recebidas-user-grid").dataSource.read();
                quabelor.spa.run($("#mensagens-recebidas-user-container").data("handler-after-set-mensagem-lida"));
            });
        }
    };

    q.HandlePedirDocumentos = {
        renderPedirDocumentosPage: function () {
            render("#quiosque-pedir-documentos-page-container", "#quiosque-pedir-documentos-content-template");
            kendo.bind($("#quiosque-pedir-documentos-page-container"), quiosquePedirDocumentosViewModel);
        },
        // the count of documents to ask for on the menu's tile
        updatePedirDocumentosNovosfields: function () {
            if (!userId()) return;
            $.getJSON(quabelor.siteRoot() + "/Apps/Documento/GetPedirDocumentosByUtilizadorId", { userId: userId() }).done(function (result) {
                $(".item-func-pedirdocumentos .icone-extra").toggle(result.Total > 0);
            });
        },
        // the chosen document is asked for
        pedirDocumento: function () {
            var list = $("#quiosque-pedir-documentos-listview").data("kendoListView");
            var item = list.dataItem(list.select());
            if (!item) return quabelor.showAlertWarning("Escolha um documento.");
            $.post(quabelor.siteRoot() + "/Apps/Documento/PedirDocumento", { userId: userId(), reqid: item.ID }).done(function (result) {
                if (!result.Ok) return quabelor.showAlertError(result.Message);
                quabelor.showAlertSuccess("Documento pedido: " + item.Nome);
                list.dataSource.read();
            });
        }
    };

    q.HandleAcessosPath = {
        renderAcessosPage: function () { render("#quiosque-acessos-container", "#quiosque-acessos-list-template"); }
    };

    q.HandleMovimentosPage = {
        renderMovimentosPage: function () { render("#quiosque-movimentos-container", "#quiosque-movimentos-list-template"); },
        renderMovimentosOperadorPage: function () { render("#quiosque-movimentos-container", "#quiosque-movimentos-operador-list-template"); }
    };

    // the chosen document's lines (POSDocumentSelectedToPreview)
    q.HandlePrevisualizarDocumentoPage = {
        renderPreviewDocPage: function () {
            render("#quiosque-pre-visualizar-documento-container", "#quiosque-pre-visualizar-documento-container-template");
        },
        refreshPage: function () {
            var documento = quabelor.getSessionObject("POSDocumentSelectedToPreview");
            $("#quiosque-functionality-bar-wrapper .extra-info").text(documento ? documento.Descricao : "").show();
            var g = grid("preview-movimentos-user-grid");
            g.dataSource.read().done(function () {
                var total = 0, sub = 0;
                $.each(g.dataSource.data(), function (i, l) { total += l.PrecoTotal; sub += l.PrecoTotalSubsidiado; });
                $("#quiosque-pre-visualizar-documento-container .total span").text(quabelor.getCurrencyString(total));
                $("#quiosque-pre-visualizar-documento-container .total-sub span").text(quabelor.getCurrencyString(sub));
            });
        },
        getDocumentoIdParam: function () {
            var documento = quabelor.getSessionObject("POSDocumentSelectedToPreview");
            return { documentoId: documento ? documento.DocumentoID : 0 };
        },
        // the document printed by the workstation's printer
        imprimirDocumento: function (documentoId) {
            hub().print(documentoId).done(function () { quabelor.showAlertSuccess("Documento enviado para a impressora."); });
        }
    };

    q.HandleHorarioPath = {
        renderHandleHorarioPage: function () { render("#quiosque-horario-page-container", "#quiosque-horario-content-template"); },
        getUserId: function () { return { userId: userId() }; },
        refreshHorario: function () {
            var scheduler = $("#horario-user-sheduler").data("schedulerTouch");
            if (scheduler) scheduler.refresh();
        }
    };

    q.HandleMenuMealsPath = {
        renderHandleMenuMealsPage: function () { render("#quiosque-menumeals-page-container", "#quiosque-menumeals-content-template"); }
    };

    q.HandleTakeAwayPath = {
        renderHandleTakeAwayPage: function () { render("#quiosque-takeaway-page-container", "#quiosque-takeaway-content-template"); }
    };

    // SIGA's meals (Quiosque/GetSIGAUrl) in the screen's frame
    q.HandleRefeicoesSIGA = {
        render: function () {
            if (!$("#refeicoes-siga").length) render("#quiosque-refeicoes-siga-page-container", "#quiosque-refeicoes-siga-content-template");
            $.post(q.url("GetSIGAUrl"), { utilizadorID: userId() }).done(function (url) {
                if (url) $("#refeicoes-siga").attr("src", url);
                else quabelor.showAlertWarning("O utilizador não tem registo no SIGA.");
            });
        }
    };

    // the card the reader reads next becomes the user's
    q.HandleAssociarCartao = {
        cardRead: function (result) {
            var serial = result.Value && result.Value.Serial;
            if (result.Ok) return quabelor.showAlertError("O cartão já está associado a um utilizador.");
            if (!serial) return quabelor.showAlertError(result.Message);
            $.post(q.url("AssociarCartao"), { userId: userId(), serial: serial }).done(function (r) {
                if (!r.Ok) return quabelor.showAlertError(r.Message);
                quabelor.showAlertSuccess("Cartão associado.");
                _quiosqueRouter.navigate(q.paths.UserMenu);
            });
        }
    };

    // the user's entry or exit at the workstation's attendance point
    function assiduidade(tipo) {
        $.post(q.url("RegistoAssiduidade"), { userId: userId(), tipo: tipo }).done(function (result) {
            if (!result.Ok) return quabelor.showAlertError(result.Message);
            quabelor.showAlertSuccess(quabelor.getDescriptionFromEnumByValue(quabelor.pos.enums.AcessoTipos, tipo) + " registada.");
            terminarOperacao();
        });
    }

    q.HandleRegistoAssiduidadePage = {
        renderHandleRegistoAssiduidadePage: function () {
            kendo.bind(render("#quiosque-registo-assiduidade-container", "#quiosque-registo-assiduidade-form-template"), quiosqueRegistoAssiduidadeViewModel);
        },
        updateUserInfo: function (user) {
            quiosqueRegistoAssiduidadeViewModel.set("userInfoDetected", user ? { Name: user.Name, Groups: user.Turma ? [user.Turma] : [] } : null);
            quiosqueRegistoAssiduidadeViewModel.set("userDetectedMoment", new Date());
        },
        entrada: function () { assiduidade(quabelor.pos.enums.AcessoTipos[0].Value); },
        saida: function () { assiduidade(quabelor.pos.enums.AcessoTipos[1].Value); },
        cancelar: function () { _quiosqueRouter.navigate(q.paths.UserMenu); }
    };

    // the top-up: the readers opened for the user (the template), what they took credited when closed (the hub)
    q.HandlePayPage = {
        renderPayPage: function () { render("#quiosque-pay-container", "#quiosque-pay-content-template"); }
    };
    q.HandlePayPage.render = q.HandlePayPage.renderPayPage;

    // the register's state, asked when a user signs in (the top-up is refused while it is closed)
    q.updateEstadoCaixa = function () {
        return $.getJSON(q.url("IsCaixaAberta")).done(function (aberta) { quabelor.setSessionObject("IsCaixaAberta", aberta); });
    };
    var setUserSession = q.setUserSession;
    q.setUserSession = function (user) {
        q.updateEstadoCaixa();
        setUserSession(user);
    };

    // the sale by card (VendasComCartao) and the direct sale share the pages, products and basket
    function vendaDireta() {
        return q.currentPath === "/VendaDireta";
    }

    q.HandleComprarPath = {
        renderHandleComprarPage: function () {
            render("#quiosque-comprar-page-container", "#quiosque-comprar-produtos-template");
            posPagerViewModel.bind("change", function (e) {
                if (e.field === "pagerPosPageIDselected") $("#produtos-list").data("kendoListView").dataSource.page(1);
            });
            $.getJSON(quabelor.siteRoot() + "/Apps/Produtos/GetPaginasPOS", _getPaginasPOSParams()).done(function (result) {
                if (!result.Total) _quiosqueRouter.navigate("#/SemPaginas");
            });
        },
        getProdutosParams: function () {
            return { paginaId: posPagerViewModel.get("pagerPosPageIDselected"), userId: userId() };
        },
        produtoEscolhido: function () {
            var item = this.dataItem(this.select());
            if (item) window.shoppingBasket.add({ id: item.id, name: item.name, pricePerUnit: item.pricePerUnit, price2PerUnit: item.price2PerUnit });
            this.clearSelection();
        },
        renderRightSide: function () {
            render("#pos-cesto-container", "#pos-venda-right-side-cesto-template");
            render("#pos-button-actions-container", "#pos-venda-right-side-button-actions-template");
            window.shoppingBasket = $("#containerShoppingBasket").data("shoppingBasket");
        },
        refreshRightSide: function () {
            window.shoppingBasket = $("#containerShoppingBasket").data("shoppingBasket");
            $("#pos-venda-ok-button .text").text(vendaDireta() ? "Pagar" : "OK");
        },
        cancelarVenda: function () {
            window.shoppingBasket.clear();
            if (vendaDireta()) q.standby.goToStandby();
            else _quiosqueRouter.navigate(q.paths.UserMenu);
        },
        // the basket paid from the user's account; the direct sale goes on to the taxpayer's data
        finalizarVenda: function () {
            var basket = window.shoppingBasket;
            if (!basket.items().length) return quabelor.showAlertWarning("O cesto está vazio.");
            if (vendaDireta()) return _quiosqueRouter.navigate(q.paths.DadosVendaDireta);
            var conta = quabelor.getSessionObject("POSUserContaTipoSelected");
            post("VendaComCartao", { userId: userId(), contaId: conta ? conta.id : 0, items: basket.items() }).done(function (result) {
                if (!result.Ok) return quabelor.showAlertError(result.Message);
                quabelor.showAlertSuccess("Venda efetuada.");
                basket.clear();
                quabelor.logica.UserSessionUpdateSaldo();
                terminarOperacao();
            });
        }
    };

    q.HandleSemPaginasPath = {
        renderSemPaginasPage: function () { render("#quiosque-sem-paginas-container", "#quiosque-sem-paginas-form-template"); }
    };

    // the direct sale's taxpayer, typed on the touch keyboard
    var campos = ["Nome", "Morada", "Localidade", "CodigoPostal", "CodigoPostalExtensao", "NumeroContribuinte"];
    q.HandleDadosVendaDiretaPage = {
        renderPage: function () { render("#quiosque-dados-venda-direta-container", "#quiosque-dados-venda-direta-content-template"); },
        resetDadosContribuinte: function () {
            $.each(campos, function (i, campo) { $("#DadosContribuinte_" + campo).val(""); });
        },
        cancelarDadosVendaDireta: function () { _quiosqueRouter.navigate(q.paths.VendaDireta); },
        avancarDadosVendaDireta: function () {
            var dados = {};
            $.each(campos, function (i, campo) { dados[campo] = $("#DadosContribuinte_" + campo).val(); });
            quabelor.setSessionObject("POSDadosVendaDireta", dados);
            _quiosqueRouter.navigate(q.paths.PagamentoVendaDireta);
        }
    };

    // the readers take the basket's total; once they close, the invoice is made with the taxpayer's data
    q.HandlePagamentoVendaDiretaPage = {
        renderPage: function () { render("#quiosque-pagamento-venda-direta-container", "#quiosque-pagamento-venda-direta-content-template"); }
    };
    q.onMoneyReaderPaymentVendaDiretaFinishedCallback = function (result) {
        if (!result.Ok) return quabelor.showAlertError(result.Message);
        var dados = quabelor.getSessionObject("POSDadosVendaDireta") || {};
        var codigoPostal = dados.CodigoPostal ? dados.CodigoPostal + (dados.CodigoPostalExtensao ? "-" + dados.CodigoPostalExtensao : "") : "";
        post("FinalizarVendaDireta", {
            nome: dados.Nome, morada: dados.Morada, localidade: dados.Localidade, codigoPostal: codigoPostal, nif: dados.NumeroContribuinte,
            items: window.shoppingBasket.items()
        }).done(function (r) {
            if (!r.Ok) return quabelor.showAlertError(r.Message);
            quabelor.showAlertSuccess("Venda efetuada.");
            hub().print(r.Value);
            window.shoppingBasket.clear();
            q.standby.goToStandby();
        });
    };

    // the meals booked over the basket (the days' schedules), then cancelling
    q.HandleMarcarRefeicoesPath = {
        renderHandleMarcarRefeicoesPage: function () {
            render("#form-refeicoes-calendario", "#quiosque-refeicoes-calendario-template");
            $("#refeicoesForm").on("click", ".refeicao-agenda", function () {
                var list = $("#list-refeicoes-calendario").data("kendoListView");
                var dia = list.dataSource.getByUid($(this).closest("li").data("uid"));
                var agenda = dia.Agendas[$(this).data("agenda")];
                if (agenda.Refeitorios.length === 1) return adicionarRefeicao(dia, agenda, agenda.Refeitorios[0].ID);
                $("#form-refeicoes-refeitorios").html(kendo.template($("#quiosque-refeitorios-refeicoes-template").html())(agenda)).removeClass("hidden")
                    .off("click").on("click", ".refeitorio-escolhido", function () {
                        adicionarRefeicao(dia, agenda, $(this).data("refeitorio"));
                        refeicoesModel.onCancelRefeicao();
                    }).on("click", ".refeitorio-cancelar", function () { refeicoesModel.onCancelRefeicao(); });
                $("#form-refeicoes-calendario").addClass("hidden");
            });
        },
        getUserId: function () { return { userId: userId() }; },
        renderRightSide: function () {
            render("#quiosque-marcar-refeicoes-cesto-container", "#quiosque-marcar-refeicoes-right-side-cesto-template");
            render("#quiosque-marcar-refeicoes-button-actions-container", "#quiosque-marcar-refeicoes-right-side-button-actions-template");
        },
        cancelarVenda: function () {
            cestoRefeicoes().clear();
            _quiosqueRouter.navigate(q.paths.UserMenu);
        },
        finalizarVenda: function () {
            var basket = cestoRefeicoes();
            if (!basket.items().length) return quabelor.showAlertWarning("O cesto está vazio.");
            var conta = quabelor.getSessionObject("POSUserContaTipoSelected");
            post("MarcarRefeicoes", { userId: userId(), contaId: conta ? conta.id : 0, items: basket.items() }).done(function (result) {
                if (!result.Ok) return quabelor.showAlertError(result.Message);
                quabelor.showAlertSuccess("Refeições marcadas.");
                basket.clear();
                $("#list-refeicoes-calendario").data("kendoListView").dataSource.read();
                quabelor.logica.UserSessionUpdateSaldo();
            });
        },
        desmarcarRefeicoesClick: function () { _quiosqueRouter.navigate(q.paths.DesmarcarRefeicoes); }
    };

    function cestoRefeicoes() {
        return $("#containerShoppingBasketRefeicoes").data("shoppingBasket");
    }

    function adicionarRefeicao(dia, agenda, refeitorioID) {
        cestoRefeicoes().add({
            id: agenda.Produto.ID, name: agenda.Periodo.Name + " " + dia.DataParaExibir + " - " + agenda.Produto.Name, pricePerUnit: agenda.Preco,
            refInfo: { data: kendo.toString(dia.Data, "yyyy-MM-dd"), periodoId: agenda.Periodo.ID, refeitorioId: refeitorioID, agendaId: agenda.ID }
        });
    }

    q.HandleDesmarcarRefeicoesPage = {
        renderDesmarcarRefeicoesPage: function () {
            kendo.bind(render("#quiosque-desmarcar-refeicoes-container", "#quiosque-desmarcar-refeicoes-list-template"), desmarcarRefeicoesModel);
        },
        onGridDataBoundEvent: function (g) {
            $("#desmarcar-refeicao-button").toggle(g.dataSource.total() > 0);
        },
        // the chosen booking cancelled once confirmed
        desmarcarRefeicao: function () {
            var g = grid("desmarcar-refeicoes-grid"), item = g.dataItem(g.select());
            if (!item) return quabelor.showAlertWarning("Escolha uma refeição.");
            var win = quabelor.widget.showWindowAjaxForm({ windowId: "quiosque-desmarcar-refeicoes", windowTitle: "Desmarcar refeições", maxWidth: 600,
                content: kendo.template($("#quiosque-desmarcar-refeicoes-window-template").html())(item) });
            win.element.on("click", ".desmarcar-cancelar", function () { win.close(); })
                .on("click", ".desmarcar-confirmar", function () {
                    win.close();
                    post("AnularRefeicoes", { userId: userId(), ids: [item.Id] }).done(function (result) {
                        if (!result.Ok) return quabelor.showAlertError(result.Message);
                        quabelor.showAlertSuccess("Refeição desmarcada.");
                        g.dataSource.read();
                        quabelor.logica.UserSessionUpdateSaldo();
                    });
                });
        }
    };

    // the register closed (the operator confirmed it in the options): its total, printed
    q.HandleFecharCaixaPath = {
        renderHandleFecharCaixaPage: function () { render("#quiosque-fechar-caixa-page-container", "#quiosque-fechar-caixa-content-template"); },
        fecharCaixa: function () {
            $.post(q.url("FecharCaixa")).done(function (result) {
                if (!result.Ok) {
                    $("#quiosque-fechar-caixa-page-title").text(result.Message);
                    return quabelor.showAlertError(result.Message);
                }
                $("#quiosque-fechar-caixa-page-title").text("Caixa fechada");
                $("#total-fecho-caixa").text(quabelor.getCurrencyString(result.Value.Total));
                quabelor.setSessionObject("IsCaixaAberta", false);
                hub().printFechoCaixa(result.Value.ID);
            });
        }
    };

    // the register's balance; printed by the workstation's printer
    q.HandleConsultarSaldoPath = {
        renderHandleConsultarSaldoPage: function () {
            render("#quiosque-consultar-saldo-page-container", "#quiosque-consultar-saldo-content-template");
            q.HandleConsultarSaldoPath.getSaldo();
        },
        getSaldo: function () {
            $.getJSON(q.url("GetSaldoCaixa")).done(function (result) {
                if (!result.Ok) return quabelor.showAlertError(result.Message);
                var $page = $("#quiosque-consultar-saldo-page-container");
                $page.find(".nome").text(result.Value.Nome || "");
                $page.find(".codigo").text(result.Value.Codigo);
                $page.find(".caixasaldo").text(quabelor.getCurrencyString(result.Value.Saldo));
            });
        },
        imprimirPressed: function () { hub().printSaldoCaixa(); }
    };

    // the money readers opened as a test (what they take is not counted in the register's close)
    q.HandleTesteMoneyReaderPath = {
        renderMoneyReaderPage: function () { render("#quiosque-teste-moneyreader-container", "#quiosque-teste-moneyreader-content-template"); }
    };
})(jQuery, quabelor.quiosque);
