using System.Collections.Generic;
using System.Linq;
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A timetable entry: a lesson of a class (refTurma) or a teacher (refUtilizador) on a weekday, or a user's activity (Tipo 1) or extended-hours care (Tipo 2).</summary>
    [Table("tblHorario")]
    public class DOHorario : DataObject
    {
        [Key]
        public long HorarioEscolarID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return HorarioEscolarID; }
            set { HorarioEscolarID = value; }
        }

        public long? refTurma { get; set; }
        public long? refAnoLectivo { get; set; }
        public long? refUtilizador { get; set; }
        public long? refDisciplina { get; set; }
        public int Tipo { get; set; }
        public DayOfWeek? DiaDaSemana { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public DateTime? Data { get; set; }

        public DODisciplina Disciplina
        {
            get { return (refDisciplina.HasValue ? App.DB2.FindByKey<DODisciplina>(refDisciplina.Value) : null) ?? new DODisciplina(); }
        }

        /// <summary>The lessons of the class the user is enrolled in this school year.</summary>
        public static List<DOHorario> GetHorarioByUtilizador(DOUtilizador utilizador)
        {
            var turma = utilizador.GetTurma();
            if (turma == null) return new List<DOHorario>();
            return App.DB2.Query<DOHorario>().Where("Tipo = 0 and refTurma = @Turma").Parameters(new { Turma = turma.ID })
                .OrderBy("DiaDaSemana", "Inicio").ToList();
        }

        /// <summary>The user's own lessons on a weekday, or on a date between the two.</summary>
        public static List<DOHorario> GetByUtilizadorDataBetweenDates(DOUtilizador utilizador, DateTime inicio, DateTime fim)
        {
            return App.DB2.Query<DOHorario>().Where("Tipo = 0 and refUtilizador = @Utilizador and (Data is null or Data between @Inicio and @Fim)")
                .Parameters(new { Utilizador = utilizador.ID, Inicio = inicio, Fim = fim }).OrderBy("DiaDaSemana", "Inicio").ToList();
        }

        /// <summary>The class's lessons.</summary>
        public static List<DOHorario> GetByTurma(DOTurma turma)
        {
            return App.DB2.Query<DOHorario>().Where("Tipo = 0 and refTurma = @Turma").Parameters(new { Turma = turma.ID })
                .OrderBy("DiaDaSemana", "Inicio").ToList();
        }

        /// <summary>The user's activities.</summary>
        public static List<DOHorario> GetHorarioFromAtiviades(DOUtilizador utilizador)
        {
            return App.DB2.Query<DOHorario>().Where("Tipo = 1 and refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizador.ID })
                .OrderBy("DiaDaSemana", "Inicio").ToList();
        }

        /// <summary>The user's extended-hours care, less the entries already in the timetable.</summary>
        public static List<DOHorario> GetHorarioFromProlongamentos(DOUtilizador utilizador, List<DOHorario> horario)
        {
            return App.DB2.Query<DOHorario>().Where("Tipo = 2 and refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizador.ID })
                .OrderBy("DiaDaSemana", "Inicio").ToList().Where(p => horario.All(h => h.ID != p.ID)).ToList();
        }
    }
}
