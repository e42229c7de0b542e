using System;
using System.Collections.Generic;
using System.Linq;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Pages.Models;

namespace SIGE.Pages.Controllers
{
    /// <summary>The timetables of users and classes as scheduler events.</summary>
    public static class HorarioController
    {
        static readonly string[] Dias = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        /// <summary>The entries as events between inicio and fim: a dated entry once, a weekly one from its first weekday on or after
        /// inicio, repeated each week until fim; each titled by its subject and described by its owner's name.</summary>
        public static IEnumerable<HorarioViewModel> ConstroiHorario(List<DOHorario> horarios, DateTime inicio, DateTime fim, string nome, HorarioOwnerTipos tipo = HorarioOwnerTipos.Utilizador)
        {
            foreach (var h in horarios.Where(h => h.Inicio.HasValue && h.Fim.HasValue))
            {
                var dia = h.Data ?? inicio.Date.AddDays(((int)h.DiaDaSemana.GetValueOrDefault() - (int)inicio.DayOfWeek + 7) % 7);
                yield return new HorarioViewModel
                {
                    TaskID = h.ID,
                    Title = h.Disciplina.Nome,
                    Description = nome,
                    Start = dia.Date + h.Inicio.Value.TimeOfDay,
                    End = dia.Date + h.Fim.Value.TimeOfDay,
                    RecurrenceRule = h.Data.HasValue ? null : "FREQ=WEEKLY;BYDAY=" + Dias[(int)dia.DayOfWeek] + ";UNTIL=" + fim.ToString("yyyyMMdd") + "T235959Z",
                    refDisciplina = h.refDisciplina,
                    OwnerID = tipo == HorarioOwnerTipos.Turma ? h.refTurma.GetValueOrDefault() : h.refUtilizador.GetValueOrDefault(),
                    OwnerTipo = tipo,
                    Salas = string.Join(", ", SIGE.Business.Apps.App.DB2.Query<DOSala>().InnerJoin<DOHorarioSala>("tblHorarioSala.refSala = tblSala.ID")
                        .Where("tblHorarioSala.refHorario = @Horario").Parameters(new { Horario = h.ID }).Columns("tblSala.*").ToList().Select(s => s.Nome))
                };
            }
        }
    }
}
