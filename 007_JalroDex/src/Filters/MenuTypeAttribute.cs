namespace JalroDex.Filters
{
    /// <summary>
    /// Tags a page with its main menu section.
    /// </summary>
    public class MenuTypeAttribute : System.Attribute
    {
        public MenuTypeAttribute(JalroDex.Enums.MainMenuTipos menu)
    {
            this.Menu = menu;
        }
        
        public JalroDex.Enums.MainMenuTipos Menu { get; set; }
    }
}
