/*
 * Carries one row of access history for display. It includes the user's identity and card, the
 * boolean rule flags, and the recorded event's outcome, direction, reason, time, access point and
 * place. Unlike the wizard form models, it has no validation attributes and keeps Direction as an
 * int. IsAluno is also a settable flag here, so reading any member triggers no lookup.
 */
using CalleNor;
using SIGE.Business.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Data.Projections;

namespace SIGEPorteiro.Models.Wizards
{
    public class HistoricoDeAcessosWizardModel
    {
        [Display(Name = "ID", ResourceType = typeof(Strings))]
        public long UserId { get; set; }

        [Display(Name = "Nome", ResourceType = typeof(Strings))]
        public string Name { get; set; }

        [Display(Name = "N_cartao", ResourceType = typeof(Strings))]
        public long CardNumber { get; set; }

        [Display(Name = "Data_de_Validade", ResourceType = typeof(Strings))]
        public DateTime ValidDate { get; set; }

        [Display(Name = "BI", ResourceType = typeof(Strings))]
        public string BI { get; set; }

        public string ImageURL { get; set; }


        #region Regras
        /// <summary>
        /// The four string rule summaries carry NotMapped, while the boolean flags below do not.
        /// </summary>
        [NotMapped]
        public string Regras { get; set; }

        [NotMapped]
        public string Tipo { get; set; }

        [NotMapped]
        public string Grupos { get; set; }

        [NotMapped]
        public string Turmas { get; set; }

        [Display(Name = "AutorizaEntrada_SaidaLivre", ResourceType = typeof(Strings))]
        public bool AcessoLivre { get; set; }

        [Display(Name = "AcessoHoraAlmoco", ResourceType = typeof(Strings))]
        public bool AcessoAlmoco { get; set; }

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
        /// Granted is nullable, so an entry can be granted (true), denied (false) or have no
        /// recorded outcome (null). Check HasValue before reading Value.
        /// </summary>
        public bool? Granted { get; set; }
        /// <summary>
        /// Direction is a plain int here rather than the AcessoSentidos enum used by the form
        /// models, so any conversion between the two is the caller's job.
        /// </summary>
        public int Direction { get; set; }

        [Display(Name = "Motivo", ResourceType = typeof(Strings))]
        public string Reason { get; set; }
        public string Obs { get; set; }


        /// <summary>
        /// Time reads DateTime.MinValue when a row is built without setting it.
        /// </summary>
        [Display(Name = "Data", ResourceType = typeof(Strings))]
        public DateTime Time { get; set; }

        public string PontoAcesso { get; set; }
        public string Local { get; set; }

        #endregion

        #region Info Adicional
        public string Matricula { get; set; }
        public string ImagemMatriculaUrl { get; set; }
        /// <summary>
        /// ID and UserId are separate values, and nothing here sets one from the other.
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// IsAluno is a stored flag, unlike the form models, where it is computed from the user on
        /// each read.
        /// </summary>
        public bool IsAluno { get; set; }
        #endregion

    }
}
