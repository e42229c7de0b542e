// Stand-in for more builders of Kendo UI for ASP.NET MVC (not served here): the tab strip, the button, the radio button and
// the window's actions, resizing, animation and events. Own code with only what the users' portal's views call; each writes
// its element and the script that makes it a Kendo UI core widget (the tab strip loads each tab's action).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Kendo.Mvc.UI
{
    public enum FadeDirection { In, Out }
    public enum ExpandDirection { Vertical, Horizontal, Both }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class WindowActionsBuilder
    {
        internal readonly List<string> Actions = new List<string>();
        public WindowActionsBuilder Close() { Actions.Add("Close"); return this; }
        public WindowActionsBuilder Custom(string name) { Actions.Add(name); return this; }
    }

    public class WindowResizingSettingsBuilder
    {
        internal bool IsEnabled;
        public WindowResizingSettingsBuilder Enabled(bool enabled) { IsEnabled = enabled; return this; }
    }

    public class WindowEventBuilder : EventBuilder
    {
        public WindowEventBuilder(IDictionary<string, string> h) : base(h) { }
        public WindowEventBuilder Open(string handler) { Handler("open", handler); return this; }
        public WindowEventBuilder Close(string handler) { Handler("close", handler); return this; }
    }

    public class PopupAnimationEffectBuilder
    {
        /// <summary>
        /// These effect methods ignore their argument and record nothing in this stub, unlike
        /// Kendo's, which add a fade, expand or reverse effect to the popup animation.
        /// </summary>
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
        /// <summary>
        /// Only the Enable setting survives from the configurator in this stub; the open and close
        /// effects that Kendo's builder would write into the tab strip's animation are dropped.
        /// </summary>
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
                if (item.IsSelected) li.AddCssClass("k-active");
                li.SetInnerText(item.ItemText);
                list.InnerHtml += li.ToString();
            }
            tag.InnerHtml = list.ToString() + string.Concat(_items.Items.Select(i => "<div></div>"));
            var options = new Dictionary<string, string> { { "contentUrls", "[" + string.Join(",", _items.Items.Select(i => Js.Text(i.ContentUrl ?? ""))) + "]" } };
            if (!_animation) options["animation"] = "false";
            return WithInitScript(tag, "kendoTabStrip", options);
        }
    }

    /// <summary>A radio button of a group (its name), with its value and label.</summary>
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
}
