// Stand-in for Kendo UI for ASP.NET MVC's Button and Grid builders (Telerik, not served here). Own code with only the
// members this project's views call. A button writes a button element and the script that makes it a Kendo UI core
// button with its click handler (a function's name or its text). The grid, which Kendo UI core lacks, writes an element
// and the script that starts the site's own grid widget (Scripts/quabelor.kendo.grid.js, the jQuery plugin
// kendoGrid) with its columns and its data source (the read action, paged, sorted and filtered on the server).
// ToClientTemplate writes either for a Kendo client template (its script's end as <\/script>).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using Kendo.Mvc.UI.Fluent;
using Newtonsoft.Json;

namespace Kendo.Mvc.UI
{
    public class Button { }

    public class Grid<T> { }
}

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>The factory of the widgets that need no model (the views cast Html.Kendo() to it).</summary>
    public class WidgetFactory
    {
        protected readonly HtmlHelper Html;

        public WidgetFactory(HtmlHelper html) { Html = html; }

        public ButtonBuilder Button() { return new ButtonBuilder(); }

        public GridBuilder<T> Grid<T>() where T : class { return new GridBuilder<T>(new UrlHelper(Html.ViewContext.RequestContext)); }
    }

    /// <summary>A widget's builder whose output a Kendo client template can hold.</summary>
    public abstract class WidgetBuilderBase<TComponent, TBuilder> : WidgetBuilder<TBuilder> where TBuilder : WidgetBuilderBase<TComponent, TBuilder>
    {
        protected bool IsClientTemplate;

        /// <summary>The element and the script that starts the widget (the script's text at once, once the page is ready).</summary>
        protected string WithScript(TagBuilder tag, string script)
        {
            return tag.ToString() + "<script>jQuery(function(){" + script + "});<" + (IsClientTemplate ? "\\" : "") + "/script>";
        }

        public IHtmlString ToClientTemplate()
        {
            IsClientTemplate = true;
            return MvcHtmlString.Create(ToHtmlString());
        }

        /// <summary>The selector of the element of this id (no '#', which a client template would read).</summary>
        protected static string ById(string id)
        {
            return "jQuery(document.getElementById(" + JsonConvert.ToString(id) + "))";
        }
    }

    public class ButtonEventBuilder : EventBuilder
    {
        public ButtonEventBuilder(IDictionary<string, string> h) : base(h) { }
        public ButtonEventBuilder Click(string handler) { Handler("click", handler); return this; }
        /// <summary>The handler written inline (a function's text).</summary>
        public ButtonEventBuilder Click(Func<object, object> handler) { Handler("click", Convert.ToString(handler(null) is IHtmlString ? ((IHtmlString)handler(null)).ToHtmlString() : handler(null))); return this; }
    }

    /// <summary>A button (its content and image) made a Kendo UI core button with its click handler (no data-role: a
    /// template's kendo.bind leaves it as it is).</summary>
    public class ButtonBuilder : WidgetBuilderBase<Button, ButtonBuilder>
    {
        private string _content = "", _imageUrl;

        public ButtonBuilder Content(string content) { _content = content; return this; }
        public ButtonBuilder ImageUrl(string url) { _imageUrl = url; return this; }
        public ButtonBuilder Events(Action<ButtonEventBuilder> configurator) { configurator(new ButtonEventBuilder(EventHandlers)); return this; }

        public override string ToHtmlString()
        {
            var tag = new TagBuilder("button");
            tag.MergeAttributes(Attributes);
            tag.MergeAttribute("id", WidgetName);
            tag.MergeAttribute("type", "button");
            tag.AddCssClass("k-button");
            tag.InnerHtml = (_imageUrl == null ? "" : "<img class=\"k-image\" alt=\"\" src=\"" + HttpUtility.HtmlAttributeEncode(_imageUrl) + "\" />") + _content;
            string click;
            var settings = EventHandlers.TryGetValue("click", out click) ? "{click:" + click + "}" : "";
            return WithScript(tag, ById(tag.Attributes["id"]) + ".kendoButton(" + settings + ");");
        }
    }

    public class GridColumnBuilder
    {
        internal readonly Dictionary<string, object> Options = new Dictionary<string, object>();

        public GridColumnBuilder Title(string title) { Options["title"] = title; return this; }
        public GridColumnBuilder Width(string width) { Options["width"] = width; return this; }
        public GridColumnBuilder Width(int width) { Options["width"] = width + "px"; return this; }
        public GridColumnBuilder Format(string format) { Options["format"] = format; return this; }
        public GridColumnBuilder Hidden() { Options["hidden"] = true; return this; }
        public GridColumnBuilder Hidden(bool hidden) { Options["hidden"] = hidden; return this; }
        /// <summary>The cell's Kendo template (as written for a page's template: its '#' escaped as '\#').</summary>
        public GridColumnBuilder ClientTemplate(string template) { Options["template"] = template; return this; }
    }

    public class GridCustomCommandBuilder
    {
        internal readonly Dictionary<string, object> Options = new Dictionary<string, object>();
        public GridCustomCommandBuilder Click(string handler) { Options["click"] = handler; return this; }
        public GridCustomCommandBuilder Text(string text) { Options["text"] = text; return this; }
    }

    public class GridActionCommandFactory
    {
        internal readonly List<GridCustomCommandBuilder> Commands = new List<GridCustomCommandBuilder>();
        public GridCustomCommandBuilder Custom(string name)
        {
            var command = new GridCustomCommandBuilder();
            command.Options["name"] = name;
            Commands.Add(command);
            return command;
        }
    }

    public class GridColumnFactory<T>
    {
        public readonly List<Dictionary<string, object>> Columns = new List<Dictionary<string, object>>();

        public GridColumnBuilder Bound<TValue>(Expression<Func<T, TValue>> expression)
        {
            var column = new GridColumnBuilder();
            column.Options["field"] = ExpressionHelper.GetExpressionText(expression);
            Columns.Add(column.Options);
            return column;
        }

        public void Command(Action<GridActionCommandFactory> configurator)
        {
            var factory = new GridActionCommandFactory();
            configurator(factory);
            Columns.Add(new Dictionary<string, object> { { "command", factory.Commands.Select(c => c.Options).ToList() } });
        }
    }

    public class GridEventBuilder : EventBuilder
    {
        public GridEventBuilder(IDictionary<string, string> h) : base(h) { }
        public GridEventBuilder Change(string handler) { Handler("change", handler); return this; }
        public GridEventBuilder DataBound(string handler) { Handler("dataBound", handler); return this; }
    }

    public class PageableBuilder
    {
        internal int Buttons = 10;
        public PageableBuilder ButtonCount(int count) { Buttons = count; return this; }
    }

    public class CrudOperationBuilderWithAction
    {
        private readonly UrlHelper _url;
        internal string ReadUrl, DataHandler, Verb = "POST";
        public CrudOperationBuilderWithAction(UrlHelper url) { _url = url; }
        public CrudOperationBuilderWithAction Action(string action, string controller) { ReadUrl = _url.Action(action, controller); return this; }
        public CrudOperationBuilderWithAction Action(string action, string controller, object routeValues) { ReadUrl = _url.Action(action, controller, routeValues); return this; }
        public CrudOperationBuilderWithAction Data(string handler) { DataHandler = handler; return this; }
        public CrudOperationBuilderWithAction Type(HttpVerbs verb) { Verb = verb.ToString().ToUpperInvariant(); return this; }
    }

    public class DataSourceSortDescriptorFactory
    {
        internal readonly List<Dictionary<string, string>> Sorts = new List<Dictionary<string, string>>();
        private Dictionary<string, string> _last;
        public DataSourceSortDescriptorFactory Add(string field) { Sorts.Add(_last = new Dictionary<string, string> { { "field", field }, { "dir", "asc" } }); return this; }
        public DataSourceSortDescriptorFactory Descending() { _last["dir"] = "desc"; return this; }
        public DataSourceSortDescriptorFactory Ascending() { _last["dir"] = "asc"; return this; }
    }

    public class DataSourceModelDescriptorFactory
    {
        internal string IdField;
        public void Id(string field) { IdField = field; }
    }

    public class AjaxDataSourceBuilder
    {
        private readonly UrlHelper _url;
        internal readonly CrudOperationBuilderWithAction Reader;
        internal readonly DataSourceSortDescriptorFactory Sorter = new DataSourceSortDescriptorFactory();
        internal readonly DataSourceModelDescriptorFactory Modeller = new DataSourceModelDescriptorFactory();
        internal int Size = 10;
        internal bool Server = true;

        public AjaxDataSourceBuilder(UrlHelper url) { _url = url; Reader = new CrudOperationBuilderWithAction(url); }
        public AjaxDataSourceBuilder ServerOperation(bool server) { Server = server; return this; }
        public AjaxDataSourceBuilder Read(Action<CrudOperationBuilderWithAction> configurator) { configurator(Reader); return this; }
        public AjaxDataSourceBuilder PageSize(int size) { Size = size; return this; }
        public AjaxDataSourceBuilder Model(Action<DataSourceModelDescriptorFactory> configurator) { configurator(Modeller); return this; }
        public AjaxDataSourceBuilder Sort(Action<DataSourceSortDescriptorFactory> configurator) { configurator(Sorter); return this; }

        /// <summary>The options of the client's data source (the read action's URL, verb and parameters' function; paging, sort).</summary>
        internal Dictionary<string, object> ToOptions()
        {
            return new Dictionary<string, object>
            {
                { "read", Reader.ReadUrl }, { "type", Reader.Verb }, { "data", Reader.DataHandler }, { "pageSize", Size },
                { "serverOperation", Server }, { "sort", Sorter.Sorts }, { "id", Modeller.IdField }
            };
        }
    }

    public class DataSourceFactory
    {
        private readonly UrlHelper _url;
        internal AjaxDataSourceBuilder Builder;
        public DataSourceFactory(UrlHelper url) { _url = url; }
        public AjaxDataSourceBuilder Ajax() { return Builder = new AjaxDataSourceBuilder(_url); }
    }

    /// <summary>A grid: its columns and the data source the client reads, written as the site's grid widget.</summary>
    public class GridBuilder<T> : WidgetBuilderBase<Grid<T>, GridBuilder<T>> where T : class
    {
        private readonly UrlHelper _url;
        private readonly GridColumnFactory<T> _columns = new GridColumnFactory<T>();
        private readonly PageableBuilder _pageable = new PageableBuilder();
        private DataSourceFactory _dataSource;
        private bool _sortable, _selectable, _paged;

        public GridBuilder(UrlHelper url) { _url = url; }

        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> configurator) { configurator(_columns); return this; }
        public GridBuilder<T> Pageable(Action<PageableBuilder> configurator) { _paged = true; configurator(_pageable); return this; }
        public GridBuilder<T> Sortable() { _sortable = true; return this; }
        public GridBuilder<T> Selectable() { _selectable = true; return this; }
        public GridBuilder<T> Events(Action<GridEventBuilder> configurator) { configurator(new GridEventBuilder(EventHandlers)); return this; }
        public GridBuilder<T> DataSource(Action<DataSourceFactory> configurator) { configurator(_dataSource = new DataSourceFactory(_url)); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("div", "grid");
            var columns = _columns.Columns.Select(c => c.ContainsKey("template") && !IsClientTemplate
                ? c.ToDictionary(o => o.Key, o => o.Key == "template" ? (object)((string)o.Value).Replace("\\#", "#") : o.Value) : c).ToList();
            var options = new Dictionary<string, object>
            {
                { "columns", columns }, { "pageable", _paged ? (object)new { buttonCount = _pageable.Buttons } : false },
                { "sortable", _sortable }, { "selectable", _selectable },
                { "dataSource", _dataSource == null || _dataSource.Builder == null ? null : _dataSource.Builder.ToOptions() }
            };
            var handlers = string.Concat(EventHandlers.Select(e => ",\"" + e.Key + "\":" + e.Value));
            return WithScript(tag, ById(tag.Attributes["id"]) + ".kendoGrid(jQuery.extend(" + JsonConvert.SerializeObject(options) + ",{" + handlers.TrimStart(',') + "}));");
        }
    }
}
