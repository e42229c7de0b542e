// Stand-in for Kendo UI for ASP.NET MVC's input widgets (see Widgets.cs): each writes its input (or window element) and
// the script that makes it the Kendo UI core widget with these options.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using Kendo.Mvc.UI;

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>A text input that suggests the items of its read (filtered on the typed text).</summary>
    public class AutoCompleteBuilder : DropDownListBuilder
    {
        public new AutoCompleteBuilder Name(string name) { base.Name(name); return this; }
        public new AutoCompleteBuilder DataTextField(string field) { base.DataTextField(field); return this; }
        public new AutoCompleteBuilder HtmlAttributes(object attributes) { base.HtmlAttributes(attributes); return this; }
        public new AutoCompleteBuilder Events(Action<DropDownListEventBuilder> configurator) { base.Events(configurator); return this; }
        public new AutoCompleteBuilder DataSource(Action<DataSourceBuilder<object>> configurator) { base.DataSource(configurator); return this; }
        public AutoCompleteBuilder Filter(FilterType filter) { Options["filter"] = Js.Text(filter.ToString().ToLowerInvariant()); return this; }
        public new AutoCompleteBuilder Filter(string filter) { Options["filter"] = Js.Text(filter); return this; }
        public AutoCompleteBuilder Placeholder(string text) { Options["placeholder"] = Js.Text(text); return this; }
        public AutoCompleteBuilder Delay(int milliseconds) { Options["delay"] = milliseconds.ToString(); return this; }
        public AutoCompleteBuilder MinLength(int length) { Options["minLength"] = length.ToString(); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", "autocomplete");
            var settings = new Dictionary<string, string>(Options);
            if (Source != null) settings["dataSource"] = SourceJs();
            else settings["noDataTemplate"] = "false"; // (a search box without suggestions opens no "No data found." list)
            return WithInitScript(tag, "kendoAutoComplete", settings);
        }
    }

    public class InputEventBuilder : EventBuilder
    {
        public InputEventBuilder(IDictionary<string, string> h) : base(h) { }
        public InputEventBuilder Change(string handler) { Handler("change", handler); return this; }
    }

    /// <summary>A date picker, a numeric text box, or a plain text box (no widget).</summary>
    public class InputBuilder : WidgetBuilder<InputBuilder>
    {
        private readonly string _role, _plugin;
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private string _value;

        public InputBuilder(string role, string plugin) { _role = role; _plugin = plugin; }

        public InputBuilder Value(object value)
        {
            _value = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            // a date picker's value is the day (its time is not shown, nor sent with the day)
            if (value is DateTime) _options["value"] = "new Date(" + Js.Text(((DateTime)value).ToString(_role == "datepicker" ? "yyyy-MM-ddT00:00:00" : "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)) + ")";
            else if (value != null) _options["value"] = Js.Text(_value);
            return this;
        }

        public InputBuilder Format(string format) { _options["format"] = Js.Text(format); return this; }
        public InputBuilder Min(object min) { _options["min"] = Js.Text(Convert.ToString(min, CultureInfo.InvariantCulture)); return this; }
        public InputBuilder Max(object max) { _options["max"] = Js.Text(Convert.ToString(max, CultureInfo.InvariantCulture)); return this; }
        public InputBuilder Step(object step) { _options["step"] = Convert.ToString(step, CultureInfo.InvariantCulture); return this; }
        public InputBuilder Enable(bool enable) { _options["enable"] = enable ? "true" : "false"; return this; }
        public InputBuilder Placeholder(string text) { Attributes["placeholder"] = text; return this; }
        public InputBuilder IncreaseButtonTitle(string title) { _options["upArrowText"] = Js.Text(title); return this; }
        public InputBuilder DecreaseButtonTitle(string title) { _options["downArrowText"] = Js.Text(title); return this; }
        public InputBuilder Events(Action<InputEventBuilder> configurator) { configurator(new InputEventBuilder(EventHandlers)); return this; }

        public override string ToHtmlString()
        {
            var tag = Tag("input", _role);
            if (_value != null) tag.MergeAttribute("value", _value);
            if (_plugin == null)
            {
                tag.AddCssClass("k-textbox");
                return tag.ToString(TagRenderMode.SelfClosing);
            }
            return WithInitScript(tag, _plugin, _options);
        }
    }

    public class WindowPositionSettingsBuilder
    {
        internal readonly Dictionary<string, string> Position = new Dictionary<string, string>();
        public WindowPositionSettingsBuilder Left(int pixels) { Position["left"] = pixels.ToString(); return this; }
        public WindowPositionSettingsBuilder Top(int pixels) { Position["top"] = pixels.ToString(); return this; }
    }

    /// <summary>A Kendo window over its content; its handlers are the script's options only (no data-open, data-close: kendo.bind
    /// of the window's element, as the pages' open handlers run it, would set them again and redraw its title bar).</summary>
    public class WindowBuilder : WidgetBuilder<WindowBuilder>
    {
        private readonly Dictionary<string, string> _options = new Dictionary<string, string>();
        private string _content = "";

        public WindowBuilder Title(string title) { _options["title"] = Js.Text(title); return this; }
        public WindowBuilder Content(string html) { _content = html; return this; }
        public WindowBuilder Content(Func<object, HelperResult> template) { _content = template(null).ToHtmlString(); return this; }
        public WindowBuilder Modal(bool modal) { _options["modal"] = modal ? "true" : "false"; return this; }
        public WindowBuilder Visible(bool visible) { _options["visible"] = visible ? "true" : "false"; return this; }
        public WindowBuilder Width(int pixels) { _options["width"] = pixels.ToString(); return this; }
        public WindowBuilder Height(int pixels) { _options["height"] = pixels.ToString(); return this; }
        /// <summary>Without a title bar (false).</summary>
        public WindowBuilder Title(bool show) { if (!show) _options["title"] = "false"; return this; }
        public WindowBuilder Pinned(bool pinned) { _options["pinned"] = pinned ? "true" : "false"; return this; }
        public WindowBuilder Scrollable(bool scrollable) { _options["scrollable"] = scrollable ? "true" : "false"; return this; }
        public WindowBuilder Actions(Action<WindowActionsBuilder> configurator)
        {
            var actions = new WindowActionsBuilder();
            configurator(actions);
            _options["actions"] = "[" + string.Join(",", actions.Actions.Select(Js.Text)) + "]";
            return this;
        }
        public WindowBuilder Resizable(Action<WindowResizingSettingsBuilder> configurator)
        {
            var resizing = new WindowResizingSettingsBuilder();
            configurator(resizing);
            _options["resizable"] = resizing.IsEnabled ? "true" : "false";
            return this;
        }
        /// <summary>
        /// The open and close effects set here are built on a builder that is then dropped, so this
        /// stub's window script carries no animation option, unlike Kendo's builder, which writes
        /// them into the window's animation.
        /// </summary>
        public WindowBuilder Animation(Action<PopupAnimationBuilder> configurator) { configurator(new PopupAnimationBuilder()); return this; }
        public WindowBuilder Events(Action<WindowEventBuilder> configurator) { configurator(new WindowEventBuilder(EventHandlers)); return this; }

        public WindowBuilder Position(Action<WindowPositionSettingsBuilder> configurator)
        {
            var position = new WindowPositionSettingsBuilder();
            configurator(position);
            _options["position"] = Js.Object(position.Position);
            return this;
        }

        public override string ToHtmlString()
        {
            var tag = Tag("div", "window");
            foreach (var e in EventHandlers) tag.Attributes.Remove("data-" + e.Key.ToLowerInvariant());
            tag.InnerHtml = _content;
            return WithInitScript(tag, "kendoWindow", _options);
        }
    }

    /// <summary>A check box of a model's member (its hidden false value, as MVC's CheckBoxFor posts it).</summary>
    public class CheckBoxBuilder : IHtmlString
    {
        private readonly string _name;
        private readonly bool _checked;
        private bool _enabled = true;

        public CheckBoxBuilder(string name, bool isChecked) { _name = name; _checked = isChecked; }

        public CheckBoxBuilder Enable(bool enabled) { _enabled = enabled; return this; }
        private string _label;
        public CheckBoxBuilder Label(string label) { _label = label; return this; }
        private readonly Dictionary<string, object> _attributes = new Dictionary<string, object>();
        public CheckBoxBuilder HtmlAttributes(object attributes)
        {
            foreach (var a in HtmlHelper.AnonymousObjectToHtmlAttributes(attributes)) _attributes[a.Key] = a.Value;
            return this;
        }

        public string ToHtmlString()
        {
            var input = new TagBuilder("input");
            input.MergeAttribute("type", "checkbox");
            input.MergeAttribute("name", _name);
            input.MergeAttribute("id", TagBuilder.CreateSanitizedId(_name));
            input.MergeAttribute("value", "true");
            input.MergeAttributes(_attributes);
            input.AddCssClass("k-checkbox");
            if (_checked) input.MergeAttribute("checked", "checked");
            if (!_enabled) input.MergeAttribute("disabled", "disabled");
            return input.ToString(TagRenderMode.SelfClosing) + (_label == null ? "" : "<label class=\"k-checkbox-label\" for=\"" + TagBuilder.CreateSanitizedId(_name) + "\">" + HttpUtility.HtmlEncode(_label) + "</label>")
                + "<input type=\"hidden\" name=\"" + HttpUtilityEncode(_name) + "\" value=\"false\" />";
        }

        private static string HttpUtilityEncode(string s) { return HttpUtility.HtmlAttributeEncode(s); }

        public override string ToString() { return ToHtmlString(); }
    }
}
