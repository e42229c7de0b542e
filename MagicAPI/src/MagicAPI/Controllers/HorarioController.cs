/*
 * Serves a user's weekly timetable to the app as a list of ApiHorario entries. Students and
 * trainees get their class timetable directly. Every other user type gets dated entries within the
 * active school year, then activities, then extensions derived from everything collected so far.
 * Each entry keeps only its ID, weekday, start, end and subject name.
 */
using MagicAPI.Models;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using System.Collections.Generic;
using System.Web.Http;
using System.Web;
using QuabeLor.Core.Types;
using System.Net.Http;

namespace MagicAPI.Controllers
{
    public class HorarioController: ApiController
    {
        [Magic.ApiSecurity]
        [HttpGet]
        public List<ApiHorario> ByUtilizadorID(long utilizadorID)
        {
            List<ApiHorario> res = new List<ApiHorario>();

            List<DOHorario> horario = new List<DOHorario>();

            // Read before the user check, but only the non-student branch uses it, where its start
            // and end bound the dated entries.
            DOAnoLectivo anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();
            DOUtilizador utilizador = App.DB2.FindByKey<DOUtilizador>(utilizadorID, true);

            // An unknown ID yields an empty list rather than an error.
            if (utilizador == null)
                return res;

            if (utilizador.Tipo == UtilizadorGrupoTipos.Formando || utilizador.Tipo == UtilizadorGrupoTipos.Aluno)
            {
                horario = DOHorario.GetHorarioByUtilizador(utilizador);

                foreach (DOHorario aula in horario)
                {
                    // A missing weekday, start or end value becomes its type's default instead of
                    // failing.
                    res.Add(new ApiHorario()
                    {
                        ID = aula.ID,
                        DiaDaSemana = aula.DiaDaSemana.GetValueOrDefault(),
                        Inicio = aula.Inicio.GetValueOrDefault(),
                        Fim = aula.Fim.GetValueOrDefault(),
                        Disciplina = aula.Disciplina.Nome,
                    });
                }

                return res;
            }
            else
            {
                horario = DOHorario.GetByUtilizadorDataBetweenDates(utilizador, anoLectivo.Inicio.Value, anoLectivo.Fim.Value);
                horario.AddRange(DOHorario.GetHorarioFromAtiviades(utilizador));
                // Runs after the activities are added, so the extensions are computed from both
                // the dated entries and the activities.
                horario.AddRange(DOHorario.GetHorarioFromProlongamentos(utilizador, horario));

                foreach (DOHorario aula in horario)
                {
                    res.Add(new ApiHorario()
                    {
                        ID = aula.ID,
                        DiaDaSemana = aula.DiaDaSemana.GetValueOrDefault(),
                        Inicio = aula.Inicio.GetValueOrDefault(),
                        Fim = aula.Fim.GetValueOrDefault(),
                        Disciplina = aula.Disciplina.Nome,
                    });
                }

                return res;                
            }
        }
    }
}
