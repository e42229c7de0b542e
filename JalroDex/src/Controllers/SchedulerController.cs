/*
 * Serves the timetable pages and the Kendo grid data behind them. Index and the three underscore
 * actions only return views: a partial view for AJAX requests and a full view otherwise, so the
 * same markup works both embedded and on its own. GetTeachers lists the teachers tied to the
 * current user's classes or personal timetable, each with their subjects joined into one text.
 * GetSubjects reads the current user's timetable slots for the active school year. It then pivots
 * them into one row per subject, with a column per weekday, using GetOrCreateLine to merge the
 * rows. Both data actions read the active school year from tblAnoLectivo inside their SQL.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using JalroDex.Filters;
using JalroDex.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;

namespace JalroDex.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class SchedulerController : Controller
    {
        [MenuType(Enums.MainMenuTipos.Horario)]
        public ActionResult Index(int Select = 1)
        {
            // The view receives Select unchanged. It defaults to 1 when the query string leaves it
            // out.
            ViewBag.Select = Select;
            return View();
        }


        public ActionResult _Scheduler()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Scheduler/_Scheduler.cshtml");
            return View("~/Views/Scheduler/_Scheduler.cshtml");
        }

        public ActionResult _Subjects()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Scheduler/_Subjects.cshtml");
            return View("~/Views/Scheduler/_Subjects.cshtml");
        }

        public ActionResult _Teachers()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Scheduler/_Teachers.cshtml");
            return View("~/Views/Scheduler/_Teachers.cshtml");
        }

        [MenuType(Enums.MainMenuTipos.Horario)]
        public ActionResult GetTeachers([DataSourceRequest]DataSourceRequest request)
        {
            // The joins are left joins, but the second Where tests the current user against
            // tblTurmaUtilizador or tblHorario. A teacher only appears if some joined row links
            // them to a class the user belongs to, or to a timetable the user owns. Distinct folds
            // the copies the joins produce.
            var query = App.DB2.Query<DOUtilizador>()
                .LeftJoin<DOHorarioSalaProfessor>("tblHorarioSalaProfessor.refProfessor = tblUtilizador.UtilizadorID", "", true, true)
                .LeftJoin<DOHorarioSala>("tblHorarioSala.HorarioSalaID = tblHorarioSalaProfessor.refHorarioSala", "", true, true)
                .LeftJoin<DOHorario>("tblHorario.HorarioEscolarID = tblHorarioSala.refHorario", "", true, true)
                .LeftJoin<DOTurma>("tblTurma.TurmaID = tblHorario.refTurma and tblTurma.refAnoLectivo=(select Id from tblAnoLectivo where Activo=1 and deleted=0)", "", true, true)
                .LeftJoin<DOTurmaUtilizador>("tblTurmaUtilizador.refTurma=TurmaID", "", true, true)
                .Where("tblUtilizador.Tipo = @Tipo")
                .Parameters(new
                {
                    Tipo = UtilizadorGrupoTipos.Professor,
                    userId = this.UserID()
                })
                .Columns(new string[]
                {
                    "tblUtilizador.UtilizadorID as ID",
                    "tblUtilizador.refImagem as Foto",
                    "tblUtilizador.Nome as Professor",
                    "COALESCE(tblUtilizador.Email,'') as Email",
                    "COALESCE(tblUtilizador.Telemovel,'') as Telemovel",
                    "CASE WHEN tblturma.refDirectorTurma = tblUtilizador.UtilizadorID THEN CAST(1 AS BIT)  ELSE CAST(0 AS BIT)  END AS IsDiretorTurma",
                    @"COALESCE(SUBSTRING((SELECT distinct ', ' + D.nome 
                           FROM   tblutilizador U 
                                  INNER JOIN tblhorariosalaprofessor HSP 
                                         ON HSP.refprofessor = U.utilizadorid 
                                            AND HSP.deleted = 0 
                                  INNER JOIN tblhorariosala HS 
                                         ON HS.horariosalaid = HSP.refhorariosala 
                                            AND HS.deleted = 0 
                                  INNER JOIN tblhorario H 
                                         ON H.horarioescolarid = HS.refhorario 
                                            AND H.deleted = 0
                                            AND H.refAnoLectivo = (select Id from tblAnoLectivo where Activo=1 and deleted=0)
                                  INNER JOIN tbldisciplina D 
                                         ON D.disciplinaid = H.refdisciplina 
                                            AND D.deleted = 0 
                           WHERE  U.Deleted = 0 
                                  AND U.Tipo = -3 
                                  AND U.UtilizadorID = 
                                      tblUtilizador.UtilizadorID 
                           FOR XML PATH('')), 3, 1000), '') AS Disciplinas"
                }).Where("(tblTurmaUtilizador.refUtilizador=@userId OR tblHorario.refUtilizador=@userId)")
                .WithNoLock().Distinct();


            // Kendo paging, sorting and filtering from the request are applied to the query when
            // it is turned into a SchedulerTeachers result.
            return Json(query.ToDataSourceResult<DOUtilizador, SchedulerTeachers>(request, false), JsonRequestBehavior.AllowGet);
        }

        [MenuType(Enums.MainMenuTipos.Horario)]
        public ActionResult GetSubjects([DataSourceRequest]DataSourceRequest request)
        {
            // The Aluno alias pins the student to the current user. UsaHorarioTurma picks the
            // source: when it is 1, slots come from the user's class timetable; when it is 0, they
            // come from timetables assigned to the user directly. Each returned row is one slot:
            // one subject, one teacher and one weekday with start and end times.
            var query = App.DB2.Query<DOHorario>()
                .InnerJoin<DODisciplina>("tblHorario.refDisciplina = tblDisciplina.DisciplinaID and tblHorario.refAnoLectivo=(select Id from tblAnoLectivo where Activo=1 and deleted=0)", "", true, true)
                .LeftJoin<DOHorarioSala>("refHorario = tblHorario.HorarioEscolarID", "", true, true)
                .LeftJoin<DOHorarioSalaProfessor>("tblHorarioSalaProfessor.refHorarioSala=tblHorarioSala.HorarioSalaID and tblHorarioSala.refHorario = tblHorario.HorarioEscolarID", "", true, true)
                .LeftJoin<DOUtilizador>("tblHorarioSalaProfessor.refProfessor = UtilizadorID", "", true, true)
                .LeftJoin<DOTurma>("tblHorario.refTurma=TurmaID", "", true, true)
                .LeftJoin<DOTurmaUtilizador>("tblTurma.TurmaID=tblTurmaUtilizador.refTurma", "", true, true)
                .InnerJoin<DOUtilizador>("(tblTurmaUtilizador.refUtilizador=Aluno.UtilizadorID OR tblHorario.refUtilizador=Aluno.UtilizadorID) and Aluno.UtilizadorID = @userId", "Aluno", true, true)
                .InnerJoin<DOUtilizadorAnoLectivo>("tblUtilizadorAnoLectivo.refUtilizador = Aluno.UtilizadorID and tblUtilizadorAnoLectivo.refAnoLectivo=(select Id from tblAnoLectivo where Activo=1 and deleted=0)", "", true, true)
                .Distinct()
                .Where("((tblTurmaUtilizador.refUtilizador=@userId and tblUtilizadorAnoLectivo.UsaHorarioTurma=1) OR (tblHorario.refUtilizador=@userId and tblUtilizadorAnoLectivo.UsaHorarioTurma=0))")
                .Parameters(new
                {
                    userId = this.UserID()
                })
                .OrderBy("DisciplinaID")
                .Columns(new string[]
                {
                    "tblDisciplina.DisciplinaID as ID",
                    "tblDisciplina.Nome as Disciplina",
                    "tblUtilizador.Nome as Professor",
                    "DiaDaSemana",
                    "Inicio",
                    "Fim"
                }).ToList<HorarioInfo>();

            List<HorarioDisciplinas> hdl = new List<HorarioDisciplinas>();

            foreach (HorarioInfo h in query)
            {
                // Formats the slot as start and end time, for example 08:30 and 10:00 become
                // "08:30 <word> 10:00", where the joining word comes from CalleNor.Strings.As.
                string horario = h.Inicio.ToString("HH:mm") + " " + CalleNor.Strings.As + " " + h.Fim.ToString("HH:mm");

                // Rows with the same subject ID fill the same grid line. A subject with Monday and
                // Wednesday slots ends up as one line with two day columns set.
                HorarioDisciplinas hd = GetOrCreateLine(hdl, h.ID);
				// Each row overwrites the name and teacher, so when a subject has several teachers
				// the line shows the one from the last row read.
				hd.Disciplina = h.Disciplina ?? "";
                hd.Professor = h.Professor ?? "";

                // Saturday and Sunday match no case and are dropped. A second slot on the same
                // weekday replaces the first, so only one time range per day is kept.
                switch (h.DiaDaSemana)
                {
                    case DayOfWeek.Monday:
                        hd.SegundaHoras = horario ?? "";
                        break;
                    case DayOfWeek.Tuesday:
                        hd.TercaHoras = horario ?? "";
                        break;
                    case DayOfWeek.Wednesday:
                        hd.QuartaHoras = horario ?? "";
                        break;
                    case DayOfWeek.Thursday:
                        hd.QuintaHoras = horario ?? "";
                        break;
                    case DayOfWeek.Friday:
                        hd.SextaHoras = horario ?? "";
                        break;
                }
            }

            // Paging and sorting here run in memory over the pivoted list, not in SQL, because the
            // pivot happens only after all the rows are read.
            return Json(hdl.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Searches the list one item at a time by ID. If no line has that ID yet, it appends a new
        /// one holding only the ID, so later calls with the same ID return that same instance.
        /// </summary>
        public HorarioDisciplinas GetOrCreateLine(List<HorarioDisciplinas> lista, long ID)
        {
            HorarioDisciplinas hd = lista.FirstOrDefault(p => p.ID == ID);
            if (hd == null)
            {
                hd = new HorarioDisciplinas()
                {
                    ID = ID
                };
                lista.Add(hd);
            }
            return hd;
        }
    }
}
