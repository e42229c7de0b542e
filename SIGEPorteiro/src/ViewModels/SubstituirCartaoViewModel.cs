using System;
using System.ComponentModel.DataAnnotations;
using QuabeLor.Pages.Validation;
using CalleNor;

namespace SIGEPorteiro.ViewModels
{
    /// <summary>The card replacement form: the user and card chosen, the new card (a temporary one's number) and the reason.</summary>
    public class SubstituirCartaoViewModel
    {
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public long WizardUserId { get; set; }
        public long CardNumber { get; set; }
        [Required(ErrorMessageResourceName = "Tem_de_escolher_um_cartao", ErrorMessageResourceType = typeof(Strings))]
        public long? NewCardNumber { get; set; }
        public long refMotivo { get; set; }
        public string ImageURL { get; set; }
        public string Name { get; set; }
        public DateTime ValidDate { get; set; }
    }
}
