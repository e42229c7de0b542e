/*
 * Holds the state of a meeting wizard step: the selected meeting id, date, guardian and student
 * details, time, room, direction and an optional QR code origin. Its only derived value is NomeDT,
 * which joins the NomesDT list for display.
 */
using QuabeLor.Pages.Validation;
using CalleNor;
using SIGE.Business.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SIGE.Business.Data.Projections;
using SIGE.Business.Data;
using System.Linq;

namespace SIGEPorteiro.Models.Wizards
{
    public class ReunioesWizardModel
    {
        /// <summary>
        /// When the PositiveNumber check on WizardReuniaoId fails, it reports
        /// Tem_de_escolher_uma_reuniao. Id is a separate property, and no code here ties it to
        /// WizardReuniaoId.
        /// </summary>
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_uma_reuniao", ErrorMessageResourceType = typeof(Strings))]
        public long WizardReuniaoId { get; set; }
        public long Id { get; set; }


        public DateTime Data { get; set; }

        [Display(Name = "EncarregadoEducacao", ResourceType = typeof(Strings))]
        public string NomeEE { get; set; }
        public string NifEE { get; set; }

        /// <summary>
        /// NomeDT has no setter, so fill NomesDT instead. For example, NomesDT of "X" and "Y" gives
        /// "X; Y", and a null or empty list gives "".
        /// </summary>
        [Display(Name = "DirectorTurma", ResourceType = typeof(Strings))]
        public string NomeDT { get {
                if (NomesDT == null || !NomesDT.Any()) return "";
                return String.Join("; ", NomesDT);
            } }

        [Display(Name = "Hora", ResourceType = typeof(Strings))]
        public string Hora { get; set; }

        [Display(Name = "Sala", ResourceType = typeof(Strings))]
        public string Sala { get; set; }

        [Display(Name = "Aluno", ResourceType = typeof(Strings))]
        public string NomeAluno { get; set; }

        [Display(Name = "Processo", ResourceType = typeof(Strings))]
        public string Processo { get; set; }

        [Display(Name = "Ano", ResourceType = typeof(Strings))]
        public string Ano { get; set; }

        [Display(Name = "Turma", ResourceType = typeof(Strings))]
        public string Turma { get; set; }


        [Required]
        public AcessoSentidos Direction { get; set; }

        public IEnumerable<UtilizadorFirstCartao> GridViewModel { get; set; }


        /// <summary>
        /// NomesDT starts as an empty list, so NomeDT reads "" by default. NomeDT also handles a
        /// later assignment of null.
        /// </summary>
        public List<string> NomesDT { get; set; } = new List<string>();
        /// <summary>
        /// FromQRCode and QRCode are independent, and no code here checks that QRCode is set when
        /// FromQRCode is true.
        /// </summary>
        public bool FromQRCode { get; set; }
        public string QRCode { get; set; }
    }
}
