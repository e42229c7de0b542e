// Kendo list views of the site's pages.
var quabelor = quabelor || {};
quabelor.kendo = quabelor.kendo || {};

// an empty list view shows the message
quabelor.kendo.kListView_SetEmptyMessage = function (listView, message) {
    if (listView && listView.dataSource.total() === 0) listView.element.html($('<div class="k-listview-empty"></div>').text(message));
};
