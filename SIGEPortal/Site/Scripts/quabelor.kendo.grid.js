// What Kendo UI core lacks of Kendo UI for ASP.NET MVC's client: the data source type "aspnetmvc-ajax" (a controller
// action read by POST with "page", "pageSize", "sort" as "Field-asc~Other-desc" and "filter" as "Field~op~value", the
// answer's Data and Total), and a plain grid widget (data("kendoGrid")) over a Kendo data source: a table of the columns
// (a field's text, or its Kendo template) or of the row template, a pager, row selection, sorting by a column's title.
// A bundle may load it before Kendo: then it waits for the page to be loaded (before the widgets' own scripts run).
var quabelor = quabelor || {};

(function ($) {
    function regista(kendo) {
        var data = kendo.data, ui = kendo.ui;

        function valor(value) {
            if (value instanceof Date) return "datetime'" + kendo.toString(value, "yyyy-MM-ddTHH:mm:ss") + "'";
            if (typeof value === "string") return "'" + value.replace(/'/g, "''") + "'";
            return String(value);
        }

        function filtro(filter) {
            if (!filter) return "";
            if (filter.filters) {
                var partes = $.map(filter.filters, function (f) { var t = filtro(f); return t ? (f.filters ? "(" + t + ")" : t) : null; });
                return partes.join("~" + (filter.logic || "and") + "~");
            }
            return filter.field + "~" + filter.operator + "~" + valor(filter.value);
        }

        data.transports["aspnetmvc-ajax"] = data.RemoteTransport.extend({
            // RemoteTransport's init sets the instance's parameterMap from the options: this type's is handed to it there
            init: function (options) {
                data.RemoteTransport.fn.init.call(this, $.extend(true, { parameterMap: this.parameterMap }, options, { read: { type: "POST", dataType: "json" } }));
            },
            parameterMap: function (options) {
                var result = {};
                $.each(options || {}, function (key, value) {
                    if (key === "take" || key === "skip") return;
                    if (key === "sort") result.sort = $.map(value || [], function (s) { return s.field + "-" + s.dir; }).join("~");
                    else if (key === "filter") result.filter = filtro(value);
                    else result[key] = value instanceof Date ? kendo.toString(value, "yyyy-MM-ddTHH:mm:ss") : value;
                });
                return result;
            }
        });
        data.schemas["aspnetmvc-ajax"] = { data: "Data", total: "Total", errors: "Errors" };

        var Grid = ui.Widget.extend({
            init: function (element, options) {
                var that = this;
                ui.Widget.fn.init.call(that, element, options);
                options = that.options;
                that.element.addClass("k-grid k-widget");
                that.table = $('<table role="grid"><thead class="k-grid-header"><tr></tr></thead><tbody></tbody></table>').appendTo(that.element);
                that.tbody = that.table.children("tbody");
                that._cabecalho();
                if (options.height) $('<div class="k-grid-content"></div>').css({ height: options.height, overflow: "auto" }).append(that.table).appendTo(that.element);
                that._rowTemplate = options.rowTemplate ? kendo.template(options.rowTemplate) : null;
                that.dataSource = data.DataSource.create(options.dataSource);
                that.dataSource.bind("change", function () { that.refresh(); });
                if (options.pageable) {
                    that.pager = new ui.Pager($('<div class="k-pager-wrap k-grid-pager"></div>').appendTo(that.element),
                        $.extend({}, options.pageable === true ? {} : options.pageable, { dataSource: that.dataSource }));
                }
                that.tbody.on("click", "tr", function (e) { that._escolhe($(this), e.ctrlKey || String(options.selectable).indexOf("multiple") >= 0); });
                // a command button runs its function (by name) with the grid as this and the button as e.currentTarget
                that.tbody.on("click", ".k-grid-command", function (e) {
                    var command = that.options.columns[$(this).closest("td").index()].command[$(this).data("command")];
                    var handler = $.isFunction(command.click) ? command.click : kendo.getter(command.click)(window);
                    e.stopPropagation();
                    if ($.isFunction(handler)) handler.call(that, $.extend(e, { currentTarget: this }));
                });
                if (options.autoBind) that.dataSource.fetch();
            },

            options: { name: "Grid", columns: [], autoBind: true, selectable: false, sortable: false, pageable: false, rowTemplate: null, height: null },

            events: ["change", "dataBound"],

            _cabecalho: function () {
                var that = this, $tr = that.table.find("thead tr");
                $.each(that.options.columns, function (i, column) {
                    var $th = $('<th class="k-header"></th>').text(column.title === undefined ? column.field || "" : column.title).appendTo($tr);
                    if (column.width) $th.css("width", column.width);
                    if (that.options.sortable && column.field && column.sortable !== false) {
                        $th.addClass("k-link").css("cursor", "pointer").on("click", function () {
                            var atual = (that.dataSource.sort() || [])[0];
                            var dir = atual && atual.field === column.field && atual.dir === "asc" ? "desc" : "asc";
                            that.dataSource.sort({ field: column.field, dir: dir });
                        });
                    }
                });
            },

            _celula: function (column, item) {
                if (column.command) return $.map(column.command, function (command, i) {
                    return '<button type="button" class="k-button k-grid-command k-grid-' + command.name + '" data-command="' + i + '">' + kendo.htmlEncode(command.text || command.name) + "</button>";
                }).join("");
                if (column.template) return kendo.template(column.template)(item);
                var value = column.field ? item.get(column.field) : "";
                if (typeof value === "string" && value.indexOf("/Date(") === 0) value = kendo.parseDate(value); // (an action's JSON date)
                if (value === null || value === undefined) return "";
                return kendo.htmlEncode(column.format ? kendo.format(column.format, value) : kendo.toString(value));
            },

            refresh: function () {
                var that = this, html = "";
                $.each(that.dataSource.view(), function (i, item) {
                    if (that._rowTemplate) { html += that._rowTemplate(item); return; }
                    html += '<tr data-uid="' + item.uid + '"' + (i % 2 ? ' class="k-alt"' : "") + ">" +
                        $.map(that.options.columns, function (c) {
                            var atributos = $.map(c.attributes || {}, function (value, name) { return " " + name + '="' + kendo.htmlEncode(value) + '"'; }).join("");
                            return "<td" + atributos + ">" + that._celula(c, item) + "</td>";
                        }).join("") + "</tr>";
                });
                that.tbody.html(html);
                that.tbody.children("tr").each(function (i) {
                    if (!$(this).attr("data-uid")) $(this).attr("data-uid", that.dataSource.view()[i].uid);
                });
                that.trigger("dataBound");
            },

            _escolhe: function ($tr, acumula) {
                if (!this.options.selectable) return;
                if (!acumula) this.tbody.children(".k-state-selected").removeClass("k-state-selected");
                $tr.toggleClass("k-state-selected", acumula ? !$tr.hasClass("k-state-selected") : true);
                this.trigger("change");
            },

            // the selected rows; with rows, selects them
            select: function (rows) {
                if (rows === undefined) return this.tbody.children(".k-state-selected");
                $(rows).addClass("k-state-selected");
                this.trigger("change");
            },

            clearSelection: function () {
                this.tbody.children(".k-state-selected").removeClass("k-state-selected");
                this.trigger("change");
            },

            dataItem: function (row) {
                return this.dataSource.getByUid($(row).attr("data-uid"));
            },

            items: function () {
                return this.tbody.children("tr");
            }
        });

        ui.plugin(Grid);
    }

    if (window.kendo) regista(window.kendo);
    else $(function () { regista(window.kendo); });
})(jQuery);

// The search grids of the applications' forms (a Kendo grid of the server's rows and a hidden field that takes the IDs of
// the rows chosen): quabelor.GridProcuraGenerica(gridSelector, hiddenSelector, filters), whose members the grid's
// toolbar and events name: filterApply (the read's values: each filter a selector, whose element's value is sent, or a
// value), filterChange (reads again), updateId (the chosen rows' IDs, comma-separated, into the hidden field) and
// onGridDataBound (the rows read anew: none is chosen).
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
