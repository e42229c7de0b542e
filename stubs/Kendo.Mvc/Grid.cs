// Stand-in for Kendo UI for ASP.NET MVC's grid and its Ajax data source (see Widgets.cs). The grid writes its element
// (with the toolbar's HTML) and the script that makes it a kendoGrid over a Kendo data source of type "aspnetmvc-ajax":
// the site's quabelor.kendo.grid.js gives Kendo UI core that transport (the read action's "page", "pageSize", "sort",
// "filter" values, its Data and Total answer) and a plain grid widget, which Kendo UI core lacks.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;
using Newtonsoft.Json;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// The grid's builders each turn a view's fluent calls into JavaScript text (quoted strings,
    /// numbers, function names, arrays) kept in dictionaries. GridBuilder.ToHtmlString then joins
    /// its own options with the column array and the data source's options into the kendoGrid start
    /// script. Js.Object leaves out any member whose value is null, so an option never set is
    /// simply absent and Kendo's default applies. Member expressions give field names by
    /// ExpressionHelper, so a nested member gives a dotted path.
    /// </summary>
    public enum GridSelectionMode { Single, Multiple }

    public enum GridSelectionType { Row, Cell }

    public enum FilterType { StartsWith, EndsWith, Contains }
}

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>A JavaScript object literal of raw values (each already JavaScript: a quoted text, a number, a function name).</summary>
    internal static class Js
    {
        internal static string Text(string value) { return JsonConvert.SerializeObject(value); }

        internal static string Object(IEnumerable<KeyValuePair<string, string>> members)
        {
            return "{" + string.Join(",", members.Where(m => m.Value != null).Select(m => Text(m.Key) + ":" + m.Value)) + "}";
        }

        internal static string MemberName<TModel, TValue>(Expression<Func<TModel, TValue>> expression)
        {
            return ExpressionHelper.GetExpressionText(expression);
        }
    }

    /// <summary>A read of a data source: the action's URL (as the request's routes make it) and the function whose answer
    /// adds values to the request.</summary>
    public class CrudOperationBuilder
    {
        internal string ReadUrl, DataHandler, Verb;
        /// <summary>Whether the URL names a controller's action (the Kendo ASP.NET MVC transport), not a plain address.</summary>
        internal bool IsAction;

        public CrudOperationBuilder Url(string url) { ReadUrl = url; return this; }

        public CrudOperationBuilder Action(string actionName, string controllerName, object routeValues = null)
        {
            ReadUrl = new UrlHelper(HttpContext.Current.Request.RequestContext).Action(actionName, controllerName, routeValues);
            IsAction = true;
            return this;
        }

        public CrudOperationBuilder Data(string handler) { DataHandler = handler; return this; }

        /// <summary>The request's method (GET by default).</summary>
        public CrudOperationBuilder Type(HttpVerbs verb) { Verb = verb.ToString().ToUpperInvariant(); return this; }
    }

    public class DataSourceSortDescriptorBuilder
    {
        internal string Field, Dir = "asc";
        public DataSourceSortDescriptorBuilder Ascending() { Dir = "asc"; return this; }
        public DataSourceSortDescriptorBuilder Descending() { Dir = "desc"; return this; }
    }

    public class DataSourceSortDescriptorFactory<T>
    {
        internal readonly List<DataSourceSortDescriptorBuilder> Sorts = new List<DataSourceSortDescriptorBuilder>();

        public DataSourceSortDescriptorBuilder Add(string field)
        {
            var sort = new DataSourceSortDescriptorBuilder { Field = field };
            Sorts.Add(sort);
            return sort;
        }

        public DataSourceSortDescriptorBuilder Add<TValue>(Expression<Func<T, TValue>> expression)
        {
            return Add(Js.MemberName(expression));
        }
    }

    public class DataSourceModelFieldBuilder
    {
        /// <summary>
        /// The argument is ignored and nothing reaches the schema, unlike Kendo, whose
        /// Editable(false) marks the field as not editable in the data source's model.
        /// </summary>
        public DataSourceModelFieldBuilder Editable(bool editable) { return this; }
    }

    public class DataSourceModelDescriptorFactory<T>
    {
        internal string IdField;
        public void Id<TValue>(Expression<Func<T, TValue>> expression) { IdField = Js.MemberName(expression); }
        public void Id(string field) { IdField = field; }
        public DataSourceModelFieldBuilder Field<TValue>(Expression<Func<T, TValue>> expression) { return new DataSourceModelFieldBuilder(); }
    }

    /// <summary>The data source of a widget: read from an action (the Ajax transport) or a URL, paged, sorted and filtered by
    /// the server (ServerOperation) or in the page.</summary>
    public class DataSourceBuilder<T>
    {
        internal readonly CrudOperationBuilder ReadOperation = new CrudOperationBuilder();
        internal int Size;
        internal bool ServerOperations = true, ServerFilters;
        internal readonly DataSourceSortDescriptorFactory<T> SortFactory = new DataSourceSortDescriptorFactory<T>();
        internal readonly DataSourceModelDescriptorFactory<T> ModelFactory = new DataSourceModelDescriptorFactory<T>();

        public DataSourceBuilder<T> Ajax() { return this; }
        public DataSourceBuilder<T> Read(Action<CrudOperationBuilder> configurator) { configurator(ReadOperation); return this; }
        public DataSourceBuilder<T> Read(string actionName, string controllerName) { ReadOperation.Action(actionName, controllerName); return this; }
        public DataSourceBuilder<T> PageSize(int pageSize) { Size = pageSize; return this; }
        public DataSourceBuilder<T> ServerOperation(bool enabled) { ServerOperations = enabled; return this; }
        public DataSourceBuilder<T> ServerFiltering(bool enabled) { ServerFilters = enabled; return this; }
        public DataSourceBuilder<T> Sort(Action<DataSourceSortDescriptorFactory<T>> configurator) { configurator(SortFactory); return this; }
        public DataSourceBuilder<T> Model(Action<DataSourceModelDescriptorFactory<T>> configurator) { configurator(ModelFactory); return this; }

        /// <summary>The model's dates (T's DateTime members), which the page reads as dates, not as the answer's "/Date(ms)/" text.</summary>
        static string DateFields()
        {
            var dates = typeof(T).GetProperties().Where(p => p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?)).ToList();
            return dates.Count == 0 ? null : Js.Object(dates.ToDictionary(p => p.Name, p => Js.Object(new Dictionary<string, string> { { "type", Js.Text("date") } })));
        }

        /// <summary>The Kendo data source's options; data: the rows bound on the server, when nothing is read.</summary>
        internal string ToJs(IEnumerable<T> data)
        {
            var options = new Dictionary<string, string>();
            if (ReadOperation.ReadUrl != null)
            {
                var read = new Dictionary<string, string> { { "url", Js.Text(ReadOperation.ReadUrl) }, { "data", ReadOperation.DataHandler }, { "type", ReadOperation.Verb == null ? null : Js.Text(ReadOperation.Verb) } };
                options["type"] = Js.Text("aspnetmvc-ajax");
                options["transport"] = Js.Object(new Dictionary<string, string> { { "read", Js.Object(read) } });
                if (ServerOperations) options["serverPaging"] = options["serverSorting"] = options["serverFiltering"] = "true";
                if (ServerFilters) options["serverFiltering"] = "true";
                options["schema"] = Js.Object(new Dictionary<string, string>
                {
                    { "data", Js.Text("Data") }, { "total", Js.Text("Total") },
                    { "model", ModelFactory.IdField == null && DateFields() == null ? null : Js.Object(new Dictionary<string, string> { { "id", ModelFactory.IdField == null ? null : Js.Text(ModelFactory.IdField) }, { "fields", DateFields() } }) }
                });
            }
            else if (data != null) options["data"] = JsonConvert.SerializeObject(data);
            if (Size > 0) options["pageSize"] = Size.ToString();
            if (SortFactory.Sorts.Any())
                options["sort"] = "[" + string.Join(",", SortFactory.Sorts.Select(s => Js.Object(new Dictionary<string, string> { { "field", Js.Text(s.Field) }, { "dir", Js.Text(s.Dir) } }))) + "]";
            return Js.Object(options);
        }
    }

    public class GridBoundColumnBuilder<T>
    {
        internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        internal bool IsHidden;

        public GridBoundColumnBuilder<T> Title(string text) { Options["title"] = Js.Text(text); return this; }
        public GridBoundColumnBuilder<T> Width(int pixels) { Options["width"] = pixels.ToString(); return this; }
        public GridBoundColumnBuilder<T> Width(string width) { Options["width"] = Js.Text(width); return this; }
        /// <summary>
        /// A hidden column is dropped from the columns array altogether, unlike Kendo, which writes
        /// it with hidden: true so that the page can still show it later.
        /// </summary>
        public GridBoundColumnBuilder<T> Hidden(bool hidden = true) { IsHidden = hidden; return this; }
        public GridBoundColumnBuilder<T> ClientTemplate(string template) { Options["template"] = Js.Text(template); return this; }
        public GridBoundColumnBuilder<T> Format(string format) { Options["format"] = Js.Text(format); return this; }
        /// <summary>
        /// The argument is ignored, unlike Kendo, which writes the column's groupable setting.
        /// </summary>
        public GridBoundColumnBuilder<T> Groupable(bool groupable) { return this; }
        public GridBoundColumnBuilder<T> Sortable(bool sortable) { Options["sortable"] = sortable ? "true" : "false"; return this; }
        /// <summary>The attributes of the column's cells.</summary>
        public GridBoundColumnBuilder<T> HtmlAttributes(object attributes)
        {
            Options["attributes"] = Js.Object(HtmlHelper.AnonymousObjectToHtmlAttributes(attributes).Select(a => new KeyValuePair<string, string>(a.Key, Js.Text(Convert.ToString(a.Value)))));
            return this;
        }
        /// <summary>A template run on the server for server-bound rows: the grid here binds by Ajax, so it is not used.</summary>
        public GridBoundColumnBuilder<T> Template(Action<T> template) { return this; }
        public GridBoundColumnBuilder<T> Template(Func<T, object> template) { return this; }
    }

    public class GridCustomCommandBuilder
    {
        internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        public GridCustomCommandBuilder Click(string handler) { Options["click"] = Js.Text(handler); return this; }
        public GridCustomCommandBuilder Text(string text) { Options["text"] = Js.Text(text); return this; }
    }

    public class GridActionCommandFactory
    {
        internal readonly List<GridCustomCommandBuilder> Commands = new List<GridCustomCommandBuilder>();

        public GridCustomCommandBuilder Custom(string name)
        {
            var command = new GridCustomCommandBuilder();
            command.Options["name"] = Js.Text(name);
            Commands.Add(command);
            return command;
        }
    }

    public class GridColumnFactory<T>
    {
        internal readonly List<GridBoundColumnBuilder<T>> Columns = new List<GridBoundColumnBuilder<T>>();

        /// <summary>A column of the member; its title is the member's display name.</summary>
        /// <summary>A column of amounts of money (shown as currency).</summary>
        public GridBoundColumnBuilder<T> Currency<TValue>(Expression<Func<T, TValue>> expression)
        {
            return Bound(expression).Format("{0:c}");
        }

        public GridBoundColumnBuilder<T> Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var column = new GridBoundColumnBuilder<T>();
            var name = Js.MemberName(expression);
            column.Options["field"] = Js.Text(name);
            var member = (expression.Body as MemberExpression)?.Member;
            var display = member == null ? null : member.GetCustomAttribute<DisplayAttribute>();
            column.Options["title"] = Js.Text(display != null ? display.GetName() : name);
            Columns.Add(column);
            return column;
        }

        /// <summary>A column of buttons (each its name, text and the page's function it runs: a kendoGrid's "command").</summary>
        public void Command(Action<GridActionCommandFactory> configurator)
        {
            var factory = new GridActionCommandFactory();
            configurator(factory);
            var column = new GridBoundColumnBuilder<T>();
            column.Options["title"] = Js.Text("");
            column.Options["command"] = "[" + string.Join(",", factory.Commands.Select(c => Js.Object(c.Options))) + "]";
            Columns.Add(column);
        }

        /// <summary>The columns shown, as a JavaScript array (also for the site's widgets that start their own grid with them).</summary>
        public string ToJavaScript() { return "[" + string.Join(",", Columns.Where(c => !c.IsHidden).Select(c => Js.Object(c.Options))) + "]"; }

        /// <summary>A column of its template alone.</summary>
        public GridBoundColumnBuilder<T> Template(Action<T> template)
        {
            var column = new GridBoundColumnBuilder<T>();
            column.Options["title"] = Js.Text("");
            Columns.Add(column);
            return column;
        }
    }

    public class PageableMessagesBuilder
    {
        internal readonly Dictionary<string, string> Messages = new Dictionary<string, string>();
        PageableMessagesBuilder Set(string name, string text) { Messages[name] = Js.Text(text); return this; }
        public PageableMessagesBuilder Display(string text) { return Set("display", text); }
        public PageableMessagesBuilder Empty(string text) { return Set("empty", text); }
        public PageableMessagesBuilder Page(string text) { return Set("page", text); }
        public PageableMessagesBuilder Of(string text) { return Set("of", text); }
        public PageableMessagesBuilder ItemsPerPage(string text) { return Set("itemsPerPage", text); }
        public PageableMessagesBuilder First(string text) { return Set("first", text); }
        public PageableMessagesBuilder Last(string text) { return Set("last", text); }
        public PageableMessagesBuilder Next(string text) { return Set("next", text); }
        public PageableMessagesBuilder Previous(string text) { return Set("previous", text); }
        public PageableMessagesBuilder Refresh(string text) { return Set("refresh", text); }
    }

    public class PageableBuilder
    {
        internal readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        public PageableBuilder ButtonCount(int count) { Options["buttonCount"] = count.ToString(); return this; }

        public PageableBuilder Messages(Action<PageableMessagesBuilder> configurator)
        {
            var messages = new PageableMessagesBuilder();
            configurator(messages);
            Options["messages"] = Js.Object(messages.Messages);
            return this;
        }
    }

    public class GridSelectionSettingsBuilder
    {
        internal bool IsEnabled = true, IsMultiple;
        public GridSelectionSettingsBuilder Enabled(bool enabled) { IsEnabled = enabled; return this; }
        public GridSelectionSettingsBuilder Mode(GridSelectionMode mode) { IsMultiple = mode == GridSelectionMode.Multiple; return this; }
        /// <summary>Rows are chosen (cells too are chosen by their row).</summary>
        public GridSelectionSettingsBuilder Type(GridSelectionType type) { return this; }
    }

    public class GridScrollSettingsBuilder
    {
        internal int HeightPixels;
        public GridScrollSettingsBuilder Height(int pixels) { HeightPixels = pixels; return this; }
    }

    public class GridToolBarCommandFactory
    {
        internal string Html;
        public GridToolBarCommandFactory Template(Func<object, HelperResult> template) { Html = template(null).ToHtmlString(); return this; }
        public GridToolBarCommandFactory Template(string html) { Html = html; return this; }
        /// <summary>A Razor template (@&lt;text&gt;) that a function of the grid returns.</summary>
        public GridToolBarCommandFactory Template(Func<object, Func<object, HelperResult>> template) { Html = template(null)(null).ToHtmlString(); return this; }
    }

    public class GridEventBuilder : EventBuilder
    {
        public GridEventBuilder(IDictionary<string, string> h) : base(h) { }
        public GridEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public GridEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    /// <summary>A grid of rows of T: its columns, data source, pager, selection, sorting, toolbar and row template.</summary>
    public class GridBuilder<T> : WidgetBuilder<GridBuilder<T>>
    {
        private readonly IEnumerable<T> _data;
        private readonly GridColumnFactory<T> _columns = new GridColumnFactory<T>();
        private readonly DataSourceBuilder<T> _dataSource = new DataSourceBuilder<T>();
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private string _toolbar;
        private bool _clientTemplate;

        public GridBuilder(IEnumerable<T> data) { _data = data; }

        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator) { configurator(_columns); return this; }
        public GridBuilder<T> DataSource(Action<DataSourceBuilder<T>> configurator) { configurator(_dataSource); return this; }
        public GridBuilder<T> Events(Action<GridEventBuilder> configurator) { configurator(new GridEventBuilder(EventHandlers)); return this; }
        public GridBuilder<T> Pageable() { if (!_options.ContainsKey("pageable")) _options["pageable"] = "true"; return this; }

        public GridBuilder<T> Pageable(Action<PageableBuilder> configurator)
        {
            var pageable = new PageableBuilder();
            configurator(pageable);
            _options["pageable"] = Js.Object(pageable.Options);
            return this;
        }

        public GridBuilder<T> Sortable() { _options["sortable"] = "true"; return this; }
        public GridBuilder<T> Sortable(bool enabled) { _options["sortable"] = enabled ? "true" : "false"; return this; }
        public GridBuilder<T> Selectable() { _options["selectable"] = Js.Text("row"); return this; }

        public GridBuilder<T> Selectable(Action<GridSelectionSettingsBuilder> configurator)
        {
            var selection = new GridSelectionSettingsBuilder();
            configurator(selection);
            _options["selectable"] = selection.IsEnabled ? Js.Text(selection.IsMultiple ? "multiple, row" : "row") : "false";
            return this;
        }

        public GridBuilder<T> Scrollable() { return this; }

        public GridBuilder<T> Scrollable(Action<GridScrollSettingsBuilder> configurator)
        {
            var scroll = new GridScrollSettingsBuilder();
            configurator(scroll);
            if (scroll.HeightPixels > 0) _options["height"] = scroll.HeightPixels.ToString();
            return this;
        }

        /// <summary>
        /// Nothing is written, unlike Kendo, which turns on the grid's keyboard navigation
        /// (navigatable: true).
        /// </summary>
        public GridBuilder<T> Navigatable() { return this; }
        public GridBuilder<T> AutoBind(bool autoBind) { _options["autoBind"] = autoBind ? "true" : "false"; return this; }
        public GridBuilder<T> ClientRowTemplate(string template) { _options["rowTemplate"] = Js.Text(template); return this; }
        /// <summary>The template (a script element's ID) of the row's details, which open under it.</summary>
        public GridBuilder<T> ClientDetailTemplateId(string id) { _options["detailTemplate"] = "kendo.template(jQuery(" + Js.Text("#" + id) + ").html())"; return this; }
        /// <summary>The text shown when there are no rows.</summary>
        public GridBuilder<T> NoRecords(string text) { _options["noRecords"] = Js.Object(new Dictionary<string, string> { { "template", Js.Text(text) } }); return this; }
        /// <summary>The grid as HTML inside a client template (a detail row's grid): its script made safe there, the read URL keeping
        /// the template's expressions (#=field#).</summary>
        public GridBuilder<T> ToClientTemplate() { _clientTemplate = true; return this; }

        public GridBuilder<T> ToolBar(Action<GridToolBarCommandFactory> configurator)
        {
            var toolbar = new GridToolBarCommandFactory();
            configurator(toolbar);
            _toolbar = toolbar.Html;
            return this;
        }

        public override string ToHtmlString()
        {
            IsClientTemplate |= _clientTemplate;
            var tag = Tag("div", "grid");
            if (_toolbar != null) tag.InnerHtml = "<div class=\"k-header k-grid-toolbar\">" + _toolbar + "</div>";
            var options = new Dictionary<string, string>(_options)
            {
                { "columns", _columns.ToJavaScript() },
                { "dataSource", _dataSource.ToJs(_data) }
            };
            var html = WithInitScript(tag, "kendoGrid", options);
            return _clientTemplate ? html.Replace("%23", "#").Replace("%3D", "=").Replace("%3d", "=").Replace("</script>", "<\\/script>") : html;
        }
    }
}
