/*
 * Describes one authorisation window on a given day, with a required day, start time, end time and
 * description. The constructor supplies a default day, and New builds a filled instance that is
 * marked read-only once its start has passed.
 */
using MioResources;
using SIGE.Business.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using SIGE.Business.Apps;
using QuabeLor.Core.Utils;

namespace JalroDex.Models
{
    public class SpecificAuthModel
    {
        /// <summary>
        /// Defaults Dia to App.DB2.Now, so a blank form starts on that day instead of
        /// DateTime.MinValue.
        /// </summary>
        public SpecificAuthModel()
        {
            Dia = App.DB2.Now;
        }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "Dia")]
        [QuabeLor.Pages.MVC.CDate]
        public DateTime Dia { get; set; }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "HoraInicio")]
        [QuabeLor.Pages.MVC.CTime]
        public DateTime HoraInicio { get; set; }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "HoraFim")]
        [QuabeLor.Pages.MVC.CTime]
        public DateTime HoraFim { get; set; }

        [Required(ErrorMessageResourceType = typeof(MioResources.Strings), ErrorMessageResourceName = "CampoObrigatorio")]
        [Display(ResourceType = typeof(MioResources.Strings), Name = "Descricao")]
        [QuabeLor.Pages.MVC.CTextArea]
        public string Obs { get; set; }

        public SaidaAutorizadaTipos? Tipo { get; set; }

        public long? UtilizadorSaidaAutorizadaID { get; set; }

        /// <summary>
        /// New never sets CriadoNoPortal, so it stays false unless a caller sets it.
        /// </summary>
        public bool CriadoNoPortal { get; set; }

        public bool IsReadOnly { get; set; }


        /// <summary>
        /// Stores date, startTime and endTime exactly as given. It sets IsReadOnly when the start,
        /// merged from date and startTime by DateTimeUtils.MergeDateWithTime, is strictly earlier
        /// than App.DB2.Now, so a start equal to now stays editable. For example, with now at 10:00
        /// on that day, a 09:30 start gives a read-only model and a 10:30 start does not.
        /// </summary>
        public static SpecificAuthModel New(long id, DateTime date, DateTime startTime, DateTime endTime, SaidaAutorizadaTipos type, string subject)
        {
            var sam = new SpecificAuthModel();
            var start = DateTimeUtils.MergeDateWithTime(date, startTime);
            var end = DateTimeUtils.MergeDateWithTime(date, endTime);
            sam.UtilizadorSaidaAutorizadaID = id;
            sam.Dia = date;
            sam.HoraInicio = startTime;
            sam.HoraFim = endTime;
            sam.Tipo = type;
            sam.Obs = subject;
            sam.IsReadOnly = start < App.DB2.Now;
            return sam;
        }
    }
}
