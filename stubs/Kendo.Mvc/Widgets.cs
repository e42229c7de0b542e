// Stand-in for the HTML helpers of Kendo UI for ASP.NET MVC (not served here). Own code with only the
// builders this project's views call: each widget writes plain HTML (a list, a select, nested lists
// of links) carrying its name, attributes, data and event handler names as data- attributes. The menu,
// drop-down list and panel bar also write the script that makes them Kendo UI core widgets (the site's
// client files); the list view writes none: its data source is Kendo's ASP.NET MVC transport, which
// Kendo UI core lacks.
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

    public partial class WidgetFactory<TModel>
    {
        private readonly HtmlHelper<TModel> _html;

        public WidgetFactory(HtmlHelper<TModel> html) { _html = html; }

        public ListViewBuilder<T> ListView<T>() { return new ListViewBuilder<T>(); }

        public DropDownListBuilder DropDownList() { return new DropDownListBuilder(); }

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
                tag.MergeAttribute("id", TagBuilder.CreateSanitizedId(WidgetName) ?? WidgetName);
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
            return InitScript(tag, plugin, options.Concat(EventHandlers), TagRenderMode.Normal, "");
        }

        /// <summary>As WithInitScript, the event handlers looked up when they run (see Js.Handler); after the widget, the
        /// script that runs after it (e.g. a pager's on the same data source).</summary>
        protected string InitScript(TagBuilder tag, string plugin, IDictionary<string, string> options, TagRenderMode mode = TagRenderMode.Normal, string after = "")
        {
            return InitScript(tag, plugin, options.Concat(EventHandlers.Select(e => new KeyValuePair<string, string>(e.Key, Js.Handler(e.Value)))), mode, after);
        }

        private string InitScript(TagBuilder tag, string plugin, IEnumerable<KeyValuePair<string, string>> settings, TagRenderMode mode, string after)
        {
            var script = "jQuery(function(){jQuery(\"#" + tag.Attributes["id"] + "\")." + plugin + "({" + string.Join(",", settings.Select(o => "\"" + o.Key + "\":" + o.Value)) + "});" + after + "});";
            if (!IsDeferred) return tag.ToString(mode) + "<script>" + script + "</script>";
            WidgetBuilderScripts.Deferred(new HttpContextWrapper(HttpContext.Current)).Add(script);
            return tag.ToString(mode);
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

    public class CrudOperationBuilder
    {
        internal string ReadUrl, DataHandler;
        public CrudOperationBuilder Url(string url) { ReadUrl = url; return this; }
        public CrudOperationBuilder Action(string action, string controller) { ReadUrl = Js.Url(action, controller); return this; }
        /// <summary>The handler whose answer adds to the request's values.</summary>
        public CrudOperationBuilder Data(string handler) { DataHandler = handler; return this; }

        internal string ToJs()
        {
            var read = new Dictionary<string, string> { { "url", Js.Str(ReadUrl) } };
            if (DataHandler != null) read["data"] = Js.Handler(DataHandler);
            return Js.Object(read);
        }
    }

    public class DataSourceBuilder
    {
        internal readonly CrudOperationBuilder ReadOperation = new CrudOperationBuilder();
        internal int Size;
        internal bool Filtering;
        public DataSourceBuilder Read(Action<CrudOperationBuilder> configurator) { configurator(ReadOperation); return this; }
        public DataSourceBuilder Read(string action, string controller) { ReadOperation.Action(action, controller); return this; }
        public DataSourceBuilder PageSize(int pageSize) { Size = pageSize; return this; }
        public DataSourceBuilder ServerFiltering(bool enabled) { Filtering = enabled; return this; }

        /// <summary>A data source reading the action's JSON array.</summary>
        internal string ToJs()
        {
            var options = new Dictionary<string, string> { { "transport", Js.Object(new Dictionary<string, string> { { "read", ReadOperation.ToJs() } }) } };
            if (Filtering) options["serverFiltering"] = "true";
            if (Size > 0) options["pageSize"] = Size.ToString();
            return Js.Object(options);
        }
    }

    public class DataSourceBuilder<T> : DataSourceBuilder
    {
        internal AjaxDataSourceBuilder<T> AjaxSource;
        public AjaxDataSourceBuilder<T> Ajax() { return AjaxSource = new AjaxDataSourceBuilder<T>(); }
    }

    /// <summary>An empty list element that the client fills from the read URL with the named template; with an Ajax() data
    /// source, a Kendo UI core list view (and its pager) on it.</summary>
    public class ListViewBuilder<T> : WidgetBuilder<ListViewBuilder<T>>
    {
        private string _tagName = "div", _templateId;
        private readonly DataSourceBuilder<T> _dataSource = new DataSourceBuilder<T>();
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private string _pager;

        public ListViewBuilder<T> TagName(string tagName) { _tagName = tagName; return this; }
        public ListViewBuilder<T> ClientTemplateId(string id) { _templateId = id; return this; }
        public ListViewBuilder<T> DataSource(Action<DataSourceBuilder<T>> configurator) { configurator(_dataSource); return this; }
        public ListViewBuilder<T> Events(Action<ListViewEventBuilder> configurator) { configurator(new ListViewEventBuilder(EventHandlers)); return this; }
        public ListViewBuilder<T> Selectable() { _options["selectable"] = "true"; return this; }
        public ListViewBuilder<T> Navigatable() { _options["navigatable"] = "true"; return this; }
        public ListViewBuilder<T> Pageable(Action<PageableBuilder> configurator)
        {
            var pageable = new PageableBuilder();
            configurator(pageable);
            _pager = Js.Object(pageable.Options);
            return this;
        }

        public override string ToHtmlString()
        {
            var tag = Tag(_tagName, "listview");
            tag.MergeAttribute("data-template", _templateId ?? "");
            tag.MergeAttribute("data-read-url", _dataSource.ReadOperation.ReadUrl ?? _dataSource.AjaxSource?.ReadOperation.ReadUrl ?? "");
            if (_dataSource.Size > 0) tag.MergeAttribute("data-page-size", _dataSource.Size.ToString());
            if (_dataSource.AjaxSource == null) return tag.ToString();
            var id = tag.Attributes["id"];
            var options = new Dictionary<string, string>(_options)
            {
                { "dataSource", "kendo.data.DataSource.create(" + _dataSource.AjaxSource.ToJs() + ")" },
                { "template", "kendo.template(jQuery(" + Js.Str("#" + _templateId) + ").html())" }
            };
            if (_pager == null) return InitScript(tag, "kendoListView", options);
            var pager = "jQuery(\"#" + id + "_pager\").kendoPager(jQuery.extend(" + _pager + ",{dataSource:jQuery(\"#" + id + "\").data(\"kendoListView\").dataSource}));";
            return InitScript(tag, "kendoListView", options, TagRenderMode.Normal, pager).Replace("<script>", "<div id=\"" + id + "_pager\" class=\"k-pager-wrap\"></div><script>");
        }
    }

    /// <summary>A select with the bound items (the item whose value equals Value() selected); a list read from a data source
    /// is an input, as Kendo writes it.</summary>
    public class DropDownListBuilder : WidgetBuilder<DropDownListBuilder>
    {
        private IEnumerable<SelectListItem> _items = Enumerable.Empty<SelectListItem>();
        private string _value;
        private bool _valuePrimitive;
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();

        public DropDownListBuilder OptionLabel(string label) { _options["optionLabel"] = Js.Str(label); return this; }
        public DropDownListBuilder DataTextField(string field) { _options["dataTextField"] = Js.Str(field); return this; }
        public DropDownListBuilder DataValueField(string field) { _options["dataValueField"] = Js.Str(field); return this; }
        public DropDownListBuilder AutoBind(bool autoBind) { _options["autoBind"] = autoBind ? "true" : "false"; return this; }
        /// <summary>Reads its data when the other list changes (filtered by the read's data handler).</summary>
        public DropDownListBuilder CascadeFrom(string name) { _options["cascadeFrom"] = Js.Str(name); return this; }
        public DropDownListBuilder SelectedIndex(int index) { _options["index"] = index.ToString(); return this; }
        public DropDownListBuilder DataSource(Action<DataSourceBuilder> configurator)
        {
            var source = new DataSourceBuilder();
            configurator(source);
            _options["dataSource"] = source.ToJs();
            return this;
        }
        public DropDownListBuilder Items(Action<DropDownListItemFactory> configurator)
        {
            var items = new DropDownListItemFactory();
            configurator(items);
            _items = items.Items.Select(i => new SelectListItem { Text = i.ItemText, Value = i.ItemValue });
            return this;
        }

        public DropDownListBuilder BindTo(IEnumerable<SelectListItem> items) { _items = items; return this; }
        public DropDownListBuilder Value(string value) { _value = value; return this; }
        public DropDownListBuilder ValuePrimitive(bool valuePrimitive) { _valuePrimitive = valuePrimitive; return this; }
        public DropDownListBuilder Events(Action<DropDownListEventBuilder> configurator) { configurator(new DropDownListEventBuilder(EventHandlers)); return this; }
        /// <summary>Defers the initialisation script to DeferredScripts; the HTML is still written where the builder is.</summary>
        public DropDownListBuilder Deferred() { IsDeferred = true; return this; }

        public override string ToHtmlString()
        {
            if (_options.ContainsKey("dataSource"))
            {
                var input = Tag("input", "dropdownlist");
                if (_value != null) input.MergeAttribute("value", _value);
                return InitScript(input, "kendoDropDownList", _options, TagRenderMode.SelfClosing);
            }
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
            var settings = new Dictionary<string, string>(_options);
            if (_valuePrimitive) settings["valuePrimitive"] = "true";
            return InitScript(tag, "kendoDropDownList", settings);
        }
    }

    public class DropDownListItemBuilder
    {
        internal string ItemText, ItemValue;
        public DropDownListItemBuilder Text(string text) { ItemText = text; return this; }
        public DropDownListItemBuilder Value(string value) { ItemValue = value; return this; }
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
