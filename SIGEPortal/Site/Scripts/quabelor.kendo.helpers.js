// Kendo UI helpers of the site's pages.
quabelor.kendo = quabelor.kendo || {};

// the client template (its selector) rendered into the container (a view model binds it when given); the container
quabelor.kendo.renderAndBindTemplate = function (container, templateSelector, viewModel) {
    var $container = $(container).html(kendo.template($(templateSelector).html())(viewModel || {}));
    if (viewModel) kendo.bind($container, viewModel);
    return $container;
};

// A data source of a server action answering Kendo's DataSourceResult ({ Data, Total, Errors }), as [DataSourceRequest]
// binds it (page, pageSize, sort "Field-dir~..."); options: read (URL), type (verb), data (the name of the page's function
// that gives more parameters), pageSize, id, sort, serverOperation. Dates (/Date(...)/) are read as dates.
quabelor.kendo.dataSource = function (options) {
    function dates(item) {
        $.each(item, function (key, value) {
            if (typeof value === "string" && value.indexOf("/Date(") === 0) item[key] = kendo.parseDate(value);
        });
        return item;
    }
    var remote = options.serverOperation !== false;
    return new kendo.data.DataSource({
        transport: {
            read: { url: options.read, type: options.type || "POST", dataType: "json", cache: false },
            parameterMap: function (data) {
                var parameters = { page: data.page, pageSize: data.pageSize };
                if (data.sort && data.sort.length)
                    parameters.sort = $.map(data.sort, function (s) { return s.field + "-" + s.dir; }).join("~");
                var extra = options.data ? kendo.getter(options.data)(window) : null;
                return $.extend(parameters, $.isFunction(extra) ? extra() : {});
            }
        },
        schema: {
            data: function (response) { return $.map(response.Data || [], dates); },
            total: "Total",
            errors: "Errors",
            model: { id: options.id }
        },
        error: function (e) { if (e.errors) quabelor.showAlertError([].concat(e.errors).join("<br/>")); },
        serverPaging: remote,
        serverSorting: remote,
        pageSize: options.pageSize,
        sort: options.sort || undefined
    });
};

// the buttons of Html.Micro().ButtonList run the page's function they name
$(document).on("click", ".quabelor-button-list-item", function (e) {
    var handler = kendo.getter($(this).data("handler"))(window);
    if ($.isFunction(handler)) handler.call(this, e);
});

// Html.Micro().GridTouch: the site's grid (kendoGrid) over the read its options name
quabelor.widget = quabelor.widget || {};
quabelor.widget.gridTouch = function (element, options) {
    var source = options.dataSource;
    return $(element).kendoGrid($.extend({}, options, { dataSource: source && source.read ? quabelor.kendo.dataSource(source) : source })).data("kendoGrid");
};
