// The menu booking page's jQuery plugin (MenuMeals/Index): the week's menus (urlLoad: LoadMenuMeals) by day and kind, each item
// drawn with the page's template (itemTemplateId); a click chooses an item (one of each kind a day, not of a meal consumed) and
// the submit button saves the days changed (urlSave: SaveMeals). Methods: "loadCurrentWeek", also as .data("quabelorMenuMeals")
// .loadCurrentWeek() of the element or of its days' box (#menu-meals-main-container, which the kiosk's template calls).
(function ($) {
    var ordem = [2, 1, 6, 3, 7], nomes = { 2: "Sopa", 1: "Prato", 6: "Salada", 3: "Sobremesa", 7: "Bebida" }; // MenuComponenteTipos

    function dia(valor) { return kendo.toString(kendo.parseDate(valor), "yyyy-MM-dd"); }

    function desenhar($this) {
        var s = $this.data("menuMeals"), template = kendo.template($("#" + s.options.itemTemplateId).html()), caixa = $this.find(".menu-meals-days").empty();
        $this.find("[data-calendar-nav=label]").text(s.semana.format("DD/MM") + " - " + s.semana.clone().add(6, "d").format("DD/MM/YYYY"));
        var dias = [];
        $.each(s.itens, function (i, item) { if ($.inArray(dia(item.Data), dias) < 0) dias.push(dia(item.Data)); });
        if (!dias.length) caixa.text("Sem ementas nesta semana.");
        $.each(dias.sort(), function (d, nome) {
            var coluna = $("<div class='menu-meals-day'></div>").append($("<h4></h4>").text(moment(nome, "YYYY-MM-DD").format("dddd DD/MM"))).appendTo(caixa);
            $.each(ordem, function (t, tipo) {
                $.each(s.itens, function (i, item) {
                    if (item.Tipo !== tipo || dia(item.Data) !== nome) return;
                    var dados = $.extend({}, item, { ColunaClasse: item.ColunaClasse || "", descricaoPrato: nomes[tipo] || "",
                                                     statusClass: (item.Selected ? "selected" : "") + (item.Consumida > 0 ? " consumed" : "") });
                    $("<div class='menu-meals-cell'></div>").attr("data-indice", i).html(template(dados)).appendTo(coluna);
                });
            });
        });
    }

    function carregar($this) {
        var s = $this.data("menuMeals");
        $.getJSON(s.options.urlLoad, { targetDate: s.semana.format("YYYY-MM-DD"), readOnly: s.options.isReadOnly }, function (itens) {
            s.itens = itens;
            s.mudados = {};
            desenhar($this);
        });
    }

    function escolher($this, indice) {
        var s = $this.data("menuMeals"), item = s.itens[indice];
        if (s.options.isReadOnly || item.Consumida > 0) return;
        var escolhido = !item.Selected;
        $.each(s.itens, function (i, outro) { if (outro.Tipo === item.Tipo && dia(outro.Data) === dia(item.Data)) outro.Selected = false; });
        item.Selected = escolhido;
        s.mudados[dia(item.Data)] = true;
        desenhar($this);
    }

    function gravar($this) {
        var s = $this.data("menuMeals");
        var lista = $.map($.grep(s.itens, function (item) { return s.mudados[dia(item.Data)]; }), function (item) {
            return { ID: item.ID, ProdutoID: item.ProdutoID, Tipo: item.Tipo, Data: dia(item.Data), Selected: item.Selected };
        });
        if (!lista.length) return quabelor.showAlertInfo("Nada a gravar.");
        quabelor.ajax(s.options.urlSave, quabelor.ajax.lista("lista", lista), function () {
            quabelor.showAlertSuccess("Refeições gravadas.");
            carregar($this);
        });
    }

    var methods = {
        init: function (options) {
            return this.each(function () {
                var $this = $(this);
                $this.data("menuMeals", { options: options, semana: moment().startOf("isoWeek"), itens: [], mudados: {} });
                $this.find(".menu-meals-days").addBack().data("quabelorMenuMeals", { loadCurrentWeek: function () { return methods.loadCurrentWeek.apply($this); } });
                $this.find("[data-calendar-nav]").on("click", function () {
                    var passo = $(this).data("calendar-nav") === "prev" ? -7 : $(this).data("calendar-nav") === "next" ? 7 : 0;
                    if (!passo) return;
                    $this.data("menuMeals").semana.add(passo, "d");
                    carregar($this);
                });
                $this.find(".submit-button").on("click", function () { gravar($this); });
                $this.on("click", ".menu-meals-cell", function () { escolher($this, $(this).data("indice")); });
            });
        },
        loadCurrentWeek: function () {
            return this.each(function () {
                $(this).data("menuMeals").semana = moment().startOf("isoWeek");
                carregar($(this));
            });
        }
    };

    $.fn.menuMeals = function (method) {
        if (methods[method]) return methods[method].apply(this, Array.prototype.slice.call(arguments, 1));
        return methods.init.apply(this, arguments);
    };
})(jQuery);
