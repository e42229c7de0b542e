// A week's timetable by touch (Html.Micro().SchedulerTouch): the events a server action reads (start, end ...), day by day
// from Monday to Friday of the week of the date, each in the event's client template under the day's header template.
quabelor.widget = quabelor.widget || {};

quabelor.widget.schedulerTouch = function (element, options) {
    var $element = $(element);
    var dataSource = quabelor.kendo.dataSource({ read: options.read, data: options.data, pageSize: 500, serverOperation: false });
    var eventTemplate = kendo.template($("#" + options.eventTemplate).html());
    var headerTemplate = kendo.template($("#" + options.dateHeaderTemplate).html());
    var monday = moment(options.date).startOf("isoWeek");
    function refresh() {
        $element.empty();
        for (var d = 0; d < 5; d++) {
            var day = monday.clone().add(d, "days");
            var $day = $('<div class="scheduler-touch-day"></div>').append(headerTemplate({ date: day.toDate() })).appendTo($element);
            var events = $.grep(dataSource.data(), function (e) { return moment(e.start).isSame(day, "day"); });
            events.sort(function (a, b) { return a.start - b.start; });
            $.each(events, function (i, e) { $day.append(eventTemplate(e)); });
        }
    }
    dataSource.bind("change", refresh);
    $element.data("schedulerTouch", { dataSource: dataSource, refresh: function () { return dataSource.read(); } });
    refresh();
};
