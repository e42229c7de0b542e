/*
 * Maps one row of the tblMobiBrivozaAutorizacao table to a view model built on SigeItemViewModel,
 * paired with the DOMobiBrivozaAutorizacao data object. It records which user gave the
 * authorisation, which services they opted into, and whether they accepted the terms and the
 * liability statement. The long Display names carry the consent wording used as the labels of
 * these flags. ShowUsaBike is marked NotMapped, so it sits outside the table mapping.
 */
using System.ComponentModel.DataAnnotations;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.ViewModels;
using SIGE.Pages.ViewModels.Gestor;

namespace JalroDex.ViewModels
{
    [Table("tblMobiBrivozaAutorizacao")]
    public class IvMobiBrivoza : SigeItemViewModel<DOMobiBrivozaAutorizacao, IvMobiBrivoza>
    {
        /// <summary>
        /// The key column is named explicitly so the mapping uses ID as the row identity.
        /// </summary>
        [QuabeLor.Core.DataObjects.Key("ID")]
        public long ID { get; set; }

        public virtual long refUtilizador { get; set; }

        /// <summary>
        /// This Display text is the wording the user agrees to; changing it changes the label tied
        /// to the stored flag.
        /// </summary>
        [Display(Name = "Bike Sharing MobiBrivoza, respeitando os termos e condições das biCas, o Regulamento de Sistemas de Partilha de Meios Suaves de Brivoza, do qual tive conhecimento através da página de internet da MobiBrivoza.")]
        public virtual bool UsaBike { get; set; }

        [Display(Name = "Transportes Públicos Municipais - MobiBrivoza")]
        public virtual bool UsaTransportes { get; set; }

        /// <summary>
        /// The acceptance flag is stored separately from the two service flags.
        /// </summary>
        [Display(Name = "Tomei conhecimento dos termos e condições dos transportes públicos, previstos no Decreto-Lei n.º 9/2015, de 15 de janeiro, que estabelece, nomeadamente, as obrigações dos passageiros, e da Lei n.º 28/2006, de 4 de julho, que aprova o regime sancionatório aplicável às transgressões ocorridas em matéria de transportes coletivos de passageiros, na sua versão atualizada, conferida pelo Decreto-Lei n.º20/2020, de 1 de maio, no que diz respeito à lotações e à obrigatoriedade do uso de máscaras ou viseiras, dos quais tive conhecimento através da página de internet da MobiBrivoza.")]
        public virtual bool AceitaTermosCondicoes { get; set; }

        [Display(Name = "Assumo integralmente a responsabilidade sobre quaisquer danos, acidentes, má utilização ou outra circunstância que tenha como consequência a aplicação de penalizações inerentes à utilização dos serviços MobiBrivoza acima assinalados.")]
        public virtual bool AceitaResponsabilidade { get; set; }



        /// <summary>
        /// Records which origin the authorisation came from, as a MobiBrivozaOrigem value.
        /// </summary>
        public MobiBrivozaOrigem Tipo { get; set; }

        /// <summary>
        /// Kept out of the table mapping, so setting it never reaches the stored row.
        /// </summary>
        [NotMapped]
        public bool ShowUsaBike { get; set; }
    }
}
