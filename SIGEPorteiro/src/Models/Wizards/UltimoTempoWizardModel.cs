/*
 * Holds the fields of a wizard form for an UltimoTempo entry: its id, the chosen Turma and
 * Professor ids, a date, and start and end times. All of them are plain properties with no logic.
 */
using QuabeLor.Pages.Validation;
using CalleNor;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace SIGEPorteiro.Models.Wizards
{
    public class UltimoTempoWizardModel
    {
        /// <summary>
        /// UltimoTempoID carries no validation attribute, unlike TurmaID and ProfessorID.
        /// </summary>
        public long UltimoTempoID { get; set; }


        [Display(Name = "Turma", ResourceType = typeof(Strings))]
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_uma_turma", ErrorMessageResourceType = typeof(Strings))]
        public long TurmaID { get; set; }


        [Display(Name = "Professor", ResourceType = typeof(Strings))]
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_um_professor", ErrorMessageResourceType = typeof(Strings))]
        public long ProfessorID { get; set; }

        [Display(Name = "Data", ResourceType = typeof(Strings))]
        public DateTime Data { get; set; }

        /// <summary>
        /// Inicio and Fim are full DateTime values kept apart from Data. Nothing here checks that
        /// Fim comes after Inicio or that both fall on Data.
        /// </summary>
        [Display(Name = "Inicio", ResourceType = typeof(Strings))]
        public DateTime Inicio { get; set; }

        [Display(Name = "Fim", ResourceType = typeof(Strings))]
        public DateTime Fim { get; set; }



    }
}
