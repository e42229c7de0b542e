using System.Collections.Generic;
using System.Web.Mvc.Ajax;

namespace QuabeLor.Pages.Menus
{
    /// <summary>A module's left menu, rendered by the shared view _MenuModuleLeft.</summary>
    public class CMenu
    {
        public CMenu() { Items = new List<MenuItemData>(); }

        public string Name { get; set; }
        public IList<MenuItemData> Items { get; private set; }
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
        public bool IsParent { get { return ChildItems.Count > 0; } }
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
    }

    /// <summary>A keyboard shortcut of a menu item: its badge text, its tooltip and the key codes that trigger it.</summary>
    public class ShortcutKey
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public int[] KeyCodes { get; set; }
    }
}
