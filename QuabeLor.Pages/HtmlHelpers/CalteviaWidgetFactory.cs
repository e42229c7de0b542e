using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent;
using Newtonsoft.Json;
using QuabeLor.Pages.ViewModels;
using ButtonBuilder = QuabeLor.Pages.ViewModels.ButtonBuilder;

namespace QuabeLor.Pages.HtmlHelpers
{
    /// <summary>
    /// The widgets of the touch screens. Each writes its element(s) and the script that starts the site's client widget of
    /// the same name (Scripts/Widgets: quabelor.widget.*) with its options; those that read from the server name the action's
    /// URL and the page's function that gives the parameters. Written for a Kendo client template when asked (the script's
    /// end as &lt;\/script&gt;, no '#' of their own).
    /// </summary>
    public class CalteviaWidgetFactory
    {
        private readonly HtmlHelper _html;
        private readonly UrlHelper _url;

        public CalteviaWidgetFactory(HtmlHelper html)
        {
            _html = html;
            _url = new UrlHelper(html.ViewContext.RequestContext);
        }

        /// <summary>
        /// Registers a screen of a single-page application: the template with its id, and the page's functions (by name) run
        /// the first time it is shown, the times after, and every time; without the transition when animate is false.
        /// </summary>
        public IHtmlString SPAViewInit(string templateId, string firstTimeViewShownAction, string alreadyViewShownAction, string viewShownAction, bool animate = true)
        {
            return new HtmlString("quabelor.spa.registerView(" + JsonConvert.SerializeObject(new
            {
                templateId, firstTime = firstTimeViewShownAction, alreadyShown = alreadyViewShownAction, shown = viewShownAction, animate
            }) + ");");
        }

        private static string Script(string widget, string id, object options, bool clientTemplate)
        {
            return "<script>jQuery(function(){quabelor.widget." + widget + "(document.getElementById(" + JsonConvert.ToString(id) + ")," +
                   JsonConvert.SerializeObject(options) + ");});<" + (clientTemplate ? "\\" : "") + "/script>";
        }

        private static string Element(string tagName, string id, IDictionary<string, object> attributes, string cssClass, string inner = "")
        {
            var tag = new TagBuilder(tagName);
            if (attributes != null) tag.MergeAttributes(attributes);
            tag.MergeAttribute("id", id);
            tag.AddCssClass(cssClass);
            tag.InnerHtml = inner;
            return tag.ToString();
        }

        private string ReadUrl(ReadOptionsViewModel options)
        {
            return string.IsNullOrEmpty(options.ReadActionName) ? null : _url.Action(options.ReadActionName, options.ReadControllerName);
        }

        /// <summary>The columns (their templates' '#' unescaped unless the grid is written for a client template).</summary>
        private static Newtonsoft.Json.Linq.JRaw Columns<T>(Action<GridColumnFactory<T>> columns, bool clientTemplate)
        {
            var factory = new GridColumnFactory<T>();
            columns(factory);
            var script = factory.ToJavaScript();
            return new Newtonsoft.Json.Linq.JRaw(clientTemplate ? script : script.Replace("\\\\#", "#"));
        }

        /// <summary>The buttons whose key the signed-in operator holds (none or "SemSeguranca": always, as menus read it), each
        /// running its function.</summary>
        public IHtmlString ButtonList(ButtonBuilder buttons)
        {
            return new HtmlString(string.Concat(buttons.Items.Where(Permitted).Select(Button)));
        }

        private static bool Permitted(ButtonBuilder.Item item)
        {
            return string.IsNullOrEmpty(item.SecurityKey) || item.SecurityKey == "SemSeguranca" || System.Threading.Thread.CurrentPrincipal.IsInRole(item.SecurityKey);
        }

        private static string Button(ButtonBuilder.Item item)
        {
            var tag = new TagBuilder("button");
            tag.MergeAttribute("id", item.Id);
            tag.MergeAttribute("type", "button");
            tag.MergeAttribute("data-handler", item.JavaScriptHandler ?? "");
            tag.AddCssClass("k-button quabelor-button-list-item " + (item.ImageOnTop ? "image-on-top " : "") + (item.CssClass ?? ""));
            if (!item.Visible) tag.MergeAttribute("style", "display: none");
            tag.InnerHtml = (string.IsNullOrEmpty(item.IconUrl) ? "" : "<img class=\"k-image\" alt=\"\" src=\"" + HttpUtility.HtmlAttributeEncode(item.IconUrl) + "\" />") +
                            "<span class=\"text\">" + Texto(item.Text) + "</span>";
            return tag.ToString();
        }

