// Stand-in for more HTML helpers of Kendo UI for ASP.NET MVC (not served here): grid, window, tab strip, button, text box,
// radio button and check box. Own code with only the builders the users' portal's views call. A grid writes a table whose
// read URL, page size, sort, row and detail templates travel as data- attributes (the site's script fills it: Kendo UI core
// has no grid); the window, tab strip and button write the script that makes them Kendo UI core widgets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public enum FadeDirection { In, Out }
    public enum ExpandDirection { Vertical, Horizontal, Both }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class GridEventBuilder : EventBuilder
    {
        public GridEventBuilder(IDictionary<string, string> h) : base(h) { }
        public GridEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
        public GridEventBuilder Change(string handler) { Handler("change", handler); return this; }
    }

    public class SortDescriptorBuilder
    {
        internal readonly string Member;
        internal bool IsDescending;
        internal SortDescriptorBuilder(string member) { Member = member; }
        public SortDescriptorBuilder Ascending() { IsDescending = false; return this; }
        public SortDescriptorBuilder Descending() { IsDescending = true; return this; }
    }

    public class SortDescriptorFactory
    {
        internal readonly List<SortDescriptorBuilder> Sorts = new List<SortDescriptorBuilder>();
        public SortDescriptorBuilder Add(string member) { var sort = new SortDescriptorBuilder(member); Sorts.Add(sort); return sort; }
    }

    /// <summary>The model's key and fields (the client reads them from the rows as they come).</summary>
    public class DataSourceModelDescriptorFactory<T>
    {
        internal string IdField;
        public void Id<TValue>(Expression<Func<T, TValue>> expression) { IdField = ExpressionHelper.GetExpressionText(expression); }
        public void Field<TValue>(Expression<Func<T, TValue>> expression) { }
    }

    /// <summary>An Ajax data source: the read action and its data function, the page size and the initial sort.</summary>
    public class AjaxDataSourceBuilder<T> : DataSourceBuilder
    {
        internal readonly SortDescriptorFactory SortFactory = new SortDescriptorFactory();
        internal readonly DataSourceModelDescriptorFactory<T> ModelFactory = new DataSourceModelDescriptorFactory<T>();

        public AjaxDataSourceBuilder<T> Ajax() { return this; }
        public new AjaxDataSourceBuilder<T> PageSize(int pageSize) { base.PageSize(pageSize); return this; }
        public new AjaxDataSourceBuilder<T> Read(Action<CrudOperationBuilder> configurator) { base.Read(configurator); return this; }
        public AjaxDataSourceBuilder<T> Model(Action<DataSourceModelDescriptorFactory<T>> configurator) { configurator(ModelFactory); return this; }
        public AjaxDataSourceBuilder<T> Sort(Action<SortDescriptorFactory> configurator) { configurator(SortFactory); return this; }

        internal void MergeAjaxInto(TagBuilder tag)
        {
            MergeInto(tag);
            if (SortFactory.Sorts.Count > 0)
                tag.MergeAttribute("data-sort", string.Join("~", SortFactory.Sorts.Select(s => s.Member + "-" + (s.IsDescending ? "desc" : "asc"))));
            if (ModelFactory.IdField != null) tag.MergeAttribute("data-id-field", ModelFactory.IdField);
        }
    }

    public class GridBoundColumnBuilder
    {
        internal readonly string Member;
        internal string ColumnTitle, ColumnWidth, ColumnFormat;
        internal bool IsHidden, IsCurrency;
        internal GridBoundColumnBuilder(string member) { Member = member; ColumnTitle = member; }
        public GridBoundColumnBuilder Title(string title) { ColumnTitle = title; return this; }
        public GridBoundColumnBuilder Width(string width) { ColumnWidth = width; return this; }
        public GridBoundColumnBuilder Width(int width) { ColumnWidth = width + "px"; return this; }
        public GridBoundColumnBuilder Format(string format) { ColumnFormat = format; return this; }
        public GridBoundColumnBuilder Hidden(bool hidden = true) { IsHidden = hidden; return this; }
    }

    public class GridColumnFactory<T>
    {
        internal readonly List<GridBoundColumnBuilder> Columns = new List<GridBoundColumnBuilder>();
        public GridBoundColumnBuilder Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var column = new GridBoundColumnBuilder(ExpressionHelper.GetExpressionText(expression));
            Columns.Add(column);
            return column;
        }
        /// <summary>A column of amounts of money.</summary>
        public GridBoundColumnBuilder Currency<TValue>(Expression<Func<T, TValue>> expression)
        {
            var column = Bound(expression);
            column.IsCurrency = true;
            return column;
        }
    }

    /// <summary>A table whose rows the site's script reads from the data source and writes with the row template (or the columns).</summary>
    public class GridBuilder<T> : WidgetBuilder<GridBuilder<T>>
    {
        private readonly AjaxDataSourceBuilder<T> _dataSource = new AjaxDataSourceBuilder<T>();
        private readonly GridColumnFactory<T> _columns = new GridColumnFactory<T>();
        private string _rowTemplate, _detailTemplateId, _noRecords;
        private bool _selectable, _clientTemplate;

        public GridBuilder<T> DataSource(Action<AjaxDataSourceBuilder<T>> configurator) { configurator(_dataSource); return this; }
        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator) { configurator(_columns); return this; }
        public GridBuilder<T> ClientRowTemplate(string template) { _rowTemplate = template; return this; }
        public GridBuilder<T> ClientDetailTemplateId(string id) { _detailTemplateId = id; return this; }
        public GridBuilder<T> Scrollable() { return this; }
        public GridBuilder<T> Selectable() { _selectable = true; return this; }
        public GridBuilder<T> NoRecords(string text) { _noRecords = text; return this; }
        public GridBuilder<T> Events(Action<GridEventBuilder> configurator) { configurator(new GridEventBuilder(EventHandlers)); return this; }
        /// <summary>The grid as HTML to place inside a client template (a detail row's grid).</summary>
        public GridBuilder<T> ToClientTemplate() { _clientTemplate = true; return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("div", "grid");
            tag.AddCssClass("k-grid");
            _dataSource.MergeAjaxInto(tag);
            if (_rowTemplate != null) tag.MergeAttribute("data-row-template", _rowTemplate);
            if (_detailTemplateId != null) tag.MergeAttribute("data-detail-template", _detailTemplateId);
            if (_noRecords != null) tag.MergeAttribute("data-no-records", _noRecords);
            if (_selectable) tag.MergeAttribute("data-selectable", "true");
            var visible = _columns.Columns.Where(c => !c.IsHidden).ToList();
            if (visible.Count > 0)
                tag.MergeAttribute("data-columns", string.Join("|", visible.Select(c => c.Member + (c.IsCurrency ? ":c" : c.ColumnFormat != null ? ":" + c.ColumnFormat : ""))));
            var head = visible.Count == 0 ? "" : "<thead><tr>" + string.Concat(visible.Select(c => "<th" + (c.ColumnWidth == null ? "" : " style=\"width:" + c.ColumnWidth + "\"") + ">" + HttpUtility.HtmlEncode(c.ColumnTitle) + "</th>")) + "</tr></thead>";
            tag.InnerHtml = "<table class=\"k-grid-table\">" + head + "<tbody></tbody></table><div class=\"k-pager-wrap\"></div>";
            var html = tag.ToString();
            // in a client template the read URL keeps its template expressions (#=field#) unencoded
            return _clientTemplate ? html.Replace("%23", "#").Replace("%3D", "=").Replace("%3d", "=") : html;
        }
    }

    public class WindowActionsBuilder
    {
        internal readonly List<string> Actions = new List<string>();
        public WindowActionsBuilder Close() { Actions.Add("Close"); return this; }
        public WindowActionsBuilder Custom(string name) { Actions.Add(name); return this; }
    }

    public class WindowEventBuilder : EventBuilder
    {
        public WindowEventBuilder(IDictionary<string, string> h) : base(h) { }
        public WindowEventBuilder Open(string handler) { Handler("open", handler); return this; }
        public WindowEventBuilder Close(string handler) { Handler("close", handler); return this; }
    }

    public class WindowResizingSettingsBuilder
    {
        internal bool IsEnabled;
        public WindowResizingSettingsBuilder Enabled(bool enabled) { IsEnabled = enabled; return this; }
    }

    public class PopupAnimationEffectBuilder
    {
        public PopupAnimationEffectBuilder Fade(FadeDirection direction) { return this; }
        public PopupAnimationEffectBuilder Expand(ExpandDirection direction) { return this; }
        public PopupAnimationEffectBuilder Reverse(bool reverse) { return this; }
    }

    public class PopupAnimationBuilder
    {
        internal bool IsEnabled = true;
        public PopupAnimationBuilder Enable(bool enable) { IsEnabled = enable; return this; }
        public PopupAnimationBuilder Open(Action<PopupAnimationEffectBuilder> configurator) { configurator(new PopupAnimationEffectBuilder()); return this; }
        public PopupAnimationBuilder Close(Action<PopupAnimationEffectBuilder> configurator) { configurator(new PopupAnimationEffectBuilder()); return this; }
    }

    /// <summary>A hidden div with the content, made a Kendo window (modal, its size, title and actions).</summary>
    public class WindowBuilder : WidgetBuilder<WindowBuilder>
    {
        private readonly WindowActionsBuilder _actions = new WindowActionsBuilder();
        private readonly WindowResizingSettingsBuilder _resizable = new WindowResizingSettingsBuilder();
        private string _title = "", _content = "";
        private bool _modal, _visible = true, _pinned, _scrollable = true, _hasTitle = true;
        private int? _width, _height;

        public WindowBuilder Title(string title) { _title = title; return this; }
        public WindowBuilder Title(bool show) { _hasTitle = show; return this; }
        public WindowBuilder Actions(Action<WindowActionsBuilder> configurator) { configurator(_actions); return this; }
        public WindowBuilder Modal(bool modal) { _modal = modal; return this; }
        public WindowBuilder Visible(bool visible) { _visible = visible; return this; }
        public WindowBuilder Pinned(bool pinned) { _pinned = pinned; return this; }
        public WindowBuilder Scrollable(bool scrollable) { _scrollable = scrollable; return this; }
        public WindowBuilder Width(int width) { _width = width; return this; }
        public WindowBuilder Height(int height) { _height = height; return this; }
        public WindowBuilder Resizable(Action<WindowResizingSettingsBuilder> configurator) { configurator(_resizable); return this; }
        public WindowBuilder Animation(Action<PopupAnimationBuilder> configurator) { configurator(new PopupAnimationBuilder()); return this; }
        public WindowBuilder Events(Action<WindowEventBuilder> configurator) { configurator(new WindowEventBuilder(EventHandlers)); return this; }
        public WindowBuilder Content(string html) { _content = html; return this; }
        public WindowBuilder Content(Func<object, HelperResult> template) { _content = template(null).ToHtmlString(); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("div", "window");
            if (!_visible) tag.MergeAttribute("style", "display: none", false);
            tag.InnerHtml = _content;
            var settings = new Dictionary<string, string>
            {
                { "title", _hasTitle ? HttpUtility.JavaScriptStringEncode(_title, true) : "false" },
                { "modal", _modal ? "true" : "false" },
                { "visible", _visible ? "true" : "false" },
                { "pinned", _pinned ? "true" : "false" },
                { "resizable", _resizable.IsEnabled ? "true" : "false" },
                { "actions", "[" + string.Join(",", _actions.Actions.Select(a => HttpUtility.JavaScriptStringEncode(a, true))) + "]" }
            };
            if (_width.HasValue) settings["width"] = _width.Value.ToString();
            if (_height.HasValue) settings["height"] = _height.Value.ToString();
            if (!_scrollable) settings["scrollable"] = "false";
            return WithInitScript(tag, "kendoWindow", settings);
        }
    }

    public class TabStripEventBuilder : EventBuilder
    {
        public TabStripEventBuilder(IDictionary<string, string> h) : base(h) { }
        public TabStripEventBuilder Select(string handler) { Handler("select", handler); return this; }
        public TabStripEventBuilder Activate(string handler) { Handler("activate", handler); return this; }
    }

    public class TabStripItemBuilder
    {
        internal string ItemText = "", ContentUrl;
        internal bool IsSelected;
        internal readonly IDictionary<string, object> ItemAttributes = new Dictionary<string, object>();
        public TabStripItemBuilder Text(string text) { ItemText = text; return this; }
        public TabStripItemBuilder Selected(bool selected) { IsSelected = selected; return this; }
        public TabStripItemBuilder HtmlAttributes(object attributes)
        {
            foreach (var a in HtmlHelper.AnonymousObjectToHtmlAttributes(attributes)) ItemAttributes[a.Key] = a.Value;
            return this;
        }
        /// <summary>The tab's content is the action's answer, loaded when the tab opens.</summary>
        public TabStripItemBuilder LoadContentFrom(string action, string controller, object routeValues = null)
        {
            ContentUrl = new UrlHelper(HttpContext.Current.Request.RequestContext).Action(action, controller, routeValues);
            return this;
        }
    }

    public class TabStripItemFactory
    {
        internal readonly List<TabStripItemBuilder> Items = new List<TabStripItemBuilder>();
        public TabStripItemBuilder Add() { var item = new TabStripItemBuilder(); Items.Add(item); return item; }
    }

    /// <summary>The tabs (a list) and their contents' places, made a Kendo tab strip that loads each tab's URL.</summary>
    public class TabStripBuilder : WidgetBuilder<TabStripBuilder>
    {
        private readonly TabStripItemFactory _items = new TabStripItemFactory();
        private bool _animation = true;

        public TabStripBuilder Items(Action<TabStripItemFactory> configurator) { configurator(_items); return this; }
        public TabStripBuilder Animation(Action<PopupAnimationBuilder> configurator) { var a = new PopupAnimationBuilder(); configurator(a); _animation = a.IsEnabled; return this; }
        public TabStripBuilder Events(Action<TabStripEventBuilder> configurator) { configurator(new TabStripEventBuilder(EventHandlers)); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("div", "tabstrip");
            var list = new TagBuilder("ul");
            foreach (var item in _items.Items)
            {
                var li = new TagBuilder("li");
                li.MergeAttributes(item.ItemAttributes);
                if (item.IsSelected) li.AddCssClass("k-state-active");
                li.SetInnerText(item.ItemText);
                list.InnerHtml += li.ToString();
            }
            tag.InnerHtml = list.ToString() + string.Concat(_items.Items.Select(i => "<div></div>"));
            var settings = new Dictionary<string, string>
            {
                { "contentUrls", "[" + string.Join(",", _items.Items.Select(i => HttpUtility.JavaScriptStringEncode(i.ContentUrl ?? "", true))) + "]" }
            };
            if (!_animation) settings["animation"] = "false";
            return WithInitScript(tag, "kendoTabStrip", settings);
        }
    }

    public class ButtonEventBuilder : EventBuilder
    {
        public ButtonEventBuilder(IDictionary<string, string> h) : base(h) { }
        public ButtonEventBuilder Click(string handler) { Handler("click", handler); return this; }
    }

    public class ButtonBuilder : WidgetBuilder<ButtonBuilder>
    {
        private string _content = "";
        public ButtonBuilder Content(string content) { _content = content; return this; }
        public ButtonBuilder Events(Action<ButtonEventBuilder> configurator) { configurator(new ButtonEventBuilder(EventHandlers)); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("button", "button");
            tag.MergeAttribute("type", "button");
            tag.SetInnerText(_content);
            return WithInitScript(tag, "kendoButton", new Dictionary<string, string>());
        }
    }

    public class TextBoxBuilder : WidgetBuilder<TextBoxBuilder>
    {
        public override string ToHtmlString()
        {
            var tag = Tag("input", "textbox");
            tag.MergeAttribute("type", "text");
            tag.AddCssClass("k-textbox");
            return tag.ToString(TagRenderMode.SelfClosing);
        }
    }

    public class RadioButtonBuilder : WidgetBuilder<RadioButtonBuilder>
    {
        private string _label = "", _value = "";
        public RadioButtonBuilder Label(string label) { _label = label; return this; }
        public RadioButtonBuilder Value(string value) { _value = value; return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", "radiobutton");
            tag.MergeAttribute("type", "radio");
            tag.MergeAttribute("value", _value);
            tag.Attributes["id"] = tag.Attributes["id"] + "_" + _value;
            return tag.ToString(TagRenderMode.SelfClosing) + "<label for=\"" + tag.Attributes["id"] + "\">" + HttpUtility.HtmlEncode(_label) + "</label>";
        }
    }

    public class CheckBoxBuilder : WidgetBuilder<CheckBoxBuilder>
    {
        private readonly bool _checked;
        private string _label = "";
        internal CheckBoxBuilder(bool isChecked) { _checked = isChecked; }
        public CheckBoxBuilder Label(string label) { _label = label; return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", "checkbox");
            tag.MergeAttribute("type", "checkbox");
            tag.MergeAttribute("value", "true");
            if (_checked) tag.MergeAttribute("checked", "checked");
            return tag.ToString(TagRenderMode.SelfClosing) + "<label for=\"" + tag.Attributes["id"] + "\">" + HttpUtility.HtmlEncode(_label) + "</label>";
        }
    }
}
