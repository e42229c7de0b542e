// The shopping basket of the touch screens (Html.Micro().ShoppingBasket): a grid of sale lines kept on the page
// (id, name, quantity, pricePerUnit, price, price2...), their total; a touched line loses one unit.
quabelor.widget = quabelor.widget || {};

quabelor.widget.shoppingBasket = function (container, options) {
    var $container = $(container);
    var dataSource = new kendo.data.DataSource({ data: [], pageSize: options.pageSize, schema: { model: { id: options.id } } });
    var grid = $(document.getElementById(options.gridId)).kendoGrid({ dataSource: dataSource, columns: options.columns, pageable: { buttonCount: 3 } }).data("kendoGrid");

    var basket = {
        dataSource: dataSource,
        // one unit more of the item (a product: id, name, pricePerUnit, price2PerUnit)
        add: function (item) {
            var line = dataSource.get(item.id);
            if (line) {
                line.set("quantity", line.quantity + 1);
                line.set("price", line.quantity * line.pricePerUnit);
                line.set("price2", line.quantity * (line.price2PerUnit || 0));
            } else dataSource.add($.extend({ quantity: 1, price: item.pricePerUnit, price2: item.price2PerUnit || 0 }, item));
        },
        // one unit less of the line
        remove: function (id) {
            var line = dataSource.get(id);
            if (!line) return;
            if (line.quantity > 1) {
                line.set("quantity", line.quantity - 1);
                line.set("price", line.quantity * line.pricePerUnit);
                line.set("price2", line.quantity * (line.price2PerUnit || 0));
            } else dataSource.remove(line);
        },
        clear: function () { dataSource.data([]); },
        items: function () { return dataSource.data().toJSON(); },
        getTotal: function () {
            var total = 0;
            $.each(dataSource.data(), function (i, line) { total += Number(line.price) || 0; });
            return Math.round(total * 100) / 100;
        }
    };
    dataSource.bind("change", function () { $container.find(".shopping-basket-total").text(quabelor.getCurrencyString(basket.getTotal())); });
    grid.bind("change", function () {
        var line = grid.dataItem(grid.select());
        if (line) basket.remove(line.id);
    });
    grid.options.selectable = true;
    $container.data("shoppingBasket", basket);
    return basket;
};
