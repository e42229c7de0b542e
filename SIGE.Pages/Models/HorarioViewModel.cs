using System;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Pages.Models
{
    /// <summary>An entry of a user's or a class's timetable as a scheduler event: a lesson (a subject) each week on the weekday of its
    /// Start, from Start's to End's time (RecurrenceRule), or once on a date.</summary>
    public class HorarioViewModel
    {
        public long TaskID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsAllDay { get; set; }
        public string RecurrenceRule { get; set; }
        public long? refDisciplina { get; set; }
        /// <summary>The user or class the entry belongs to (OwnerTipo).</summary>
        public long OwnerID { get; set; }
        public HorarioOwnerTipos OwnerTipo { get; set; }
        /// <summary>The lesson's rooms (their names) and its colours, as the kiosk's timetable shows it (none are kept: the page's).</summary>
        public string Salas { get; set; }
        public string ColorBack { get; set; }
        public string ColorText { get; set; }

        /// <summary>Writes the entry (a new one when TaskID is 0) as a weekly lesson of its owner.</summary>
        public Result<long> Save()
        {
            var horario = TaskID > 0 ? App.DB2.FindByKey<DOHorario>(TaskID) : new DOHorario();
            if (horario == null)
                return Result.Error<long>("Horário não encontrado");
            horario.refTurma = OwnerTipo == HorarioOwnerTipos.Turma ? OwnerID : (long?)null;
            horario.refUtilizador = OwnerTipo == HorarioOwnerTipos.Utilizador ? OwnerID : (long?)null;
            horario.refDisciplina = refDisciplina;
            horario.DiaDaSemana = Start.DayOfWeek;
            horario.Inicio = Start;
            horario.Fim = End;
            horario.Data = string.IsNullOrEmpty(RecurrenceRule) ? Start.Date : (DateTime?)null;
            var r = App.DB2.Save(horario);
            if (r.Ok) TaskID = horario.ID;
            return r;
        }

        public Result Delete()
        {
            var horario = App.DB2.FindByKey<DOHorario>(TaskID);
            return horario == null ? Result.Error("Horário não encontrado") : App.DB2.SoftDelete(horario);
        }
    }
}
