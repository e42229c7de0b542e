// A block of HTML taller than its box (Html.Micro().ContainerOverFlowTouch), scrolled by its up and down buttons.
quabelor.widget = quabelor.widget || {};

quabelor.widget.containerOverflowTouch = function (container, options) {
    var $container = $(container), $content = $container.children(".container-overflow-touch-content");
    function scroll(direction) {
        $content.animate({ scrollTop: $content.scrollTop() + direction * $content.height() * 0.8 }, options.duration || 0);
    }
    $container.on("click", ".container-overflow-touch-buttons .up", function () { scroll(-1); })
        .on("click", ".container-overflow-touch-buttons .down", function () { scroll(1); });
};
