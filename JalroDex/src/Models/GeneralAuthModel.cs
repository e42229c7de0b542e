/*
 * Holds one user's general authorisation settings as boolean flags, each labelled from
 * MioResources.Strings, together with a list of companions for the Acompanhado case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JalroDex.Models
{
    public class GeneralAuthModel
    {
        /// <summary>
        /// Has no Display attribute, so MVC label helpers fall back to the property name
        /// refUtilizador.
        /// </summary>
        public Int64 refUtilizador { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Entrada_Saida_Livre")]
        public bool PermissaoTotal { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Acompanhado")]
        public bool Acompanhado { get; set; }

        /// <summary>
        /// Unlike the flags, carries the QuabeLor NotMapped marker and no label; each entry pairs a
        /// string key with a string value.
        /// </summary>
        [QuabeLor.Core.DataObjects.NotMapped]
        public List<QuabeLor.Core.Types.CKeyValue<string, string>> Acompanhantes { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "UltimosTempos")]
        public bool UltimosTempos { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Furos_no_horario")]
        public bool FurosHorarios { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Intervalos")]
        public bool Intervalos { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Horas_de_almoco")]
        public bool HorasAlmoco { get; set; }

        /// <summary>
        /// Only five day flags exist, Segunda to Sexta, with no field for the other two days of the
        /// week.
        /// </summary>
        [Display(ResourceType = typeof(MioResources.Strings), Name = "Seg")]
        public bool Segunda { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Ter")]
        public bool Terca { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Qua")]
        public bool Quarta { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Qui")]
        public bool Quinta { get; set; }

        [Display(ResourceType = typeof(MioResources.Strings), Name = "Sex")]
        public bool Sexta { get; set; }
    }
}
