/*
 * Carries a composed message as posted from a form. The recipients' ids (Para), Assunto and Corpo
 * are required, with labels and the required-field message taken from MioResources.Strings, while
 * EmRespostaA, MensagemTipo and PerguntaMensagemPossivel are optional. Required only rejects null
 * here, so an empty Para list still passes validation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QuabeLor.Pages.MVC;
using MioResources;

namespace JalroDex.Models
{
    public class ComposeMessageModel
    {
        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "Para")]
        public List<long> Para { get; set; }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "Assunto")]
        public string Assunto { get; set; }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "Conteudo")]
        [QuabeLor.Pages.MVC.CTextArea]
        public string Corpo { get; set; }

        public long? EmRespostaA { get; set; }

        public int? MensagemTipo { get; set; }

        public string PerguntaMensagemPossivel { get; set; }
    }
}
