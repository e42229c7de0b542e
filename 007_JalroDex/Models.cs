using System.Collections.Generic;

namespace JalroDex.ViewModels
{
    /// <summary>An entry under a main menu item (e.g. one of the user's accounts).</summary>
    public class MainMenuItemChildren
    {
        public long ID { get; set; }
        public string Label { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        /// <summary>The route values of the entry's link.</summary>
        public object Parameters { get; set; }
    }
}

namespace JalroDex.Models
{
    /// <summary>The guardian's contact data a user may change (only the e-mail is saved).</summary>
    public class GuardianAccount
    {
        public string Nome { get; set; }
        public string Email { get; set; }
    }

    /// <summary>A new PIN, entered twice.</summary>
    public class PasswordChangeModel
    {
        [System.ComponentModel.DataAnnotations.Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string PasswordNova1 { get; set; }

        [System.Web.Mvc.Compare("PasswordNova1", ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "Os_pins_nao_coincidem")]
        public string PasswordNova2 { get; set; }
    }

    /// <summary>A user's parents (tblUtilizadorFiliacao).</summary>
    public class AffiliationAccount
    {
        public string NomePai { get; set; }
        public string NomeMae { get; set; }
    }
}
