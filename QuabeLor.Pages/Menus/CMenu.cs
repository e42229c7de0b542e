using System.Collections.Generic;
using System.Threading;
using System.Web.Mvc.Ajax;
using QuabeLor.Pages.Models;

namespace QuabeLor.Pages.Menus
{
    /// <summary>A module's left menu, rendered by the shared view _MenuModuleLeft.</summary>
    public class CMenu
    {
        public CMenu() { Items = new List<MenuItemData>(); }

        public string Name { get; set; }
        public IList<MenuItemData> Items { get; private set; }

        /// <summary>A new top-level entry, which the caller fills: a link loaded by AJAX (into its AjaxOptions' target) or a script call.</summary>
        public MenuItemData AddItem()
        {
            var item = new MenuItemData { AjaxRequest = true };
            Items.Add(item);
            return item;
        }

        /// <summary>A top-level entry, shown only when the operator holds securityKey (see <see cref="MenuItemData.AddChild"/>).</summary>
        public MenuItemData AddItem(string text, string iconClass, string action, string controller, string securityKey,
                                    bool ajaxRequest = false, string updateTarget = "")
        {
            return MenuItemData.Add(Items, new MenuItemData(), text, iconClass, action, controller, securityKey, ajaxRequest, updateTarget, "", false, null);
        }
    }

    public class MenuItemData
    {
        public MenuItemData()
        {
            ChildItems = new List<MenuItemData>();
            AjaxOptions = new AjaxOptions();
        }

        public string Text { get; set; }
        public string IconClass { get; set; }
        public string Action { get; set; }
        public string Controller { get; set; }
        public object RouteValues { get; set; }
        public IList<MenuItemData> ChildItems { get; private set; }
        /// <summary>The entry only groups others (it has no action or script of its own); the menu leaves out such an entry when it has none.</summary>
        public bool IsParent { get { return string.IsNullOrEmpty(Action) && string.IsNullOrEmpty(JavaScriptCall); } }
        /// <summary>The link loads its target by AJAX with <see cref="AjaxOptions"/>.</summary>
        public bool AjaxRequest { get; set; }
        public AjaxOptions AjaxOptions { get; set; }
        /// <summary>The link is opened by the client-side JIT router instead of an AJAX request.</summary>
        public bool JITRouter { get; set; }
        public string JavaScriptCall { get; set; }
        public bool RestartBreadCrumb { get; set; }
        public ShortcutKey ShortcutKey { get; set; }
        public Dictionary<string, object> HtmlAtributesDictionary { get; set; }
        public Dictionary<string, object> LinkHtmlAtributesDictionary { get; set; }

        /// <summary>
        /// A child entry: a link to action of controller, loaded by AJAX into updateTarget (a selector) when ajaxRequest.
        /// It is added only when the signed-in user's principal is in the role securityKey (an operator's: its security
        /// keys; none or "SemSeguranca": always); else the entry is
        /// returned unattached, so that what the caller adds to it is not shown either.
        /// </summary>
        public MenuItemDataChild AddChild(string text, string iconClass, string action, string controller, string securityKey,
                                          bool ajaxRequest = false, string updateTarget = "", string javaScriptCall = "",
                                          bool restartBreadCrumb = false, object routeValues = null)
        {
            return Add(ChildItems, new MenuItemDataChild(), text, iconClass, action, controller, securityKey, ajaxRequest, updateTarget,
                       javaScriptCall, restartBreadCrumb, routeValues);
        }

        /// <summary>Drops the child when nothing was added to it (none of its entries' keys is the operator's).</summary>
        public void RemoveItemIfNoChildren(MenuItemData child)
        {
            if (child.ChildItems.Count == 0) ChildItems.Remove(child);
        }

        internal static T Add<T>(IList<MenuItemData> list, T item, string text, string iconClass, string action, string controller,
                                 string securityKey, bool ajaxRequest, string updateTarget, string javaScriptCall, bool restartBreadCrumb,
                                 object routeValues) where T : MenuItemData
        {
            item.Text = text;
            item.IconClass = iconClass;
            item.Action = action;
            item.Controller = controller;
            item.RouteValues = routeValues;
            item.AjaxRequest = ajaxRequest;
            item.AjaxOptions.UpdateTargetId = updateTarget;
            item.JavaScriptCall = javaScriptCall;
            item.RestartBreadCrumb = restartBreadCrumb;
            if (string.IsNullOrEmpty(securityKey) || securityKey == "SemSeguranca" || Thread.CurrentPrincipal.IsInRole(securityKey)) list.Add(item);
            return item;
        }
    }

    /// <summary>An entry of the second level, whose own entries are the third.</summary>
    public class MenuItemDataChild : MenuItemData
    {
        public MenuItemDataChild AddSubChild(string text, string iconClass, string action, string controller, string securityKey,
                                             bool ajaxRequest = false, string updateTarget = "", string javaScriptCall = "",
                                             bool restartBreadCrumb = false, object routeValues = null,
                                             Dictionary<string, object> htmlAtributes = null, Dictionary<string, object> linkHtmlAtributes = null)
        {
            var child = AddChild(text, iconClass, action, controller, securityKey, ajaxRequest, updateTarget, javaScriptCall, restartBreadCrumb, routeValues);
            child.HtmlAtributesDictionary = htmlAtributes;
            child.LinkHtmlAtributesDictionary = linkHtmlAtributes;
            return child;
        }
    }
}

namespace QuabeLor.Pages.Models
{
    /// <summary>A keyboard shortcut of a menu item: its badge text, its tooltip and the key codes that trigger it.</summary>
    public class ShortcutKey
    {
        public ShortcutKey(string name, params int[] keyCodes) : this(name, null, keyCodes) { }

        public ShortcutKey(string name, string title, params int[] keyCodes)
        {
            Name = name;
            Title = title;
            KeyCodes = keyCodes;
        }

        public string Name { get; set; }
        public string Title { get; set; }
        public int[] KeyCodes { get; set; }
    }
}
