// The gatehouse's client (the bundle quabelor-porteiro): the search grids (quabelor.GridProcuraGenerica) and the wizards
// of its left menu panel (quabelor.Wizard*): each takes the user (or the row) chosen in its grid, asks its action for the
// data the next step shows, and, once its form is answered, puts the access in the screen's feed.
var quabelor = quabelor || {};

(function ($) {
    quabelor.grids = quabelor.grids || {};

    // a search grid (its selector): the row chosen (its idField, and the extra fields to other inputs) goes to the input
    // selected; filters maps each read parameter to the input (a Kendo list or auto-complete, or a plain one) that gives it
    quabelor.GridProcuraGenerica = function (grid) { if (grid) this.init.apply(this, arguments); };

    quabelor.GridProcuraGenerica.prototype.init = function (grid, selected, filters, idField, extras) {
        var that = this;
        that.grid = grid;
        that.updateId = function () {
            var g = $(grid).data("kendoGrid"), item = g && g.dataItem(g.select());
            $(selected).val(item ? item[idField || "ID"] : "").trigger("change");
            $.each(extras || {}, function (field, input) { $(input).val(item ? item[field] : ""); });
        };
        that.filterApply = function () {
            var valores = {};
            $.each(filters || {}, function (parametro, input) {
                var $input = $(input), widget = $input.data("kendoDropDownList") || $input.data("kendoAutoComplete");
                valores[parametro] = widget ? widget.value() : $input.val();
            });
            that.lidos = JSON.stringify(valores);
            return valores;
        };
        // reads again when the filters' values are not those of the last read (a search box's blur leaves them as they were)
        that.filterChange = function () {
            var g = $(grid).data("kendoGrid"), lidos = that.lidos;
            if (g && JSON.stringify(that.filterApply()) !== lidos) g.dataSource.read();
        };
        that.onGridDataBound = function () { };
        quabelor.grids[grid.replace("#", "")] = that;
        return that;
    };

    // a names lookup (auto-complete): the item chosen's ID goes to the input selected; the text typed is the read's "text"
    quabelor.GridProcuraGenerica.lookupSelect = function (selected) {
        return function (e) { var item = this.dataItem(e.item); $(selected).val(item ? item.ID : ""); };
    };

    quabelor.GridProcuraGenerica.lookupText = function (input) {
        return function () { return { text: $(input).val() }; };
    };

    // each field of an answer into the wizard form's field of its name (a checkbox's state; a date as the form shows it)
    function preenche(valores) {
        var $form = $("#mio-wizard-form");
        $.each(valores || {}, function (campo, valor) {
            if (typeof valor === "boolean") $form.find(":checkbox[name='" + campo + "']").prop("checked", valor);
            else $form.find("[name='" + campo + "']").val(/^\/Date\(/.test(valor) ? kendo.toString(kendo.parseDate(valor), campo === "Time" ? "dd/MM/yyyy HH:mm" : "dd/MM/yyyy") : valor);
        });
        return $form;
    }

    function mostra(resultado) {
        if (resultado.Ok) quabelor.showAlertSuccess(resultado.Message || "OK");
        else quabelor.showAlertError(resultado.Message);
    }

    // a wizard over a user chosen in its grid ($grid or #users-grid) into its user field ($fieldUser or #WizardUserId)
    function WizardUtilizador() { }

    WizardUtilizador.prototype.init = function (options) {
        this.options = options || {};
        return this;
    };

    WizardUtilizador.prototype.selecionado = function () {
        var $grid = $("#users-grid"), g = $grid.data("kendoGrid");
        return g ? g.dataItem(g.select()) : null;
    };

    WizardUtilizador.prototype.setSelectedUser = function () {
        var item = this.selecionado(), $campo = $(this.options.$fieldUser || "#WizardUserId");
        if (item) $campo.val(item.ID);
        return $campo.val();
    };

    // the chosen user's data (the wizard's info action), with the extra values
    WizardUtilizador.prototype.info = function (extra) {
        var item = this.selecionado();
        var dados = $.extend({ uid: this.setSelectedUser(), card: item ? (item.NumCartao || item.CardNumber) : null }, extra);
        return $.ajax({ url: this.options.ajaxUrl, data: dados, cache: false });
    };

    // the chosen user's accesses (the step _GenericWizardStepHistoricoAcessosByUtilizador)
    WizardUtilizador.prototype.gridAcessosByUtilizadorUpdate = function () {
        var g = $("#gridHistoricoAcessosByUtilizador").data("kendoGrid");
        if (g) g.dataSource.read();
        return true;
    };

    function especializa(nome, metodos) {
        var Tipo = function () { };
        Tipo.prototype = new WizardUtilizador();
        $.extend(Tipo.prototype, metodos);
        quabelor[nome] = Tipo;
        return Tipo;
    }

    // the manual entry: Entrada/Saida ask the rule check's answer for the user, which the second step shows
    especializa("WizardEntradaManual", {
        sentido: function (botao) {
            var that = this;
            $(that.options.$direction || "#direction-entrada-manual-wizard-step").val(botao.attr.value);
            return that.info({ direction: botao.attr.value }).then(function (info) {
                $("#CardNumber").val(info.CardNumber);
                $("#entrada-manual-nome").text(info.Name);
                $("#entrada-manual-cartao").text(info.CardNumber);
                $("#entrada-manual-bi").text(info.BI);
                $("#entrada-manual-tipo").text(info.Tipo || "");
                $("#entrada-manual-turmas").text(info.Turmas || "");
                $("#entrada-manual-regras").text(info.Regras || "");
                $("#entrada-manual-resultado").text(info.AccessResult || "");
                if (info.ImageURL) $("#entrada-manual-foto").attr("src", info.ImageURL);
                return true;
            });
        },
        accessButtonEntrada: function () { return this.sentido(this.options.buttonEntrada); },
        accessButtonSaida: function () { return this.sentido(this.options.buttonSaida); },
        accessDetails: function () { return true; }
    });

    // the card replacement: the user's card, then the card lent in its place
    especializa("WizardSubstituirCartao", {
        accessButtonSubstituir: function () {
            return this.info().then(function (info) {
                $("#CardNumber").val(info.CardNumber);
                $("#substituir-cartao-atual").text(info.CardNumber);
                $("#substituir-cartao-nome").text(info.Name);
                $("#substituir-cartao-validade").text(kendo.toString(kendo.parseDate(info.ValidDate), "dd-MM-yyyy") || "");
                return true;
            });
        }
    });

    // the accesses consult and the timetable: the user's accesses
    especializa("WizardConsultaDeAcessos", {
        accessDetails: function () { this.setSelectedUser(); return this.gridAcessosByUtilizadorUpdate(); }
    });
    especializa("WizardConsultarHorario", { schedulerUpdate: function () { this.setSelectedUser(); return true; } });
    // the accesses' history: the access (AcessoID) and its user (ID) chosen in the list fill step 2's fields of their names
    especializa("WizardHistoricoDeAcessos", {
        updateUserInfo: function (id, acessoID) {
            return $.ajax({ url: this.options.ajaxUrl, data: { ID: id, AcessoID: acessoID }, cache: false }).then(function (r) {
                preenche(r.Value).find(".user-photo-container").html($("<img/>").attr("src", r.Value && r.Value.ImageURL || quabelor.siteRoot() + "/Content/images/utilizador_foto_desconhecido_padding.svg"));
                return true;
            });
        },
        schedulerUpdate: function () { return true; }
    });
    // the alerts' history: one step only, nothing to fill
    especializa("WizardHistoricoAlertas", { updateUserInfo: function () { return true; } });

    // the meetings' form tells whether the class director was told with these toasts: the page's messages
    quabelor.widget = quabelor.widget || {};
    quabelor.widget.showToastSuccess = quabelor.showAlertSuccess;
    quabelor.widget.showToastError = quabelor.showAlertError;

    // the meetings: the meeting chosen in its grid (its row, with the direction, sent to ajaxUrl fills step 2's fields), the
    // guardian in or out
    especializa("WizardReunioes", {
        setSelectedReuniao: function () {
            var item = this.selecionado();
            if (!item) return false;
            var dados = $.extend(item.toJSON(), { WizardReuniaoId: item.Id, Direction: $("#Direction").val() });
            return $.ajax({ url: this.options.ajaxUrl, type: "POST", data: dados, traditional: true }).then(function (r) { preenche(r); return true; });
        },
        sentido: function (valor) { $("#Direction").val(valor); return this.setSelectedReuniao(); },
        accessButtonEntrada: function () { return this.sentido(1); },
        accessButtonSaida: function () { return this.sentido(9); }
    });

    // the escorted exits: an escort with pupils (path 1, step 5) or a pupil with escorts (path 2, step 4), chosen in the
    // search grids or found by card (PesquisaCartao); the person's name, card and photo, and the grid of the other side
    // (read by the person's ID) fill the step
    var SaidaAcompanhada = especializa("WizardSaidaAcompanhada", {
        caminho: function (n) { $(this.options.$fieldSelectedPath || "#SelectedPath").val(n); return true; },
        pessoa: function (lado, nome, cartao, imagem, id) {
            var o = this.options, acompanhante = lado === "Acompanhante";
            $(o["$field" + lado] || "#WizardUser" + lado + "Id").val(id);
            $(o["$fieldNome" + lado + "Selecionado"]).text(nome || "");
            $(o["$fieldNumCartao" + lado + "Selecionado"]).text(cartao || "");
            $(o["$fieldFoto" + lado + "Selecionado"]).attr("src", imagem ? o.imageUrlBase + "/" + imagem : quabelor.siteRoot() + "/Content/images/utilizador_foto_desconhecido_padding.svg");
            var $grid = $(acompanhante ? "#grid-utilizadores-acompanhados-by-acompanhante" : "#grid-utilizadores-acompanhantes-by-acompanhado");
            var vazio = acompanhante ? o.emptyGridAcompanhadosByAcompanhanteMsg : o.emptyGridAcompanhantesByAcompanhadoMsg;
            return $.ajax({ url: acompanhante ? o.ajaxUrlAcompanhadosByAcompanhanteID : o.ajaxUrlAcompanhantesByAcompanhadoID, data: { id: id }, cache: false })
                .then(function (lista) {
                    var g = $grid.data("kendoGrid");
                    if (g) g.dataSource.data(lista || []);
                    if (!lista || !lista.length) quabelor.showAlertWarning($("<div/>").html(vazio || "").text());
                    return true;
                });
        },
        escolhido: function (grid, lado, caminho) {
            var g = $(grid).data("kendoGrid"), item = g && g.dataItem(g.select());
            if (!item) return false;
            this.caminho(caminho);
            return this.pessoa(lado, item.Nome, item.NumCartao, item.refImagemUtilizador, item.ID);
        },
        accessButtonAcompanhante: function () { return this.escolhido("#acompanhantes-grid", "Acompanhante", 1); },
        accessButtonAcompanhado: function () { return this.escolhido("#acompanhados-grid", "Acompanhado", 2); },
        pesquisado: function (lado, caminho, passo, nome, cartao, imagem, id) {
            this.caminho(caminho);
            return this.pessoa(lado, nome, cartao, imagem, id).then(function () { $("#mio-wizard-form").wizard("jump", passo, false); });
        },
        accessAcompanhantePesquisa: function (nome, cartao, imagem, id) { return this.pesquisado("Acompanhante", 1, 5, nome, cartao, imagem, id); },
        accessAcompanhadoPesquisa: function (nome, cartao, imagem, id) { return this.pesquisado("Acompanhado", 2, 4, nome, cartao, imagem, id); },
        isAcompanhantes: function () { return $(this.options.$fieldSelectedPath || "#SelectedPath").val() === "1"; }
    });

    // calls the pupils (or escorts) chosen; the workstations of their rooms show the calls
    SaidaAcompanhada.chamar = function (url, dados) {
        return $.ajax({ url: url, data: dados, type: "POST", traditional: true }).done(mostra);
    };
    quabelor.WizardSaidaAcompanhada.chamar = SaidaAcompanhada.chamar;

    // the early releases: a new one, the one chosen to change or to delete (WizardUltimoTempo/Del)
    especializa("WizardUltimoTempo", {
        novo: function () { $("#UltimoTempoID").val(0); return true; },
        edit: function () { return !!$("#UltimoTempoID").val(); },
        del: function () {
            var id = $("#UltimoTempoID").val();
            if (!id) return false;
            return $.post(quabelor.siteRoot() + "/Apps/WizardUltimoTempo/Del", { id: id }).then(function (r) {
                mostra(r);
                var g = $("#ultimo-tempo-grid").data("kendoGrid");
                if (g) g.dataSource.read();
                return false;
            });
        }
    });

    // the visitors: the path taken (in without or with a card, out, a card freed) into the form
    especializa("WizardVisitantes", {
        caminho: function (n) { $("#PathTaken, #visitor-path, #new-visitor-path").val(n); return true; },
        accessButtonEntrar: function (n) { return this.caminho(n); },
        accessButtonSair: function (n) { return this.caminho(n); },
        accessButtonLibertarCartao: function (n) { return this.caminho(n); },
        accessButtonExisting: function () {
            var id = $("#VisitorId").val();
            $("#visitor-id").val(id);
            return $.ajax({ url: this.options.ajaxUrl, data: { id: id }, cache: false }).then(function (v) {
                $("#visitante-existente-nome").text(v ? v.NomeCompleto : "");
                return true;
            });
        }
    });
})(jQuery);
