/*
 * Holds the form state for a wizard step that looks up one user's access: the chosen user id, card
 * details, requested direction, the outcome of the access check and a set of boolean rule flags.
 * Display names and validation messages come from keys of the Strings resource type. The only
 * logic is IsAluno, which loads the user by WizardUserId each time it is read. Every other member
 * is a plain property that callers fill before rendering and read back after binding.
 */
using CalleNor;
using QuabeLor.Pages.Validation;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SIGEPorteiro.Models.Wizards
{
    public class ConsultaDeAcessosWizardModel
    {
        /// <summary>
        /// WizardUserId also drives IsAluno. When the PositiveNumber check fails, it reports the
        /// Tem_de_escolher_um_utilizador resource message.
        /// </summary>
        [PositiveNumber(ErrorMessageResourceName = "Tem_de_escolher_um_utilizador", ErrorMessageResourceType = typeof(Strings))]
        public long WizardUserId { get; set; }

        [Display(Name = "Nome", ResourceType = typeof(Strings))]
        public string Name { get; set; }

        [Required]
        [Display(Name = "N_cartao", ResourceType = typeof(Strings))]
        public long CardNumber { get; set; }

        [Display(Name = "BI", ResourceType = typeof(Strings))]
        public string BI { get; set; }

        public string ImageURL { get; set; }

        [Required]
        public AcessoSentidos Direction { get; set; }

        /// <summary>
        /// ValidDate is a non-nullable DateTime, so it reads DateTime.MinValue until set.
        /// ShowValidDate is kept apart from it, and no code here ties the two together.
        /// </summary>
        [Display(Name = "Data_de_Validade", ResourceType = typeof(Strings))]
        public DateTime ValidDate { get; set; }
        public bool ShowValidDate { get; set; }

        [Display(Name = "Motivo", ResourceType = typeof(Strings))]
        public string Reason { get; set; }

        [Display(Name = "Observacoes", ResourceType = typeof(Strings))]
        public string Observations { get; set; }

        /// <summary>
        /// AccessResult holds the outcome as text and AccessGranted holds it as a flag. Nothing
        /// here keeps them consistent, so whoever sets one must set the other.
        /// </summary>
        public string AccessResult { get; set; }
        public bool AccessGranted { get; set; }

        /// <summary>
        /// Holds the grid rows as UtilizadorFirstCartao projections and stays null unless a caller
        /// assigns it.
        /// </summary>
        public IEnumerable<UtilizadorFirstCartao> GridViewModel { get; set; }



        #region Regras

        [Display(Name = "AutorizaEntrada_SaidaLivre", ResourceType = typeof(Strings))]
        public bool AcessoLivre { get; set; }

        [Display(Name = "AcessoHoraAlmoco", ResourceType = typeof(Strings))]
        public bool AcessoAlmoco { get; set; }

        /// <summary>
        /// These seven weekday flags sit beside AcessoAlmoco, but no code here links them to it, so
        /// any dependence between them is kept by the caller.
        /// </summary>
        [Display(Name = "Seg", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoSeg { get; set; }

        [Display(Name = "Ter", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoTer { get; set; }

        [Display(Name = "Qua", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoQua { get; set; }

        [Display(Name = "Qui", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoQui { get; set; }

        [Display(Name = "Sex", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoSex { get; set; }

        [Display(Name = "Sab", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoSab { get; set; }

        [Display(Name = "Dom", ResourceType = typeof(Strings))]
        public bool AcessoAlmocoDom { get; set; }


        [Display(Name = "AutorizaSaidaUltimoTempo", ResourceType = typeof(Strings))]
        public bool AcessoUltimoTempo { get; set; }

        [Display(Name = "AutorizaSaidaFuros", ResourceType = typeof(Strings))]
        public bool AcessoFuros { get; set; }

        [Display(Name = "Autoriza_saida_em_intervalos", ResourceType = typeof(Strings))]
        public bool AcessoIntervalos { get; set; }

        [Display(Name = "AutorizaSaidaSeAcompanhado", ResourceType = typeof(Strings))]
        public bool SaidaAcompanhado { get; set; }



        /// <summary>
        /// IsAluno is not cached: each read calls DOUtilizador.GetById with the current
        /// WizardUserId. Reading it twice repeats the lookup, and changing WizardUserId changes the
        /// answer.
        /// </summary>
        public bool IsAluno
        {
            get
            {


                DOUtilizador util = DOUtilizador.GetById(WizardUserId);

                // An id with no matching user yields false instead of failing. Otherwise the
                // result is true only when the user's Tipo equals UtilizadorGrupoTipos.Aluno.
                if (util == null) return false;
                return util.Tipo == UtilizadorGrupoTipos.Aluno;
            }
        }

        /// <summary>
        /// Grupos, Turmas, Regras and Tipo are plain strings set by the caller. Nothing here
        /// derives them from the boolean flags above.
        /// </summary>
        [Display(Name = "Grupos", ResourceType = typeof(Strings))]
        public string Grupos { get; set; }

        [Display(Name = "Turmas", ResourceType = typeof(Strings))]
        public string Turmas { get; set; }

        [Display(Name = "Regras", ResourceType = typeof(Strings))]
        public string Regras { get; set; }

        [Display(Name = "Tipo", ResourceType = typeof(Strings))]
        public string Tipo { get; set; }

        #endregion

        #region Info Adicional
        [Display(Name = "Matricula", ResourceType = typeof(Strings))]
        public string Matricula { get; set; }

        #endregion
    }
}
