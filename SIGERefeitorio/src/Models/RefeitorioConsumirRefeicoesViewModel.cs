/*
 * Row model for the grid of users with a booked meal. Convert fills it from query columns whose
 * aliases match these property names.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Resources;
using QuabeLor.Pages.Validation;
using CalleNor;
using SIGE.Business.Data;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SIGERefeitorio.Models
{
    public class RefeitorioConsumirRefeicoesViewModel
    {
        /// <summary>
        /// Holds the meal record's id (tblRefeicao.ID), not the user's.
        /// </summary>
        public long ID { get; set; }

        public long Cartao { get; set; }

        public long Processo { get; set; }

        public string Nome { get; set; }

        
        public string Ano { get; set; }

        public string Turma { get; set; }

        public string Escalao { get; set; }




    }
}
