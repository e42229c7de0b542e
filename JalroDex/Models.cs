using System.Collections.Generic;

namespace JalroDex.Models
{
    /// <summary>A new PIN, entered twice.</summary>
    public class PasswordChangeModel
    {
        [System.ComponentModel.DataAnnotations.Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string PasswordNova1 { get; set; }

        [System.Web.Mvc.Compare("PasswordNova1", ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "Os_pins_nao_coincidem")]
        public string PasswordNova2 { get; set; }
    }
}

namespace JalroDex.ViewModels
{
    /// <summary>An event of the meals calendar (bootstrap-calendar's fields: id, title, class, start and end in milliseconds
    /// since 1970, and its kind: event, holiday or break).</summary>
    public class RefeicoesViewModel
    {
        public string id { get; set; }
        public string title { get; set; }
        public string @class { get; set; }
        public string type { get; set; }
        public long start { get; set; }
        public long end { get; set; }
    }
}
