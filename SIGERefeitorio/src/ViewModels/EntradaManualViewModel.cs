/*
 * Form model for a manual meal entry: the chosen user and a number of meals. Both are nullable and
 * checked by PositiveNumber with resource messages.
 */
namespace SIGERefeitorio.ViewModels
{
    using System.ComponentModel.DataAnnotations;

    using QuabeLor.Pages.Validation;

    using CalleNor;

    public class EntradaManualViewModel
    {
        #region Public Properties

        [PositiveNumber(
            ErrorMessageResourceName = "Tem_que_escolher_um_utilizador",
            ErrorMessageResourceType = typeof(Strings))]
        public long? WizardUserId { get; set; }

        /// <summary>
        /// A separate message reports a meal count that is not positive.
        /// </summary>
        [PositiveNumber(
            ErrorMessageResourceName = "Numero_de_refeicoes_tem_de_ser_positivo",
            ErrorMessageResourceType = typeof(Strings))]
        public long? RefNumber { get; set; }

        #endregion
    }
}
