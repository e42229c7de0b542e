/*
 * Validates a password change form that asks for NContribuinte, an optional CC with no checks, and
 * the new password entered twice.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace JalroDex.Models
{
    public class SafePasswordChangeModel
    {
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string NContribuinte { get; set; }

        public string CC { get; set; }

        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string PasswordNova1 { get; set; }

        /// <summary>
        /// PasswordNova2 has no Required of its own; Compare fails unless it equals PasswordNova1,
        /// which is required, so a blank repeat fails whenever the first entry is filled.
        /// </summary>
        [System.Web.Mvc.Compare("PasswordNova1", ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "Os_pins_nao_coincidem")]
        public string PasswordNova2 { get; set; }
    }
}
