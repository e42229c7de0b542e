// The applications' step-by-step forms ($.fn.wizard): the element's steps (.mio-wizard-step, data-step N) are shown one at
// a time, the first at the start; a button .mio-wizard-jump (or .caltevia-wizard-jump) goes to the step data-jump names
// (-1: back to the step before), after its data-call-function (a function's name, or a call), which may answer false to
// stay, and, with data-requires-validation, once the step's fields are valid. A step with data-partial-view-url loads it
// (?step=N) into its .partial-content when reached. $(form).wizard("jump", step, requireValidation) goes there from a
// page's script (to a step the form lacks: it stays).
(function ($) {
    function chama(codigo, botao) {
        if (!codigo) return true;
        if (codigo.indexOf("(") >= 0) return new Function("return " + codigo).call(botao);
        var alvo = window, partes = codigo.split(".");
        for (var i = 0; i < partes.length - 1; i++) alvo = alvo[partes[i]];
        return alvo[partes[partes.length - 1]].call(alvo, botao);
    }

    function Wizard($element) {
        this.$element = $element;
        this.historico = [];
        var that = this;
        $element.on("click", ".mio-wizard-jump, .caltevia-wizard-jump", function (e) {
            e.preventDefault();
            var $botao = $(this), destino = parseInt($botao.attr("data-jump"), 10);
            if ($botao.attr("data-requires-validation") === "true" && !that.valido()) return;
            $.when(chama($botao.attr("data-call-function"), this)).done(function (resultado) {
                if (resultado === false) return;
                if (destino < 0) that.volta(-destino); else that.vai(destino, true);
            });
        });
        this.vai(Math.min.apply(null, this.passos().map(function () { return parseInt($(this).attr("data-step"), 10); }).get()), false);
    }

    Wizard.prototype.passos = function () { return this.$element.find(".mio-wizard-step").addBack(".mio-wizard-step"); };

    Wizard.prototype.passo = function (n) { return this.passos().filter("[data-step='" + n + "']"); };

    Wizard.prototype.valido = function () {
        var $form = this.$element.is("form") ? this.$element : this.$element.find("form");
        if (!$form.length || !$form.validate) return true;
        var ok = true;
        this.passo(this.atual).find(":input").each(function () { if (!$form.validate().element(this)) ok = false; });
        return ok;
    };

    Wizard.prototype.vai = function (n, guarda) {
        if (guarda && this.atual !== undefined) this.historico.push(this.atual);
        this.atual = n;
        this.passos().removeClass("active").hide();
        var $passo = this.passo(n).addClass("active").show(), url = $passo.attr("data-partial-view-url");
        if (url && !$passo.data("carregado")) {
            $passo.data("carregado", true);
            $passo.find(".partial-content").first().load(quabelor.siteRoot() + "/" + url + "?step=" + n);
        }
        this.$element.trigger("wizard-step", n);
    };

    Wizard.prototype.volta = function (n) {
        var destino = this.atual;
        for (var i = 0; i < n && this.historico.length; i++) destino = this.historico.pop();
        this.vai(destino, false);
    };

    $.fn.wizard = function (comando, passo, requerValidacao) {
        return this.each(function () {
            var $this = $(this), wizard = $this.data("wizard");
            if (!wizard) $this.data("wizard", wizard = new Wizard($this));
            if (comando === "jump" && wizard.passo(passo).length && (!requerValidacao || wizard.valido())) wizard.vai(passo, true);
        });
    };
})(jQuery);
