/*
 * Binds a login form: Type, User and Password are all required, with messages and labels from
 * MioResources.Strings, while Token has no validation and may be empty.
 */
using QuabeLor.Pages.MVC;
using SIGE.Business.Enums;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace JalroDex.Models
{
    public class LoginModel
    {
        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(Name = "Tipo", ResourceType = typeof(MioResources.Strings))]
        public AuthenticationTypes Type { get; set; }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(Name = "Utilizador", ResourceType = typeof(MioResources.Strings))]
        public string User { get; set; }

        /// <summary>
        /// DataType.Password lets MVC editor templates render a masked input, and AllowHtml stops
        /// request validation from rejecting passwords containing markup-like characters such as
        /// '&lt;'.
        /// </summary>
        [DataType(DataType.Password)]
        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(Name = "Password", ResourceType = typeof(MioResources.Strings))]
        [AllowHtml()]
        public string Password { get; set; }

        public string Token { get; set; }
    }
}
