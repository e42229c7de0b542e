/*
 * Form model for consuming meals. It carries the selected users' ids together as a single string.
 */
namespace SIGERefeitorio.ViewModels
{
    using System.ComponentModel.DataAnnotations;

    using QuabeLor.Pages.Validation;

    using CalleNor;

    public class ConsumirRefeicoesViewModel
    {
        #region Public Properties

        /// <summary>
        /// Required rejects null, empty and whitespace-only strings and shows the resource message.
        /// </summary>
        [Required(
            ErrorMessageResourceName = "Tem_que_seleccionar_pelo_menos_um_utilizador",
            ErrorMessageResourceType = typeof(Strings))]
        public string SelectedIDs { get; set; }

        #endregion
    }
}
