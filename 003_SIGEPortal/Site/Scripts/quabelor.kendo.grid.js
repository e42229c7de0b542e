// The search grids of the applications' forms (a Kendo grid of the server's rows and a hidden field that takes the IDs of
// the rows chosen): quabelor.GridProcuraGenerica(gridSelector, hiddenSelector, filters), whose members the grid's
// toolbar and events name: filterApply (the read's values: each filter a selector, whose element's value is sent, or a
// value), filterChange (reads again), updateId (the chosen rows' IDs, comma-separated, into the hidden field) and
// onGridDataBound (the rows read anew: none is chosen).
var quabelor = quabelor || {};

quabelor.GridProcuraGenerica = function (gridSelector, hiddenSelector, filters) {
    var that = this;

    function grid() {
        return $(gridSelector).data("kendoGrid");
    }

    that.filterApply = function () {
        var values = {};
        $.each(filters || {}, function (name, value) {
            values[name] = typeof value === "string" && value.charAt(0) === "#" ? $(value).val() : value;
        });
        return values;
    };

    that.filterChange = function () {
        var g = grid();
        if (g) g.dataSource.read();
    };

    that.updateId = function () {
        var g = grid();
        $(hiddenSelector).val($.map(g.select(), function (row) { return g.dataItem(row).ID; }).join(",")).trigger("change");
    };

    that.onGridDataBound = function () {
        $(hiddenSelector).val("").trigger("change");
    };
};
