// A week's timetable by touch (Html.Micro().SchedulerTouch): the events a server action reads (Start, End ...), day by day
// from Monday to Friday of the week of the date, each in the event's client template under the day's header template.
quabelor.widget = quabelor.widget || {};

quabelor.widget.schedulerTouch = function (element, options) {
    var $element = $(element);
    var dataSource = quabelor.kendo.dataSource({ read: options.read, data: options.data, pageSize: 500, serverOperation: false });
    var eventTemplate = kendo.template($("#" + options.eventTemplate).html());
    var headerTemplate = kendo.template($("#" + options.dateHeaderTemplate).html());
    var monday = moment(options.date).startOf("isoWeek");
    // the action's event (Start, End, Description; a weekly one, RecurrenceRule, on Start's weekday until its UNTIL) on the day,
    // with the fields the templates read (start, end, description); null when it is not on that day
    function occurrence(e, day) {
        var start = moment(kendo.parseDate(e.Start)), end = moment(kendo.parseDate(e.End));
        var until = /UNTIL=(\d{8})/.exec(e.RecurrenceRule || "");
        var on = e.RecurrenceRule ? start.isoWeekday() === day.isoWeekday() && !day.isBefore(start, "day") && !(until && day.isAfter(moment(until[1], "YYYYMMDD"), "day"))
            : start.isSame(day, "day");
        var shift = day.diff(start.clone().startOf("day"), "days");
        return on ? $.extend({}, e, { start: start.add(shift, "days").toDate(), end: end.add(shift, "days").toDate(), description: e.Description }) : null;
    }
    function refresh() {
        $element.empty();
        for (var d = 0; d < 5; d++) {
            var day = monday.clone().add(d, "days");
            var $day = $('<div class="scheduler-touch-day"></div>').append(headerTemplate({ date: day.toDate() })).appendTo($element);
            var events = $.map(dataSource.data().toJSON(), function (e) { return occurrence(e, day); });
            events.sort(function (a, b) { return a.start - b.start; });
            $.each(events, function (i, e) { $day.append(eventTemplate(e)); });
        }
    }
    dataSource.bind("change", refresh);
    $element.data("schedulerTouch", { dataSource: dataSource, refresh: function () { return dataSource.read(); } });
    refresh();
};
