/*
 * Form model for selling meals: the user, the selected meal schedule entry and a quantity.
 */
namespace SIGERefeitorio.ViewModels
{
    using System.ComponentModel.DataAnnotations;

    using QuabeLor.Pages.Validation;

    using CalleNor;

    public class VenderRefeicoesViewModel
    {
        #region Public Properties

        /// <summary>
        /// As a non-nullable long, a missing value binds as 0 before PositiveNumber checks it.
        /// </summary>
        [PositiveNumber(
            ErrorMessageResourceName = "Tem_que_seleccionar_um_utilizador",
            ErrorMessageResourceType = typeof(Strings))]
        public long WizardUserId { get; set; }

        [PositiveNumber(
            ErrorMessageResourceName = "Tem_que_seleccionar_uma_refeicao",
            ErrorMessageResourceType = typeof(Strings))]
        public long SelectedRefeicaoAgendaId { get; set; }

        /// <summary>
        /// Nullable and carries no validation attribute, so leaving it out does not fail validation
        /// here.
        /// </summary>
        public int? quantidade { get; set; }

        #endregion
    }
}
