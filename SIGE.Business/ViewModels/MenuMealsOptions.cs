namespace SIGE.Business.ViewModels
{
    /// <summary>How the menu booking page (MenuMeals) works: read-only, several meals a day, the back office's (Base), and the
    /// booking deadline's text.</summary>
    public class MenuMealsOptions
    {
        public bool Base { get; set; }
        public bool ReadOnly { get; set; }
        public bool RefeicoesMultiplas { get; set; }
        public string HoraFimMarcacao { get; set; }
    }
}
