namespace JalroDex.Filters
{
    /// <summary>
    /// Tags a page with its main menu section.
    /// </summary>
    public class MenuTypeAttribute : System.Web.Mvc.ActionFilterAttribute
    {
        public MenuTypeAttribute(JalroDex.Enums.MainMenuTipos menu)
    {
            this.Menu = menu;
        }
        
        public JalroDex.Enums.MainMenuTipos Menu { get; set; }

        /// <summary>The page's section, for the top bar (ViewBag.SelectedItemMenuTipo; the layout gives untagged pages No_Menu).</summary>
        public override void OnResultExecuting(System.Web.Mvc.ResultExecutingContext filterContext)
        {
            filterContext.Controller.ViewBag.SelectedItemMenuTipo = Menu;
        }
    }
}