        /// <summary>The text as HTML, its letters as they are (no numeric entities, whose '#' a client template would read).</summary>
        private static string Texto(string text)
        {
            return (text ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>A list of the items the action reads, in the client template's shape, paged.</summary>
        public IHtmlString ListViewTouch<T>(ListPagerOptionsViewModel options)
        {
            var events = new Dictionary<string, string>();
            if (options.Events != null) options.Events(new ListViewEventBuilder(events));
            var html = Element("div", options.ContainerId, null, "quabelor-widget-touch list-view-touch",
                Element("ul", options.ListId, options.HtmlAttributes, "list-view-touch-list"));
            return new HtmlString(html + Script("listViewTouch", options.ContainerId, new
            {
                listId = options.ListId, template = options.ClientTemplateId, read = ReadUrl(options), data = options.ReadActionDataParametersHandler,
                pageSize = options.PageSize, id = options.ModelId, autoBind = options.AutoBind, drawInfo = options.DrawInfo,
                block = options.BlockWidgetDuringRequest, events
            }, options.ToClientTemplate));
        }

        /// <summary>A grid of the rows the action reads, paged and sorted on the server, with the buttons under (or over) it.</summary>
        public IHtmlString GridTouch<T>(Action<GridColumnFactory<T>> columns, GridPagerOptionsViewModel options, ButtonBuilder buttons)
        {
            var grid = Element("div", options.GridId, options.HtmlAttributes, "quabelor-widget-touch");
            grid = grid.Replace("<div ", "<div data-role=\"grid\" ");
            var list = "<div class=\"grid-touch-buttons\">" + ButtonList(buttons).ToHtmlString() + "</div>";
            var html = Element("div", options.ContainerId, null, "grid-touch", options.GridButtonsOnTop ? list + grid : grid + list);
            return new HtmlString(html + Script("gridTouch", options.GridId, new
            {
                columns = Columns(columns, options.ToClientTemplate), pageable = new { buttonCount = 3 }, selectable = true, width = options.Width,
                dataSource = new
                {
                    read = ReadUrl(options), type = "POST", data = options.ReadActionDataParametersHandler, pageSize = options.PageSize, id = options.ModelId,
                    serverOperation = true, sort = string.IsNullOrEmpty(options.SortField) ? null : new[] { new { field = options.SortField, dir = options.SortDir ?? "asc" } }
                }
            }, options.ToClientTemplate));
        }

        /// <summary>A basket of sale lines (kept on the page) with their total.</summary>
        public IHtmlString ShoppingBasket<T>(Action<GridColumnFactory<T>> columns, ShoppingBasketViewModel options)
        {
            var grid = Element("div", options.GridId, options.HtmlAttributes, "quabelor-widget-touch shopping-basket-grid");
            var html = Element("div", options.BasketContainerId, null, "shopping-basket",
                Element("div", options.ContainerId, null, "shopping-basket-grid-container", grid) +
                (options.DrawInfo ? "<div class=\"shopping-basket-info\"><span class=\"label\">Total:</span> <span class=\"shopping-basket-total\"></span></div>" : ""));
            return new HtmlString(html + Script("shoppingBasket", options.BasketContainerId, new
            {
                gridId = options.GridId, columns = Columns(columns, options.ToClientTemplate), pageSize = options.PageSize, id = options.ModelId
            }, options.ToClientTemplate));
        }

        /// <summary>The week of the events the action reads, between the start and end hours, day by day.</summary>
        public IHtmlString SchedulerTouch<T>(SchedulerPagerOptionViewModel options)
        {
            var html = Element("div", options.ContainerId, null, "scheduler-touch", Element("div", options.SchedulerId, options.HtmlAttributes, "scheduler-touch-week"));
            return new HtmlString(html + Script("schedulerTouch", options.SchedulerId, new
            {
                eventTemplate = options.EventTemplateId, dateHeaderTemplate = options.DateHeaderTemplateId, majorTimeHeaderTemplate = options.MajorTimeHeaderTemplateId,
                date = options.Date.ToString("yyyy-MM-dd"), startHour = options.StartTime.Hour, endHour = options.EndTime.Hour,
                read = ReadUrl(options), data = options.ReadActionDataParametersHandler, width = options.Width
            }, options.ToClientTemplate));
        }

        /// <summary>The HTML in a box scrolled up and down by touch buttons.</summary>
        public IHtmlString ContainerOverFlowTouch(ContainerOverflowViewModel options)
        {
            var html = Element("div", options.Id, null, "container-overflow-touch",
                "<div class=\"container-overflow-touch-content\">" + options.HtmlContent + "</div>" +
                "<div class=\"container-overflow-touch-buttons\"><button type=\"button\" class=\"k-button up\">\u25B2</button><button type=\"button\" class=\"k-button down\">\u25BC</button></div>");
            return new HtmlString(html + Script("containerOverflowTouch", options.Id, new { duration = options.Duration }, options.ToClientTemplate));
        }

        /// <summary>A touch keyboard (letters, digits, space, delete, OK) in the container keyboard-container-{id}; OK hands its
        /// text to the page's function.</summary>
        public IHtmlString TouchKeyboardQuiosque(string placeholder, string id, string callback)
        {
            var html = Element("div", "keyboard-container-" + id, null, "touch-keyboard",
                "<input type=\"text\" class=\"k-textbox touch-keyboard-input\" placeholder=\"" + HttpUtility.HtmlAttributeEncode(placeholder) + "\" />" +
                "<div class=\"touch-keyboard-keys\"></div>");
            return new HtmlString(html + Script("touchKeyboard", "keyboard-container-" + id, new { callback }, false));
        }
    }
}
