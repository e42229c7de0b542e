// The site's grid (Kendo UI core has none): the jQuery plugin kendoGrid that Html.Kendo().Grid and Html.Micro().GridTouch
// start. A table of the data source's rows (kendo.data.DataSource, or the options of quabelor.kendo.dataSource) in the
// columns given (field, title, width, format, template, hidden; or command buttons), sortable by its headers, rows
// selectable (change), a pager; dataBound after each drawing. select(), dataItem(row) and clearSelection() as Kendo's.
quabelor.widget = quabelor.widget || {};

(function ($, kendo) {
    var Widget = kendo.ui.Widget;

    function cell(column, item) {
        if (column.template) return kendo.template(column.template)(item);
        var value = item.get ? item.get(column.field) : item[column.field];
        if (value === null || value === undefined) return "";
        return kendo.htmlEncode(column.format ? kendo.format(column.format, value) : String(value));
    }

    var Grid = Widget.extend({
        init: function (element, options) {
            var that = this;
            Widget.fn.init.call(that, element, options);
            options = that.options;
            var source = options.dataSource;
            that.dataSource = source instanceof kendo.data.DataSource ? source
                : source && source.read ? quabelor.kendo.dataSource(source)
                : new kendo.data.DataSource({ data: (source && source.data) || [], pageSize: source && source.pageSize, schema: { model: { id: source && source.id } } });
            that.columns = $.grep(options.columns || [], function (c) { return !c.hidden; });
            var $table = $('<table class="k-grid-table"><thead><tr></tr></thead><tbody></tbody></table>');
            that.element.addClass("k-grid k-widget").empty().append($table);
            that.tbody = $table.children("tbody");
            $.each(that.columns, function (i, column) {
                var $th = $('<th class="k-header"></th>').text(column.title || column.field || "").appendTo($table.find("thead tr"));
                if (column.width) $th.css("width", column.width);
                if (options.sortable && column.field) $th.addClass("k-sortable").on("click", function () {
                    var current = (that.dataSource.sort() || [])[0];
                    var dir = current && current.field === column.field && current.dir === "asc" ? "desc" : "asc";
                    that.dataSource.sort({ field: column.field, dir: dir });
                });
            });
            if (options.pageable) $('<div class="k-pager-wrap k-grid-pager"></div>').appendTo(that.element)
                .kendoPager({ dataSource: that.dataSource, buttonCount: options.pageable.buttonCount || 5 });
            that.tbody.on("click", "tr", function () {
                if (!that.options.selectable) return;
                that.select(this);
                that.trigger("change");
            });
            that.tbody.on("click", ".k-grid-command", function (e) {
                var command = that.columns[$(this).data("column")].command[$(this).data("command")];
                var handler = $.isFunction(command.click) ? command.click : kendo.getter(command.click)(window);
                e.stopPropagation();
                if ($.isFunction(handler)) handler.call(that, $.extend(e, { currentTarget: this }));
            });
            that.dataSource.bind("change", function () { that.refresh(); });
            if (source && source.read && options.autoBind) that.dataSource.fetch();
            else that.refresh();
        },

        options: { name: "Grid", columns: [], pageable: false, sortable: false, selectable: false, autoBind: true },

        events: ["change", "dataBound"],

        refresh: function () {
            var that = this;
            var rows = $.map(that.dataSource.view(), function (item) {
                var cells = $.map(that.columns, function (column, c) {
                    if (column.command) return "<td>" + $.map(column.command, function (command, i) {
                        return '<button type="button" class="k-button k-grid-command k-grid-' + command.name + '" data-column="' + c + '" data-command="' + i + '">'
                            + kendo.htmlEncode(command.text || command.name) + "</button>";
                    }).join("") + "</td>";
                    return "<td>" + cell(column, item) + "</td>";
                });
                return '<tr data-uid="' + item.uid + '">' + cells.join("") + "</tr>";
            });
            that.tbody.html(rows.join(""));
            that.trigger("dataBound");
        },

        select: function (rows) {
            if (rows === undefined) return this.tbody.children(".k-state-selected");
            this.tbody.children().removeClass("k-state-selected");
            $(rows).addClass("k-state-selected");
        },

        clearSelection: function () {
            this.tbody.children().removeClass("k-state-selected");
        },

        dataItem: function (row) {
            return this.dataSource.getByUid($(row).data("uid")) || null;
        }
    });

    kendo.ui.plugin(Grid);

    // Html.Micro().GridTouch: the grid and the buttons of its list
    quabelor.widget.gridTouch = function (element, options) {
        return $(element).kendoGrid(options).data("kendoGrid");
    };
})(jQuery, kendo);
