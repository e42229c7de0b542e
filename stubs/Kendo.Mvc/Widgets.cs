// Stand-in for the HTML helpers of Kendo UI for ASP.NET MVC (not served here). Own code with only the
// builders this project's views call: each widget writes plain HTML (a list, a select, nested lists
// of links) carrying its name, attributes, data and event handler names as data- attributes, and the
// script that makes it a Kendo UI core widget (the site's client files). A data source read from a
// controller's action is Kendo's ASP.NET MVC transport, which the site's quabelor.kendo.grid.js gives
// Kendo UI core (with a grid widget, which it lacks); a list view read from a plain URL gets no script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public enum PanelBarExpandMode { Single, Multiple }

    public static class HtmlHelperExtension
    {
        public static WidgetFactory<TModel> Kendo<TModel>(this HtmlHelper<TModel> helper)
        {
            return new WidgetFactory<TModel>(helper);
        }
    }

    public class WidgetFactory<TModel> : Fluent.WidgetFactory
    {
        private readonly HtmlHelper<TModel> _html;

        public WidgetFactory(HtmlHelper<TModel> html) : base(html) { _html = html; }

        public ListViewBuilder<T> ListView<T>() { return new ListViewBuilder<T>(); }

        /// <summary>
        /// The data argument is ignored in this stub, so the list view gets no initial items from
        /// it, unlike Kendo's overload, which binds the list view to them.
        /// </summary>
        public ListViewBuilder<T> ListView<T>(IEnumerable<T> data) { return new ListViewBuilder<T>(); }

        public GridBuilder<T> Grid<T>() { return new GridBuilder<T>(null); }

        public GridBuilder<T> Grid<T>(IEnumerable<T> data) { return new GridBuilder<T>(data); }

        public DropDownListBuilder DropDownList() { return new DropDownListBuilder(); }

        public AutoCompleteBuilder AutoComplete() { return new AutoCompleteBuilder(); }

        public InputBuilder DatePicker() { return new InputBuilder("datepicker", "kendoDatePicker"); }

        public InputBuilder TextBox() { return new InputBuilder("textbox", null); }

        public InputBuilder NumericTextBox() { return new InputBuilder("numerictextbox", "kendoNumericTextBox"); }

        public WindowBuilder Window() { return new WindowBuilder(); }

        public TabStripBuilder TabStrip() { return new TabStripBuilder(); }

        public ButtonBuilder Button() { return new ButtonBuilder(); }

        public RadioButtonBuilder RadioButton() { return new RadioButtonBuilder(); }

        /// <summary>A disabled or enabled check box of the model's member, checked as the member is.</summary>
        public CheckBoxBuilder CheckBoxFor(Expression<Func<TModel, bool>> expression)
        {
            var name = _html.ViewData.TemplateInfo.GetFullHtmlFieldName(ExpressionHelper.GetExpressionText(expression));
            return new CheckBoxBuilder(name, Equals(ModelMetadata.FromLambdaExpression(expression, _html.ViewData).Model, true));
        }

        public CheckBoxBuilder CheckBoxFor(Expression<Func<TModel, bool?>> expression)
        {
            var name = _html.ViewData.TemplateInfo.GetFullHtmlFieldName(ExpressionHelper.GetExpressionText(expression));
            return new CheckBoxBuilder(name, Equals(ModelMetadata.FromLambdaExpression(expression, _html.ViewData).Model, true));
        }

        /// <summary>A select named after the model member, its value the member's current value.</summary>
        public DropDownListBuilder DropDownListFor<TValue>(Expression<Func<TModel, TValue>> expression)
        {
            var name = _html.ViewData.TemplateInfo.GetFullHtmlFieldName(ExpressionHelper.GetExpressionText(expression));
            var value = ModelMetadata.FromLambdaExpression(expression, _html.ViewData).Model;
            return new DropDownListBuilder().Name(name).Value(value == null ? null : Convert.ToString(value));
        }

        public PanelBarBuilder PanelBar() { return new PanelBarBuilder(); }

        public MenuBuilder Menu() { return new MenuBuilder(); }

        /// <summary>The initialisation scripts of the widgets written with Deferred(), in or without script tags.</summary>
        public MvcHtmlString DeferredScripts(bool renderScriptTags)
        {
            var scripts = string.Concat(Fluent.WidgetBuilderScripts.Deferred(_html.ViewContext.HttpContext));
            return MvcHtmlString.Create(renderScriptTags && scripts.Length > 0 ? "<script>" + scripts + "</script>" : scripts);
        }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    internal static class WidgetBuilderScripts
    {
        internal static List<string> Deferred(HttpContextBase context)
        {
            var scripts = context.Items["Kendo.Mvc.DeferredScripts"] as List<string>;
            if (scripts == null) context.Items["Kendo.Mvc.DeferredScripts"] = scripts = new List<string>();
            return scripts;
        }
    }

    public abstract class WidgetBuilder<TBuilder> : IHtmlString where TBuilder : WidgetBuilder<TBuilder>
    {
        protected bool IsDeferred;
        protected string WidgetName;
        protected readonly IDictionary<string, object> Attributes = new Dictionary<string, object>();
        protected readonly IDictionary<string, string> EventHandlers = new Dictionary<string, string>();

        public TBuilder Name(string name) { WidgetName = name; return (TBuilder)this; }

        public TBuilder HtmlAttributes(object attributes)
        {
            foreach (var a in attributes as IDictionary<string, object> ?? HtmlHelper.AnonymousObjectToHtmlAttributes(attributes))
                Attributes[a.Key] = a.Value;
            return (TBuilder)this;
        }

        protected TagBuilder Tag(string tagName, string role)
        {
            var tag = new TagBuilder(tagName);
            tag.MergeAttributes(Attributes);
            if (WidgetName != null)
            {
                tag.MergeAttribute("id", IsClientTemplate ? WidgetName : TagBuilder.CreateSanitizedId(WidgetName) ?? WidgetName);
                tag.MergeAttribute("name", WidgetName);
            }
            tag.MergeAttribute("data-role", role);
            foreach (var e in EventHandlers) tag.MergeAttribute("data-" + e.Key.ToLowerInvariant(), e.Value);
            return tag;
        }

        /// <summary>The widget's HTML and the script that makes it a Kendo widget with these options and the event
        /// handlers (named functions); a deferred widget's script waits for DeferredScripts.</summary>
        protected string WithInitScript(TagBuilder tag, string plugin, IDictionary<string, string> options)
        {
            var settings = options.Concat(EventHandlers).Select(o => "\"" + o.Key + "\":" + o.Value);
            var element = IsClientTemplate ? "document.getElementById(\"" + tag.Attributes["id"] + "\")" : "\"#" + tag.Attributes["id"] + "\"";
            var script = "jQuery(function(){jQuery(" + element + ")." + plugin + "({" + string.Join(",", settings) + "});});";
            if (!IsDeferred) return tag.ToString() + "<script>" + script + (IsClientTemplate ? "<\\/script>" : "</script>");
            WidgetBuilderScripts.Deferred(new HttpContextWrapper(HttpContext.Current)).Add(script);
            return tag.ToString();
        }

        /// <summary>Written for a Kendo client template: the element's ID keeps the template's expressions (#=field#), is found
        /// without a '#' and the script's end is &lt;\/script&gt;.</summary>
        protected bool IsClientTemplate;

        public IHtmlString ToClientTemplate()
        {
            IsClientTemplate = true;
            return MvcHtmlString.Create(ToHtmlString());
        }

        public abstract string ToHtmlString();

        public override string ToString() { return ToHtmlString(); }
    }

    public class EventBuilder
    {
        private readonly IDictionary<string, string> _handlers;
        public EventBuilder(IDictionary<string, string> handlers) { _handlers = handlers; }
        protected EventBuilder Handler(string name, string handler) { _handlers[name] = handler; return this; }
    }

    public class ListViewEventBuilder : EventBuilder
    {
        public ListViewEventBuilder(IDictionary<string, string> h) : base(h) { }
        public ListViewEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
        public ListViewEventBuilder Change(string handler) { Handler("change", handler); return this; }
    }

    public class DropDownListEventBuilder : EventBuilder
    {
        public DropDownListEventBuilder(IDictionary<string, string> h) : base(h) { }
        public DropDownListEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public DropDownListEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
        public DropDownListEventBuilder Select(string handler) { Handler("select", handler); return this; }
    }

    public class PanelBarEventBuilder : EventBuilder
    {
        public PanelBarEventBuilder(IDictionary<string, string> h) : base(h) { }
        public PanelBarEventBuilder Select(string handler) { Handler("select", handler); return this; }
        public PanelBarEventBuilder Expand(string handler) { Handler("expand", handler); return this; }
    }

    public class MenuEventBuilder : EventBuilder
    {
        public MenuEventBuilder(IDictionary<string, string> h) : base(h) { }
        public MenuEventBuilder Open(string handler) { Handler("open", handler); return this; }
    }

    /// <summary>
    /// A list element filled with the named template: from an action's read, by a Kendo list view over the Ajax transport
    /// (quabelor.kendo.grid.js); from a plain read URL, by the page's own script (the element names the URL), with no widget.
    /// </summary>
    public class ListViewBuilder<T> : WidgetBuilder<ListViewBuilder<T>>
    {
        private string _tagName = "div", _templateId, _pageable;
        private bool _selectable;
        private readonly DataSourceBuilder<T> _dataSource = new DataSourceBuilder<T>();

        public ListViewBuilder<T> TagName(string tagName) { _tagName = tagName; return this; }
        public ListViewBuilder<T> ClientTemplateId(string id) { _templateId = id; return this; }
        public ListViewBuilder<T> DataSource(Action<DataSourceBuilder<T>> configurator) { configurator(_dataSource); return this; }
        public ListViewBuilder<T> Events(Action<ListViewEventBuilder> configurator) { configurator(new ListViewEventBuilder(EventHandlers)); return this; }
        /// <summary>
        /// Records nothing in this stub, so no keyboard navigation is switched on, unlike Kendo's
        /// builder, which enables it on the list view.
        /// </summary>
        public ListViewBuilder<T> Navigatable() { return this; }
        public ListViewBuilder<T> Selectable() { _selectable = true; return this; }

        public ListViewBuilder<T> Pageable(Action<PageableBuilder> configurator)
        {
            var pageable = new PageableBuilder();
            configurator(pageable);
            _pageable = Js.Object(pageable.Options);
            return this;
        }

        public override string ToHtmlString()
        {
            var tag = Tag(_tagName, "listview");
            tag.MergeAttribute("data-template", _templateId ?? "");
            if (!_dataSource.ReadOperation.IsAction)
            {
                tag.MergeAttribute("data-read-url", _dataSource.ReadOperation.ReadUrl ?? "");
                if (_dataSource.Size > 0) tag.MergeAttribute("data-page-size", _dataSource.Size.ToString());
                return tag.ToString();
            }
            var options = new Dictionary<string, string>
            {
                { "dataSource", _dataSource.ToJs(null) },
                { "template", "kendo.template(jQuery(" + Js.Text("#" + _templateId) + ").html())" }
            };
            if (_selectable) options["selectable"] = "true";
            var html = WithInitScript(tag, "kendoListView", options);
            if (_pageable == null) return html;
            var pager = new TagBuilder("div");
            pager.MergeAttribute("id", tag.Attributes["id"] + "-pager");
            pager.AddCssClass("k-pager-wrap");
            return html + pager + "<script>jQuery(function(){jQuery(" + Js.Text("#" + tag.Attributes["id"] + "-pager") + ").kendoPager(jQuery.extend(" + _pageable +
                   ",{dataSource:jQuery(" + Js.Text("#" + tag.Attributes["id"]) + ").data(\"kendoListView\").dataSource}));});</script>";
        }
    }

    /// <summary>A select with the bound items (the item whose value equals Value() is selected), or filled from a read.</summary>
    public class DropDownListBuilder : WidgetBuilder<DropDownListBuilder>
    {
        private IEnumerable<SelectListItem> _items = Enumerable.Empty<SelectListItem>();
        private string _value;
        private bool _valuePrimitive;
        protected readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        protected DataSourceBuilder<object> Source;

        public DropDownListBuilder BindTo(IEnumerable<SelectListItem> items) { _items = items; return this; }
        public DropDownListBuilder Value(string value) { _value = value; return this; }
        public DropDownListBuilder ValuePrimitive(bool valuePrimitive) { _valuePrimitive = valuePrimitive; return this; }
        public DropDownListBuilder Events(Action<DropDownListEventBuilder> configurator) { configurator(new DropDownListEventBuilder(EventHandlers)); return this; }
        /// <summary>Defers the initialisation script to DeferredScripts; the HTML is still written where the builder is.</summary>
        public DropDownListBuilder Deferred() { IsDeferred = true; return this; }
        public DropDownListBuilder OptionLabel(string label) { Options["optionLabel"] = Js.Text(label); return this; }
        /// <summary>An item (its text and value fields) shown first, standing for none.</summary>
        public DropDownListBuilder OptionLabel(object item) { Options["optionLabel"] = Newtonsoft.Json.JsonConvert.SerializeObject(item); return this; }
        public DropDownListBuilder DataTextField(string field) { Options["dataTextField"] = Js.Text(field); return this; }
        public DropDownListBuilder DataValueField(string field) { Options["dataValueField"] = Js.Text(field); return this; }
        public DropDownListBuilder AutoBind(bool autoBind) { Options["autoBind"] = autoBind ? "true" : "false"; return this; }
        public DropDownListBuilder SelectedIndex(int index) { Options["index"] = index.ToString(); return this; }
        public DropDownListBuilder CascadeFrom(string name) { Options["cascadeFrom"] = Js.Text(name); return this; }
        public DropDownListBuilder Enable(bool enable) { Options["enable"] = enable ? "true" : "false"; return this; }
        public DropDownListBuilder Filter(string filter) { Options["filter"] = Js.Text(filter); return this; }

        public DropDownListBuilder DataSource(Action<DataSourceBuilder<object>> configurator)
        {
            Source = new DataSourceBuilder<object>();
            configurator(Source);
            return this;
        }

        public DropDownListBuilder Items(Action<DropDownListItemFactory> configurator)
        {
            var factory = new DropDownListItemFactory();
            configurator(factory);
            _items = factory.Items.Select(i => new SelectListItem { Text = i.ItemText, Value = i.ItemValue, Selected = i.IsSelected }).ToList();
            return this;
        }

        /// <summary>The data source's options: the read's answer is the list itself (no Data/Total).</summary>
        protected string SourceJs()
        {
            var read = new Dictionary<string, string>
            {
                { "url", Js.Text(Source.ReadOperation.ReadUrl) }, { "data", Source.ReadOperation.DataHandler }, { "type", Js.Text("POST") }, { "dataType", Js.Text("json") }
            };
            return Js.Object(new Dictionary<string, string>
            {
                { "transport", Js.Object(new Dictionary<string, string> { { "read", Js.Object(read) } }) },
                { "serverFiltering", Source.ServerFilters ? "true" : null }
            });
        }

        public override string ToHtmlString()
        {
            var tag = Tag("select", "dropdownlist");
            if (_valuePrimitive) tag.MergeAttribute("data-value-primitive", "true");
            var options = new System.Text.StringBuilder();
            foreach (var item in _items)
            {
                var option = new TagBuilder("option");
                option.MergeAttribute("value", item.Value ?? item.Text ?? "");
                if (_value != null ? (item.Value ?? item.Text) == _value : item.Selected) option.MergeAttribute("selected", "selected");
                option.SetInnerText(item.Text ?? "");
                options.Append(option.ToString());
            }
            tag.InnerHtml = options.ToString();
            var settings = new Dictionary<string, string>(Options);
            if (_valuePrimitive) settings["valuePrimitive"] = "true";
            if (Source != null) settings["dataSource"] = SourceJs();
            if (_value != null && Source != null) settings["value"] = Js.Text(_value);
            return WithInitScript(tag, "kendoDropDownList", settings);
        }
    }

    public class DropDownListItemBuilder
    {
        internal string ItemText, ItemValue;
        internal bool IsSelected;
        public DropDownListItemBuilder Text(string text) { ItemText = text; return this; }
        public DropDownListItemBuilder Value(string value) { ItemValue = value; return this; }
        public DropDownListItemBuilder Selected(bool selected) { IsSelected = selected; return this; }
    }

    public class DropDownListItemFactory
    {
        internal readonly List<DropDownListItemBuilder> Items = new List<DropDownListItemBuilder>();
        public DropDownListItemBuilder Add() { var item = new DropDownListItemBuilder(); Items.Add(item); return item; }
    }

    public abstract class NavigationItemBuilder<TBuilder> where TBuilder : NavigationItemBuilder<TBuilder>
    {
        internal string ItemText = "", ItemUrl;
        internal bool IsEncoded = true;
        internal readonly IDictionary<string, object> ItemAttributes = new Dictionary<string, object>();
        internal readonly IDictionary<string, object> LinkAttributes = new Dictionary<string, object>();

        public TBuilder Text(string text) { ItemText = text; return (TBuilder)this; }
        public TBuilder Encoded(bool encoded) { IsEncoded = encoded; return (TBuilder)this; }
        public TBuilder Url(string url) { ItemUrl = url; return (TBuilder)this; }
        public TBuilder HtmlAttributes(IDictionary<string, object> attributes) { Merge(ItemAttributes, attributes); return (TBuilder)this; }
        public TBuilder LinkHtmlAttributes(IDictionary<string, object> attributes) { Merge(LinkAttributes, attributes); return (TBuilder)this; }

        private static void Merge(IDictionary<string, object> to, IDictionary<string, object> from)
        {
            foreach (var a in from) to[a.Key] = a.Value;
        }

        /// <summary>li holding the text (a link when the item has a URL) and then the inner HTML.</summary>
        internal string Render(string innerHtml)
        {
            var li = new TagBuilder("li");
            li.MergeAttributes(ItemAttributes);
            var text = IsEncoded ? HttpUtility.HtmlEncode(ItemText) : ItemText;
            var link = new TagBuilder(ItemUrl == null ? "span" : "a");
            link.MergeAttributes(LinkAttributes);
            if (ItemUrl != null) link.MergeAttribute("href", ItemUrl);
            link.InnerHtml = text;
            li.InnerHtml = link.ToString() + innerHtml;
            return li.ToString();
        }
    }

    public class PanelBarItemBuilder : NavigationItemBuilder<PanelBarItemBuilder>
    {
        internal readonly PanelBarItemFactory Children = new PanelBarItemFactory();
        internal bool IsExpanded;

        public PanelBarItemBuilder Expanded(bool expanded) { IsExpanded = expanded; return this; }
        public PanelBarItemBuilder Items(Action<PanelBarItemFactory> configurator) { configurator(Children); return this; }

        internal string ToHtml()
        {
            if (IsExpanded) ItemAttributes["data-expanded"] = "true";
            return Render(Children.Items.Count == 0 ? "" : "<ul>" + Children.ToHtml() + "</ul>");
        }
    }

    public class PanelBarItemFactory
    {
        internal readonly List<PanelBarItemBuilder> Items = new List<PanelBarItemBuilder>();
        public PanelBarItemBuilder Add() { var item = new PanelBarItemBuilder(); Items.Add(item); return item; }
        internal string ToHtml() { return string.Concat(Items.Select(i => i.ToHtml())); }
    }

    public class PanelBarBuilder : WidgetBuilder<PanelBarBuilder>
    {
        private readonly PanelBarItemFactory _items = new PanelBarItemFactory();
        private bool _expandAll, _animation = true;
        private PanelBarExpandMode _expandMode = PanelBarExpandMode.Multiple;

        public PanelBarBuilder ExpandAll(bool expandAll) { _expandAll = expandAll; return this; }
        public PanelBarBuilder Items(Action<PanelBarItemFactory> configurator) { configurator(_items); return this; }
        public PanelBarBuilder ExpandMode(PanelBarExpandMode mode) { _expandMode = mode; return this; }
        public PanelBarBuilder Events(Action<PanelBarEventBuilder> configurator) { configurator(new PanelBarEventBuilder(EventHandlers)); return this; }
        public PanelBarBuilder Animation(bool enable) { _animation = enable; return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("ul", "panelbar");
            tag.MergeAttribute("data-expand-mode", _expandMode.ToString().ToLowerInvariant());
            if (_expandAll) tag.MergeAttribute("data-expand-all", "true");
            if (!_animation) tag.MergeAttribute("data-animation", "false");
            tag.InnerHtml = _items.ToHtml();
            var settings = new Dictionary<string, string> { { "expandMode", "\"" + _expandMode.ToString().ToLowerInvariant() + "\"" } };
            if (!_animation) settings["animation"] = "false";
            return WithInitScript(tag, "kendoPanelBar", settings);
        }
    }

    public class MenuItemBuilder : NavigationItemBuilder<MenuItemBuilder>
    {
        internal string ItemContent;
        /// <summary>HTML shown in the item's drop-down (a hidden group the Kendo menu opens).</summary>
        public MenuItemBuilder Content(string html) { ItemContent = html; return this; }
        internal string ToHtml() { return Render(ItemContent == null ? "" : "<div class=\"k-content k-group k-menu-group\" style=\"display: none\">" + ItemContent + "</div>"); }
    }

    public class MenuItemFactory
    {
        internal readonly List<MenuItemBuilder> Items = new List<MenuItemBuilder>();
        public MenuItemBuilder Add() { var item = new MenuItemBuilder(); Items.Add(item); return item; }
    }

    public class MenuBuilder : WidgetBuilder<MenuBuilder>
    {
        private readonly MenuItemFactory _items = new MenuItemFactory();

        public MenuBuilder Items(Action<MenuItemFactory> configurator) { configurator(_items); return this; }
        public MenuBuilder Events(Action<MenuEventBuilder> configurator) { configurator(new MenuEventBuilder(EventHandlers)); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("ul", "menu");
            tag.InnerHtml = string.Concat(_items.Items.Select(i => i.ToHtml()));
            return WithInitScript(tag, "kendoMenu", new Dictionary<string, string>());
        }
    }
}
