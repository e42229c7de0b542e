/*
 * Holds the escorted-movement form's posted fields, checked by data annotations before an action
 * reads them; each user field and list shares the same choose-a-user message.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QuabeLor.Pages.Validation;
using CalleNor;

namespace SIGEPorteiro.ViewModels
{
    /// <summary>
    /// An escorted entry or exit: path 1, an escort (WizardUserAcompanhanteId) with the pupils chosen; path 2, a pupil
    /// (WizardUserAcompanhadoId) with the escort chosen.
    /// </summary>
    public class SaidaAcompanhadaViewModel
    {
        public int SelectedPath { get; set; }
        /// <summary>
        /// Both user ids carry this check whatever path is taken.
        /// </summary>
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public long WizardUserAcompanhanteId { get; set; }
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public long WizardUserAcompanhadoId { get; set; }
        /// <summary>
        /// Required only rejects a null list, so an empty posted list still passes.
        /// </summary>
        [Required(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public List<string> SelectedAcompanhadosIDs { get; set; }
        [Required(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public List<string> SelectedAcompanhantesIDs { get; set; }
        /// <summary>
        /// Nullable and unvalidated, so the form may omit a card.
        /// </summary>
        public long? CardNumber { get; set; }
    }
}
