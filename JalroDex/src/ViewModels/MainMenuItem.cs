/*
 * One top-bar menu entry with its target, label, URL and child items; MainMenuTipo uses the same
 * enum that MenuTypeAttribute puts in ViewBag.SelectedItemMenuTipo.
 */
using System.Collections.Generic;

namespace JalroDex.ViewModels
{
    public class MainMenuItem
    {
        public string Action { get; set; }
        public string Controller { get; set; }
        public string Label { get; set; }
        public string Url { get; set; }
        public Enums.MainMenuTipos MainMenuTipo { get; set; }
        public List<MainMenuItemChildren> Childrens { get; set; }
    }
}
