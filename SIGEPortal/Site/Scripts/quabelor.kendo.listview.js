// Kendo list views of the site's pages.
var quabelor = quabelor || {};
quabelor.kendo = quabelor.kendo || {};

// an empty list view shows the message
quabelor.kendo.kListView_SetEmptyMessage = function (listView, message) {
    if (listView && listView.dataSource.total() === 0) listView.element.html($('<div class="k-listview-empty"></div>').text(message));
};

// Touch lists (Html.Micro().ListViewTouch): a Kendo UI list view of the items a server action reads (or of the page's own
// data when it names none), in the items' client template, selectable, with its pager.
quabelor.widget = quabelor.widget || {};

quabelor.widget.listViewTouch = function (container, options) {
    var dataSource = options.read
        ? quabelor.kendo.dataSource({ read: options.read, data: options.data, pageSize: options.pageSize, id: options.id })
        : new kendo.data.DataSource({ data: [], pageSize: options.pageSize, schema: { model: { id: options.id } } });
    var events = {};
    $.each(options.events || {}, function (name, handler) { events[name] = kendo.getter(handler)(window); });
    var $list = $(document.getElementById(options.listId)).attr("data-role", "listview");
    $list.kendoListView($.extend({
        dataSource: dataSource,
        template: kendo.template($("#" + options.template).html()),
        selectable: true,
        autoBind: !!options.read && options.autoBind !== false
    }, events));
    $('<div class="k-pager-wrap list-view-touch-pager"></div>').appendTo(container).kendoPager({ dataSource: dataSource, info: !!options.drawInfo, buttonCount: 3 });
    return $list.data("kendoListView");
};
