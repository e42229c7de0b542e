/*
 * Carries the one value the timetable form posts, the chosen user's ID, checked by PositiveNumber
 * with its message from Strings.
 */
using QuabeLor.Pages.Validation;
using CalleNor;

namespace SIGEPorteiro.ViewModels
{
    /// <summary>The timetable form: the user chosen.</summary>
    public class ConsultarHorarioViewModel
    {
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public long WizardUserId { get; set; }
    }
}
