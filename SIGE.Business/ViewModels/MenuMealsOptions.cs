namespace SIGE.Business.ViewModels
{
    /// <summary>How the week's menu (MenuMeals) is shown: on a base page or its own, read only or to book, with the message
    /// of the booking's closing time, and whether the user may book several meals a day.</summary>
    public class MenuMealsOptions
    {
        public bool Base { get; set; }
        public bool ReadOnly { get; set; }
        public string HoraFimMarcacao { get; set; }
        public bool RefeicoesMultiplas { get; set; }
    }
}
