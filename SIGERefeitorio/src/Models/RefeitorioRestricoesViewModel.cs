/*
 * Row model for a dietary restrictions listing: the user's process number and name, the dish, and
 * its restrictions text.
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
    public class RefeitorioRestricoesViewModel
    {
        public long ID { get; set; }

        public long Processo { get; set; }

        public string Nome { get; set; }

        public string Prato { get; set; }

        public string Restricoes { get; set; }

    }
}
