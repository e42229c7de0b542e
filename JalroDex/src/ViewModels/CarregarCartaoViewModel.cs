/*
 * Validates a form that collects identity and contact fields plus an amount. Nome, Nif, Morada,
 * CodigoPostal, Localidade, Email and Telemovel are required, with the required message taken from
 * QuabeLorPages resources. Nif, Telemovel and TelemovelAlternativo must also pass IsNumeric.
 * StringLength caps each text field and accepts null, so it does not check a TelemovelAlternativo
 * left blank. Only CodigoPostal uses a fixed error text instead of a resource key.
 */
using QuabeLor.Pages;
using System.ComponentModel.DataAnnotations;

namespace JalroDex.ViewModels
{
    /// <summary>
    /// AceitoCondicoesServico has no Required, and a bool always binds to a value, so an unchecked
    /// box still passes model validation.
    /// </summary>
    public class CarregarCartaoViewModel
    {
        /// <summary>
        /// Nome
        /// </summary>
        [StringLength(100)]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string Nome { get; set; }

        /// <summary>
        /// NIF
        /// </summary>
        [StringLength(20)]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio"), QuabeLor.Pages.Validation.IsNumeric(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "O_valor_tem_de_ser_numerico")]
        public string Nif { get; set; }

        /// <summary>
        /// Morada
        /// </summary>
        [StringLength(100)]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string Morada { get; set; }

        /// <summary>
        /// CodigoPostal
        /// </summary>
        [StringLength(8, ErrorMessage = "O valor não pode ser maior do que 8 caracteres")]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Localidade
        /// </summary>
        [StringLength(150)]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string Localidade { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [StringLength(100)]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string Email { get; set; }

        /// <summary>
        /// Telemovel
        /// </summary>
        [StringLength(9)]
        [Required(ErrorMessageResourceType = typeof(QuabeLor.Pages.Resources.QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio"), QuabeLor.Pages.Validation.IsNumeric(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "O_valor_tem_de_ser_numerico")]
        public string Telemovel { get; set; }

        /// <summary>
        /// Telemovel alternativo
        /// </summary>
        [StringLength(9)]
        [QuabeLor.Pages.Validation.IsNumeric(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "O_valor_tem_de_ser_numerico")]
        public string TelemovelAlternativo { get; set; }

        /// <summary>
        /// aceito condicoes do servico
        /// </summary>
        public bool AceitoCondicoesServico { get; set; }

        /// <summary>
        /// Optional amount with no Required or range attribute, so null, zero and negative values
        /// all pass validation here.
        /// </summary>
        public decimal? ValorACarregar { get; set; }
    }
}
