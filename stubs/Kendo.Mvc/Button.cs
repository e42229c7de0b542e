// Stand-in for Kendo UI for ASP.NET MVC's Button builder (Telerik, not served here) and the model-less widget factory the
// kiosk's views cast Html.Kendo() to. Own code with only the members this project's views call. A button writes a button
// element and the script that makes it a Kendo UI core button with its click handler (a function's name or its text);
// ToClientTemplate writes it for a Kendo client template (its script's end as <\/script>).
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
}

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>The factory of the widgets that need no model (the views cast Html.Kendo() to it).</summary>
    public class WidgetFactory
    {
        protected readonly HtmlHelper Html;

        public WidgetFactory(HtmlHelper html) { Html = html; }

        public ButtonBuilder Button() { return new ButtonBuilder(); }

        public GridBuilder<T> Grid<T>() { return new GridBuilder<T>(null); }
    }

    /// <summary>A widget's builder whose output a Kendo client template can hold.</summary>
    public abstract class WidgetBuilderBase<TComponent, TBuilder> : WidgetBuilder<TBuilder> where TBuilder : WidgetBuilderBase<TComponent, TBuilder>
    {
        /// <summary>The element and the script that starts the widget (the script's text at once, once the page is ready).</summary>
        protected string WithScript(TagBuilder tag, string script)
        {
            return tag.ToString() + "<script>jQuery(function(){" + script + "});<" + (IsClientTemplate ? "\\" : "") + "/script>";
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
}
