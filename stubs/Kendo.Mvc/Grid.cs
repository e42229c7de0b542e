// Stand-in for the grid, the remote data sources and the input widgets of Kendo UI for ASP.NET MVC (not served here).
// Own code with only the builders this project's views call: each writes its element and the script that makes it a
// Kendo widget with these options (the grid a plain grid of the stand-in's client file kendo.aspnetmvc.js, which also
// reads an Ajax() data source the way the ASP.NET MVC transport does; the others Kendo UI core's widgets). Event and
// data handlers are looked up when they run, so a page may define them after the widget.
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
    public enum GridSelectionMode { Single, Multiple }

    public enum GridSelectionType { Row, Cell }

    public partial class WidgetFactory<TModel>
    {
        public GridBuilder<T> Grid<T>() where T : class { return new GridBuilder<T>(); }

        public GridBuilder<T> Grid<T>(IEnumerable<T> dataSource) where T : class { return new GridBuilder<T>(); }

        public AutoCompleteBuilder AutoComplete() { return new AutoCompleteBuilder(); }

        public DatePickerBuilder DatePicker() { return new DatePickerBuilder(); }

        public NumericTextBoxBuilder<double> NumericTextBox() { return new NumericTextBoxBuilder<double>(); }
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>JavaScript text of option values.</summary>
    internal static class Js
    {
        public static string Str(string value) { return HttpUtility.JavaScriptStringEncode(value ?? "", true); }

        /// <summary>A function calling the named handler (an expression such as "grid.filterChange") as it is when called.</summary>
        public static string Handler(string handler) { return "function(){return (" + handler + ").apply(this,arguments);}"; }

        public static string Object(IEnumerable<KeyValuePair<string, string>> options)
        {
            return "{" + string.Join(",", options.Select(o => Str(o.Key) + ":" + o.Value)) + "}";
        }

        internal static string Url(string action, string controller)
        {
            return new UrlHelper(HttpContext.Current.Request.RequestContext).Action(action, controller);
        }

        internal static string Member<T, TValue>(Expression<Func<T, TValue>> expression)
        {
            return ExpressionHelper.GetExpressionText(expression);
        }
    }

    /// <summary>A data source read from an action (Ajax(): its rows and total as ToDataSourceResult answers them).</summary>
    public class AjaxDataSourceBuilder<T>
    {
        internal readonly CrudOperationBuilder ReadOperation = new CrudOperationBuilder();
        internal int Size;
        internal bool ServerOperations = true;
        internal readonly List<string> Sorts = new List<string>();

        public AjaxDataSourceBuilder<T> Read(Action<CrudOperationBuilder> configurator) { configurator(ReadOperation); return this; }
        public AjaxDataSourceBuilder<T> PageSize(int pageSize) { Size = pageSize; return this; }
        public AjaxDataSourceBuilder<T> ServerOperation(bool enabled) { ServerOperations = enabled; return this; }
        public AjaxDataSourceBuilder<T> Sort(Action<DataSourceSortDescriptorFactory<T>> configurator) { configurator(new DataSourceSortDescriptorFactory<T>(Sorts)); return this; }

        internal string ToJs()
        {
            var options = new Dictionary<string, string> { { "type", Js.Str("aspnetmvc-ajax") }, { "transport", Js.Object(new Dictionary<string, string> { { "read", ReadOperation.ToJs() } }) } };
            if (Size > 0) options["pageSize"] = Size.ToString();
            foreach (var server in new[] { "serverPaging", "serverSorting", "serverFiltering" }) options[server] = ServerOperations ? "true" : "false";
            if (Sorts.Count > 0) options["sort"] = "[" + string.Join(",", Sorts) + "]";
            return Js.Object(options);
        }
    }

    public class DataSourceSortDescriptorFactory<T>
    {
        private readonly List<string> _sorts;
        internal DataSourceSortDescriptorFactory(List<string> sorts) { _sorts = sorts; }

        public DataSourceSortDescriptorBuilder Add<TValue>(Expression<Func<T, TValue>> expression)
        {
            var sort = new DataSourceSortDescriptorBuilder(Js.Member(expression));
            _sorts.Add(null);
            sort.Index = _sorts.Count - 1;
            sort.Sorts = _sorts;
            sort.Ascending();
            return sort;
        }
    }

    public class DataSourceSortDescriptorBuilder
    {
        private readonly string _field;
        internal int Index;
        internal List<string> Sorts;
        internal DataSourceSortDescriptorBuilder(string field) { _field = field; }

        public void Ascending() { Sorts[Index] = "{field:" + Js.Str(_field) + ",dir:\"asc\"}"; }
        public void Descending() { Sorts[Index] = "{field:" + Js.Str(_field) + ",dir:\"desc\"}"; }
    }

    public class GridBoundColumnBuilder<T>
    {
        internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        internal GridBoundColumnBuilder(string field) { Options["field"] = Js.Str(field); Options["title"] = Js.Str(field); }

        public GridBoundColumnBuilder<T> Title(string title) { Options["title"] = Js.Str(title); return this; }
        public GridBoundColumnBuilder<T> Width(string width) { Options["width"] = Js.Str(width); return this; }
        public GridBoundColumnBuilder<T> ClientTemplate(string template) { Options["template"] = Js.Str(template); return this; }
        public GridBoundColumnBuilder<T> Groupable(bool groupable) { return this; }
        public GridBoundColumnBuilder<T> Hidden(bool hidden = true) { Options["hidden"] = hidden ? "true" : "false"; return this; }
        public GridBoundColumnBuilder<T> HtmlAttributes(object attributes)
        {
            Options["attributes"] = Js.Object(HtmlHelper.AnonymousObjectToHtmlAttributes(attributes).Select(a => new KeyValuePair<string, string>(a.Key, Js.Str(Convert.ToString(a.Value)))));
            return this;
        }
    }

    public class GridColumnFactory<T>
    {
        internal readonly List<GridBoundColumnBuilder<T>> Columns = new List<GridBoundColumnBuilder<T>>();

        public GridBoundColumnBuilder<T> Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var column = new GridBoundColumnBuilder<T>(Js.Member(expression));
            Columns.Add(column);
            return column;
        }
    }

    public class PagerMessagesBuilder
    {
        internal readonly Dictionary<string, string> Messages = new Dictionary<string, string>();
        private PagerMessagesBuilder Set(string name, string text) { Messages[name] = Js.Str(text); return this; }

        public PagerMessagesBuilder Display(string text) { return Set("display", text); }
        public PagerMessagesBuilder Empty(string text) { return Set("empty", text); }
        public PagerMessagesBuilder Page(string text) { return Set("page", text); }
        public PagerMessagesBuilder Of(string text) { return Set("of", text); }
        public PagerMessagesBuilder ItemsPerPage(string text) { return Set("itemsPerPage", text); }
        public PagerMessagesBuilder First(string text) { return Set("first", text); }
        public PagerMessagesBuilder Last(string text) { return Set("last", text); }
        public PagerMessagesBuilder Next(string text) { return Set("next", text); }
        public PagerMessagesBuilder Previous(string text) { return Set("previous", text); }
        public PagerMessagesBuilder Refresh(string text) { return Set("refresh", text); }
    }

    public class PageableBuilder
    {
        internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        public PageableBuilder ButtonCount(int count) { Options["buttonCount"] = count.ToString(); return this; }
        public PageableBuilder Messages(Action<PagerMessagesBuilder> configurator)
        {
            var messages = new PagerMessagesBuilder();
            configurator(messages);
            Options["messages"] = Js.Object(messages.Messages);
            return this;
        }
    }

    public class GridScrollSettingsBuilder
    {
        internal int? ScrollHeight;
        public GridScrollSettingsBuilder Height(int height) { ScrollHeight = height; return this; }
    }

    public class GridSelectionSettingsBuilder
    {
        internal GridSelectionMode SelectionMode;
        public GridSelectionSettingsBuilder Mode(GridSelectionMode mode) { SelectionMode = mode; return this; }
        public GridSelectionSettingsBuilder Type(GridSelectionType type) { return this; }
    }

    public class GridToolBarCommandFactory<T>
    {
        internal string Html;
        public void Template(Func<object, HelperResult> template) { Html = template(null).ToHtmlString(); }
        /// <summary>A Razor template (@&lt;text&gt;) that a function of the grid returns.</summary>
        public void Template(Func<object, Func<object, HelperResult>> template) { Html = template(null)(null).ToHtmlString(); }
    }

    public class GridEventBuilder : EventBuilder
    {
        public GridEventBuilder(IDictionary<string, string> h) : base(h) { }
        public GridEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public GridEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    public class GridDataSourceFactory<T>
    {
        internal AjaxDataSourceBuilder<T> Source;
        public AjaxDataSourceBuilder<T> Ajax() { return Source = new AjaxDataSourceBuilder<T>(); }
    }

    /// <summary>A table with the columns' headers (the toolbar's HTML above it) whose rows the client reads from the data source.</summary>
    public class GridBuilder<T> : WidgetBuilder<GridBuilder<T>> where T : class
    {
        private readonly GridColumnFactory<T> _columns = new GridColumnFactory<T>();
        private readonly GridDataSourceFactory<T> _dataSource = new GridDataSourceFactory<T>();
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private string _toolbar;
        private int? _height;

        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator) { configurator(_columns); return this; }
        public GridBuilder<T> Sortable() { _options["sortable"] = "true"; return this; }
        public GridBuilder<T> Pageable() { if (!_options.ContainsKey("pageable")) _options["pageable"] = "true"; return this; }
        public GridBuilder<T> Pageable(Action<PageableBuilder> configurator)
        {
            var pageable = new PageableBuilder();
            configurator(pageable);
            _options["pageable"] = Js.Object(pageable.Options);
            return this;
        }
        public GridBuilder<T> Scrollable(Action<GridScrollSettingsBuilder> configurator)
        {
            var scroll = new GridScrollSettingsBuilder();
            configurator(scroll);
            _height = scroll.ScrollHeight;
            return this;
        }
        public GridBuilder<T> Selectable() { _options["selectable"] = Js.Str("row"); return this; }
        public GridBuilder<T> Selectable(Action<GridSelectionSettingsBuilder> configurator)
        {
            var selection = new GridSelectionSettingsBuilder();
            configurator(selection);
            _options["selectable"] = Js.Str(selection.SelectionMode == GridSelectionMode.Multiple ? "multiple row" : "row");
            return this;
        }
        public GridBuilder<T> ToolBar(Action<GridToolBarCommandFactory<T>> configurator)
        {
            var toolbar = new GridToolBarCommandFactory<T>();
            configurator(toolbar);
            _toolbar = toolbar.Html;
            return this;
        }
        public GridBuilder<T> Events(Action<GridEventBuilder> configurator) { configurator(new GridEventBuilder(EventHandlers)); return this; }
        public GridBuilder<T> DataSource(Action<GridDataSourceFactory<T>> configurator) { configurator(_dataSource); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("div", "grid");
            if (_toolbar != null) tag.InnerHtml = "<div class=\"k-toolbar k-grid-toolbar\">" + _toolbar + "</div>";
            var options = new Dictionary<string, string>(_options)
            {
                { "columns", "[" + string.Join(",", _columns.Columns.Select(c => Js.Object(c.Options))) + "]" }
            };
            if (_height.HasValue) options["height"] = _height.Value.ToString();
            if (_dataSource.Source != null) options["dataSource"] = _dataSource.Source.ToJs();
            return InitScript(tag, "kendoGrid", options);
        }
    }

    public class AutoCompleteEventBuilder : EventBuilder
    {
        public AutoCompleteEventBuilder(IDictionary<string, string> h) : base(h) { }
        public AutoCompleteEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public AutoCompleteEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    /// <summary>A text input that suggests (from a data source, when one is given) as the user types.</summary>
    public class AutoCompleteBuilder : WidgetBuilder<AutoCompleteBuilder>
    {
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private readonly DataSourceBuilder _dataSource = new DataSourceBuilder();

        public AutoCompleteBuilder DataTextField(string field) { _options["dataTextField"] = Js.Str(field); return this; }
        public AutoCompleteBuilder Filter(string filter) { _options["filter"] = Js.Str(filter); return this; }
        public AutoCompleteBuilder Placeholder(string text) { Attributes["placeholder"] = text; _options["placeholder"] = Js.Str(text); return this; }
        public AutoCompleteBuilder Delay(int milliseconds) { _options["delay"] = milliseconds.ToString(); return this; }
        public AutoCompleteBuilder Events(Action<AutoCompleteEventBuilder> configurator) { configurator(new AutoCompleteEventBuilder(EventHandlers)); return this; }
        public AutoCompleteBuilder DataSource(Action<DataSourceBuilder> configurator) { configurator(_dataSource); _options["dataSource"] = _dataSource.ToJs(); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", "autocomplete");
            return InitScript(tag, "kendoAutoComplete", _options, TagRenderMode.SelfClosing);
        }
    }

    public class DatePickerEventBuilder : EventBuilder
    {
        public DatePickerEventBuilder(IDictionary<string, string> h) : base(h) { }
        public DatePickerEventBuilder Change(string handler) { Handler("change", handler); return this; }
    }

    public class DatePickerBuilder : WidgetBuilder<DatePickerBuilder>
    {
        private DateTime? _value;

        public DatePickerBuilder Value(DateTime? value) { _value = value; return this; }
        public DatePickerBuilder Events(Action<DatePickerEventBuilder> configurator) { configurator(new DatePickerEventBuilder(EventHandlers)); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", "datepicker");
            var options = new Dictionary<string, string>();
            if (_value.HasValue) options["value"] = "new Date(" + _value.Value.Year + "," + (_value.Value.Month - 1) + "," + _value.Value.Day + ")";
            return InitScript(tag, "kendoDatePicker", options, TagRenderMode.SelfClosing);
        }
    }

    public class NumericTextBoxBuilder<T> : WidgetBuilder<NumericTextBoxBuilder<T>> where T : struct
    {
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private NumericTextBoxBuilder<T> Set(string name, double value) { _options[name] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); return this; }

        public NumericTextBoxBuilder<T> Min(double value) { return Set("min", value); }
        public NumericTextBoxBuilder<T> Max(double value) { return Set("max", value); }
        public NumericTextBoxBuilder<T> Step(double value) { return Set("step", value); }
        public NumericTextBoxBuilder<T> Value(double? value) { return value.HasValue ? Set("value", value.Value) : this; }
        public NumericTextBoxBuilder<T> Format(string format) { _options["format"] = Js.Str(format); return this; }
        public NumericTextBoxBuilder<T> DecreaseButtonTitle(string title) { _options["downArrowText"] = Js.Str(title); return this; }
        public NumericTextBoxBuilder<T> IncreaseButtonTitle(string title) { _options["upArrowText"] = Js.Str(title); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", "numerictextbox");
            if (_options.ContainsKey("value")) tag.MergeAttribute("value", _options["value"]);
            return InitScript(tag, "kendoNumericTextBox", _options, TagRenderMode.SelfClosing);
        }
    }
}
