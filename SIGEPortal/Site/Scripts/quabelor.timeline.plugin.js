// The live feed of a workstation's screen (gatehouse, canteen): each pass (a card read the hub sends as newAcess, or
// an access a form records) is put at the head of the page's list, newest first. A pass is written with the page's
// Kendo template (options.kendoTemplateId), or by the server: options.renderUrl answers a POST of the pass with its HTML.
var quabelor = quabelor || {};

(function ($) {
    var timeline = quabelor.timeline = quabelor.timeline || {};

    // the screen's settings that its forms read (e.g. ChamadaAcompanhaRegistaSaida)
    timeline.parameters = timeline.parameters || {};
    timeline.options = { list: "ul.approved", maxItems: 30 };

    // options: kendoTemplateId or renderUrl, list (the feed's selector), maxItems, newTimelineAccessCallback(pass)
    timeline.initTimelineHorizontal = function (options) {
        $.extend(timeline.options, options);
        if ($.connection && $.connection.hardwareHub) $.connection.hardwareHub.client.newAcess = timeline.newTimelinePass;
        return timeline.options;
    };

    function mostra(html, pass) {
        var $list = $(timeline.options.list).first();
        $list.prepend(html);
        $list.children().slice(timeline.options.maxItems).remove();
        if (timeline.options.newTimelineAccessCallback) timeline.options.newTimelineAccessCallback(pass);
    }

    timeline.newTimelinePass = function (pass) {
        pass = $.extend({ color: pass.granted ? "#27ae60" : "#c0392b" }, pass);
        if (timeline.options.renderUrl)
            return $.post(timeline.options.renderUrl, pass).done(function (html) { mostra(html, pass); });
        mostra(kendo.template($(timeline.options.kendoTemplateId).html())(pass), pass);
        return $.Deferred().resolve().promise();
    };
})(jQuery);
