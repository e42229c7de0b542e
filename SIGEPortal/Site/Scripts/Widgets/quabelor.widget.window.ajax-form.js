// Windows (Kendo UI windows) whose content is HTML, a page's client template, or a partial view of the site.
quabelor.widget = quabelor.widget || {};

(function ($) {
    // one window per windowId, centred and open; closing it removes it. source: { html } or { url }
    function openWindow(options, source) {
        var id = options.windowId || "quabelor-window";
        $("#" + id).each(function () {
            var old = $(this).data("kendoWindow");
            if (old) old.destroy(); else $(this).remove();
        });
        var $element = $("<div></div>").attr("id", id).appendTo("body");
        if (source.html) $element.html(source.html);
        var win = $element.kendoWindow({
            title: options.windowTitle || "",
            width: options.width || options.Width,
            minWidth: options.minWidth,
            maxWidth: options.maxWidth,
            modal: options.modal !== false,
            content: source.url ? { url: source.url, data: options.routeData } : undefined,
            iframe: false,
            deactivate: function () { this.destroy(); }
        }).data("kendoWindow");
        win.center().open();
        return win;
    }

    // content: HTML, or formContentTemplateId: the id of a client (Kendo) template of the page
    quabelor.widget.showWindowAjaxForm = function (options) {
        var html = options.content || (options.formContentTemplateId ? kendo.template($("#" + options.formContentTemplateId).html())({}) : "");
        return openWindow(options, { html: html });
    };

    // the partial view of controller/action (with options.routeData)
    quabelor.widget.showWindowAjaxPartialView = function (options) {
        return openWindow(options, { url: quabelor.siteRoot() + "/" + options.controller + "/" + options.action });
    };
})(jQuery);
