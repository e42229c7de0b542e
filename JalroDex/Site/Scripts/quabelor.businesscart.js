// TakeAway's basket and amounts, in the users' portal and in the kiosk its host serves (whose page has the back office's base scripts).

// A page's basket of objects (TakeAway's): a click on [addToCartButtonSelector] adds the object of its handler attribute (JSON),
// on [removeFromCartButtonSelector] removes it; an object equal in fieldsToCompare adds its quantity to the one there. The items
// are kept in the cookie cookieName; each step calls the page's hooks (a before-hook that answers false stops it).
$.fn.businessCart = function (options) {
    var cart = { total: 0, items: [], functions: {} }, props = options.addToCartProperties || {}, qty = props.quantityField || "Quantity";
    var save = function () { document.cookie = options.cookieName + "=" + encodeURIComponent(JSON.stringify(cart.items)) + "; path=/"; };
    var objectOf = function (element) { return JSON.parse($(element).attr(options.dataObject.handler)); };
    var find = function (object) {
        return $.grep(cart.items, function (item) { return $.grep(props.fieldsToCompare || [], function (f) { return item[f] !== object[f]; }).length === 0; })[0];
    };
    cart.functions.clearCart = function () { cart.items = []; save(); };
    this.on("click", options.addToCartButtonSelector, function () {
        var object = objectOf(this), there = props.checkForDuplications ? find(object) : null;
        if (options.beforeAddToCart && options.beforeAddToCart(object) === false) return;
        if (there && props.addQuantityOnDuplications) {
            there[qty] = Number(there[qty]) + Number(object[qty]);
            if (options.afterChangeQuantity) options.afterChangeQuantity(there);
            if (options.afterAddToCartExistantItem) options.afterAddToCartExistantItem(there);
        } else {
            cart.items.push(object);
            if (options.afterAddToCart) options.afterAddToCart(object);
        }
        save();
    });
    this.on("click", options.removeFromCartButtonSelector, function () {
        var there = find(objectOf(this));
        if (!there) return;
        cart.items.splice($.inArray(there, cart.items), 1);
        save();
        if (options.afterRemoveFromCart) options.afterRemoveFromCart(there, Number(there.PricePerUnit) * Number(there[qty]));
    });
    if (options.onInit) options.onInit();
    return cart;
};

// An amount as the pages show it (with the currency's sign).
quabelor.helpers = quabelor.helpers || {};
quabelor.helpers.formatCurrency = function (value, sign) {
    return kendo.toString(Number(value), sign ? "c2" : "n2");
};
