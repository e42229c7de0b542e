// Stand-in for the client part of Kendo UI for ASP.NET MVC (kendo.aspnetmvc.min.js, not served here). Own code with what
// the stand-in's builders (Grid.cs) write on top of Kendo UI core: the "aspnetmvc-ajax" data source (a read sends the page,
// page size and sort as "Field-asc~Other-desc", with the values of the read's data handler; the answer is
// ToDataSourceResult's { Data, Total, Errors }) and a plain grid (Kendo UI core has none): a table of the columns (their
// field or template), sorted by a header's click, paged by Kendo's pager, its rows selected by a click; what the pages
// call of it: dataSource, element, tbody, select(), dataItem(row), clearSelection(), refresh(); events change and dataBound.
(function ($, kendo) {
    var data = kendo.data;

    data.transports["aspnetmvc-ajax"] = data.RemoteTransport.extend({
        init: function (options) {
            data.RemoteTransport.fn.init.call(this, $.extend(true, {}, options, {
                read: { dataType: "json", cache: false },
                parameterMap: function (values) {
                    var result = {};
                    $.each(values, function (key, value) {
                        if (key === "sort") result.sort = $.map(value || [], function (s) { return s.field + "-" + s.dir; }).join("~");
                        else if ($.inArray(key, ["filter", "group", "aggregate", "take", "skip"]) < 0) result[key] = value;
                    });
                    return result;
                }
            }));
        }
    });
    data.schemas["aspnetmvc-ajax"] = { data: "Data", total: "Total", errors: "Errors" };

    function text(value) {
        return value === null || value === undefined ? "" : kendo.htmlEncode(String(value));
    }

    var Grid = kendo.ui.Widget.extend({
        init: function (element, options) {
            var that = this;
            kendo.ui.Widget.fn.init.call(that, element, options);
            options = that.options;
            that.columns = $.grep(options.columns || [], function (c) { return !c.hidden; });
            var head = $.map(that.columns, function (c) {
                return '<th class="k-header" data-field="' + text(c.field) + '" data-title="' + text(c.title) + '"' + (c.width ? ' style="width:' + text(c.width) + '"' : "")
                    + '><a class="k-link">' + text(c.title) + "</a></th>";
            }).join("");
            that.element.addClass("k-grid k-widget");
            that.table = $('<table role="grid"><thead><tr>' + head + "</tr></thead><tbody></tbody></table>");
            that.content = $('<div class="k-grid-content"></div>').append(that.table).appendTo(that.element);
            if (options.height) that.content.css({ height: options.height, overflowY: "auto" });
            that.tbody = that.table.children("tbody");
            that.cells = $.map(that.columns, function (c) {
                var attributes = $.map(c.attributes || {}, function (value, name) { return " " + name + '="' + text(value) + '"'; }).join("");
                var template = c.template ? kendo.template(c.template) : function (item) { return text(item[c.field]); };
                return function (item) { return "<td" + attributes + ">" + template(item) + "</td>"; };
            });
            that.dataSource = data.DataSource.create(options.dataSource || {});
            that.dataSource.bind("change", $.proxy(that.refresh, that));
            if (options.pageable)
                that.pager = $('<div class="k-pager-wrap k-grid-pager"></div>').appendTo(that.element)
                    .kendoPager($.extend({ dataSource: that.dataSource }, $.isPlainObject(options.pageable) ? options.pageable : {})).data("kendoPager");
            if (options.sortable)
                that.table.on("click", "th[data-field]", function () {
                    var field = $(this).attr("data-field"), current = $.grep(that.dataSource.sort() || [], function (s) { return s.field === field; })[0];
                    that.dataSource.sort({ field: field, dir: current && current.dir === "asc" ? "desc" : "asc" });
                });
            if (options.selectable)
                that.tbody.on("click", "tr", function (e) {
                    if (!(options.selectable.indexOf("multiple") >= 0 && (e.ctrlKey || e.metaKey))) that.clearSelection();
                    $(this).toggleClass("k-state-selected", true);
                    that.trigger("change");
                });
            if (options.autoBind !== false) that.dataSource.fetch();
        },

        options: { name: "Grid", columns: [], autoBind: true, pageable: false, sortable: false, selectable: false, height: null },

        events: ["change", "dataBound"],

        refresh: function () {
            var that = this;
            that.tbody.html($.map(that.dataSource.view(), function (item, i) {
                return '<tr data-uid="' + item.uid + '"' + (i % 2 ? ' class="k-alt"' : "") + ">" + $.map(that.cells, function (cell) { return cell(item); }).join("") + "</tr>";
            }).join(""));
            that.trigger("dataBound");
        },

        select: function (rows) {
            if (rows === undefined) return this.tbody.children(".k-state-selected");
            $(rows).addClass("k-state-selected");
        },

        clearSelection: function () {
            this.tbody.children(".k-state-selected").removeClass("k-state-selected");
        },

        dataItem: function (row) {
            return this.dataSource.getByUid($(row).attr("data-uid"));
        }
    });

    kendo.ui.plugin(Grid);
})(jQuery, kendo);
