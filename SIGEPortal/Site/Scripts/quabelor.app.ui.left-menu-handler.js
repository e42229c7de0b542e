// The left menu of the applications' shells (the view _MenuModuleLeft: a Kendo panel bar, #left-menu-module) and the
// panel beside it (#left-menu-ajax-wrapper) where a menu entry loads its page: the entry's link is an unobtrusive AJAX
// link (data-ajax-update="#left-menu-ajax-container") whose success calls showMenuContentAjax, its failure
// showMenuContentAjaxOnError. The panel's close button and the Esc key call hideMenuContentAjax.

// The panel bar's select: the entry chosen is marked.
function onLeftMenuItemSelected(e) {
    var $item = $(e.item);
    $("#left-menu-module .left-menu-selected").removeClass("left-menu-selected");
    $item.addClass("left-menu-selected");
}

// The panel bar's expand: another group opens, so the page of the former entry is closed.
function onLeftMenuItemExpand(e) {
    hideMenuContentAjax();
}

// The page of the entry `action` has come into the panel: it is shown, titled `title`.
function showMenuContentAjax(action, title) {
    var $wrapper = $("#left-menu-ajax-wrapper");
    $wrapper.attr("data-sige-name", action).find(".functionality-title").text(title);
    openLeftMenuIfClosed();
}

// The page of the entry `action` could not be loaded: the operator is told, and the panel stays closed.
function showMenuContentAjaxOnError(action, title) {
    hideMenuContentAjax();
    quabelor.showAlertError("Não foi possível abrir " + title + ".");
}

// Closes the panel and drops its page; no entry stays marked.
function hideMenuContentAjax() {
    $("#left-menu-ajax-wrapper").removeClass("open").removeAttr("data-sige-name");
    $("#left-menu-ajax-container").empty();
    $("#left-menu-module .left-menu-selected").removeClass("left-menu-selected");
}

// Shows the panel (with the page it holds) when it is closed.
function openLeftMenuIfClosed() {
    $("#left-menu-ajax-wrapper").addClass("open");
}
