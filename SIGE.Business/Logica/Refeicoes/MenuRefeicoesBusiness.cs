using SIGE.Business.Apps;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>The week's menus a user books (MenuMeals).</summary>
    public static class MenuRefeicoesBusiness
    {
        /// <summary>The message of the booking's closing time (the setting HoraFimMarcacaoMenuMeals).</summary>
        public static string GetMensagemEmenta()
        {
            return "As marcações para o próprio dia terminam às " + App.Parametros.Refeitorio.HoraFimMarcacaoMenuMeals.ToString(@"hh\:mm") + ".";
        }
    }
}
