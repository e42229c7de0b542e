using System;
using System.Collections.Generic;
using Kendo.Mvc.UI.Fluent;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>What a touch widget reads from the server: the action (ReadControllerName/ReadActionName) and the name of the
    /// page's function that gives the read's parameters.</summary>
    public abstract class ReadOptionsViewModel
    {
        public string ReadControllerName { get; set; }
        public string ReadActionName { get; set; }
        public string ReadActionDataParametersHandler { get; set; }
        /// <summary>Written to stand inside a Kendo client template.</summary>
        public bool ToClientTemplate { get; set; }
        public Dictionary<string, object> HtmlAttributes { get; set; }
    }

    /// <summary>A touch list (Html.Micro().ListViewTouch): the list, its container, its items' client template, its pager.</summary>
    public class ListPagerOptionsViewModel : ReadOptionsViewModel
    {
        public string ListId { get; set; }
        public string ClientTemplateId { get; set; }
        public string ContainerId { get; set; }
        public bool DrawInfo { get; set; }
        public string ModelId { get; set; }
        public int PageSize { get; set; }
        public bool AutoBind { get; set; }
        public bool BlockWidgetDuringRequest { get; set; }
        public Action<ListViewEventBuilder> Events { get; set; }
    }

    /// <summary>A touch grid (Html.Micro().GridTouch): the grid, its container, paging, sort and buttons.</summary>
    public class GridPagerOptionsViewModel : ReadOptionsViewModel
    {
        public string GridId { get; set; }
        public string ContainerId { get; set; }
        public int PageSize { get; set; }
        public string Width { get; set; }
        public bool DrawExtraButtons { get; set; }
        public bool DrawInfo { get; set; }
        public string ModelId { get; set; }
        public string SortDir { get; set; }
        public string SortField { get; set; }
        public bool GridInFullPage { get; set; }
        public bool GridButtonsOnTop { get; set; }
    }

    /// <summary>A shopping basket (Html.Micro().ShoppingBasket): its grid of lines, their total.</summary>
    public class ShoppingBasketViewModel
    {
        public string BasketContainerId { get; set; }
        public string GridId { get; set; }
        public string ContainerId { get; set; }
        public int PageSize { get; set; }
        public bool DrawExtraButtons { get; set; }
        public bool DrawInfo { get; set; }
        public string ModelId { get; set; }
        public bool ToClientTemplate { get; set; }
        public Dictionary<string, object> HtmlAttributes { get; set; }
    }

    /// <summary>A block of HTML scrolled by touch buttons (Html.Micro().ContainerOverFlowTouch).</summary>
    public class ContainerOverflowViewModel
    {
        public string Id { get; set; }
        public string HtmlContent { get; set; }
        /// <summary>The scroll's duration (ms).</summary>
        public int Duration { get; set; }
        public bool ToClientTemplate { get; set; }
    }

    /// <summary>A week's timetable by touch (Html.Micro().SchedulerTouch): its events' and headers' client templates, the
    /// hours shown and the read of the events.</summary>
    public class SchedulerPagerOptionViewModel : ReadOptionsViewModel
    {
        public string ContainerId { get; set; }
        public string SchedulerId { get; set; }
        public string EventTemplateId { get; set; }
        public string DateHeaderTemplateId { get; set; }
        public string MajorTimeHeaderTemplateId { get; set; }
        public DateTime Date { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool ShowWorkHours { get; set; }
        public string Width { get; set; }
        public int ScrollDuration { get; set; }
    }

    /// <summary>Buttons, each with the security key the operator needs (none or "SemSeguranca": always), the page's function
    /// its click runs, an icon and a text.</summary>
    public class ButtonBuilder
    {
        public class Item
        {
            public string Id, Url, SecurityKey, JavaScriptHandler, IconUrl, Text, CssClass;
            public bool Visible, ImageOnTop;
        }

        public readonly List<Item> Items = new List<Item>();

        public ButtonBuilder Add(string id, string url, string securityKey, string javaScriptHandler, string iconUrl, bool visible, string text, string cssClass = "", bool imageOnTop = false)
        {
            Items.Add(new Item { Id = id, Url = url, SecurityKey = securityKey, JavaScriptHandler = javaScriptHandler, IconUrl = iconUrl, Visible = visible, Text = text, CssClass = cssClass, ImageOnTop = imageOnTop });
            return this;
        }
    }
}
