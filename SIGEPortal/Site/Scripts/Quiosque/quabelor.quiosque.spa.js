// The kiosk's single-page application: the screens (client templates that register themselves with
// quabelor.spa.registerView, their functions run the first time, the times after and every time they are shown), and the
// router (_quiosqueRouter) that shows each route's screens (quabelor.quiosque.routes.AllRoutes, from Quiosque/GetRoutes):
// one over the whole width, or a left side (a page under its pager, in paging mode) and a right side.
var quabelor = window.quabelor || {};

(function ($) {
    var views = {};

    function run(name) {
        var fn = name ? kendo.getter(name)(window) : null;
        if ($.isFunction(fn)) fn();
    }

    quabelor.spa = {
        registerView: function (view) {
            views[view.templateId] = view;
        },

        // shows the template's screen in the region (made from the template the first time); hides the region's others
        show: function ($region, templateId) {
            var view = views[templateId] || { templateId: templateId };
            var $view = $region.children(".spa-view").filter(function () { return $(this).data("template") === templateId; });
            var first = !$view.length;
            $region.children(".spa-view").not($view).hide();
            if (first) $view = $('<div class="spa-view height100"></div>').data("template", templateId).appendTo($region)
                .html(kendo.template($("#" + templateId).html())({}));
            if (view.animate === false) $view.show(); else $view.fadeIn(150);
            return { view: view, first: first };
        },

        run: run
    };

    function regions(route) {
        var p = route.routeParams;
        var shown = [], $full = $("#quiosque-main-full-wrapper"), $left = $("#quiosque-main-left-wrapper"), $right = $("#quiosque-main-right-wrapper");
        if (p.isFullWidthMode) {
            $left.hide(); $right.hide(); $full.show();
            shown.push(quabelor.spa.show($full, p.fullWidthTemplateIdToUse));
            return shown;
        }
        $full.hide(); $left.show(); $right.show();
        var $pager = $("#quiosque-main-pager-wrapper"), $page = $("#quiosque-main-page-wrapper");
        if (p.isPagingMode) {
            $pager.show();
            shown.push(quabelor.spa.show($pager, p.pagingMode.pagerTemplateIdToUse));
            shown.push(quabelor.spa.show($page, p.pagingMode.pageTemplateIdToUse));
        } else {
            $pager.hide();
            shown.push(quabelor.spa.show($page, p.nonPagingMode.leftSideTemplateIdToUse));
        }
        if (p.rightSideTemplateIdToUse) shown.push(quabelor.spa.show($right, p.rightSideTemplateIdToUse));
        return shown;
    }

    function path(hash) {
        return (hash || "").replace(/^#/, "");
    }

    function route(hash) {
        var p = path(hash).toLowerCase();
        return $.grep(quabelor.quiosque.routes.AllRoutes, function (r) { return r.path.toLowerCase() === p; })[0];
    }

    // shows the route of the page's address (the standby when it names none)
    function showCurrent() {
        var current = route(location.hash) || route(quabelor.quiosque.paths.StandBy);
        quabelor.quiosque.currentPath = current.path;
        var shown = regions(current);
        $.each(shown, function (i, s) { run(s.first ? s.view.firstTime : s.view.alreadyShown); });
        $.each(shown, function (i, s) { run(s.view.shown); });
        var after = current.routeParams.afterShowingViewsCallback;
        if ($.isFunction(after)) after();
    }

    window._quiosqueRouter = {
        navigate: function (to) {
            if (path(to) === path(location.hash)) showCurrent();
            else location.hash = path(to);
        },
        start: function () {
            $(window).on("hashchange", showCurrent);
            showCurrent();
        }
    };
})(jQuery);
