/*
 * Serves the schedule entries (DOHorario) of a user or of a class to a Kendo data source as JSON,
 * and handles the grid's create, update and delete calls for single entries. Reads go through
 * GetEventosUtilizador or GetEventosTurma, which take the active school year's start and end and
 * pass the entries they find to SIGE.Pages' HorarioController.ConstroiHorario to build view
 * models. An unknown user or class still gets a built schedule, made from an empty list and an
 * empty name. Writes call Save or Delete on the posted view model only when model binding found it
 * valid.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Pages.MVC;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Pages.Models;
using JalroDex.Filters;

namespace JalroDex.Controllers
{
    [Export(typeof(IController))]
	[Authorize]
	public class HorarioController : CrudController<DOHorario>
	{
		/// <summary>
		/// One logger for the class: reads log at info level when entries exist and at warning
		/// level when none do.
		/// </summary>
		private static readonly Logger log = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Shape of the JSON that GetNomeUtilizador returns, an object with a single Nome property.
		/// </summary>
		private class UtilizadorJson
		{
			public string Nome { get; set; }
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Read)]
		public JsonResult GetNomeUtilizador([DataSourceRequest] DataSourceRequest request, int userId)
		{
			UtilizadorJson x = new UtilizadorJson();
			x.Nome = GetNome(userId);
			return Json(x, JsonRequestBehavior.AllowGet);

		}

		private static string GetNome(int userId)
		{
			DOUtilizador u = App.DB2.FindByKey<DOUtilizador>(userId, true);
			// An unknown id gives an empty name rather than null.
			return u == null ? "" : u.Nome;
			
		}

		private static IEnumerable<HorarioViewModel> GetEventosUtilizador(long userID)
		{
			List<DOHorario> horarios = new List<DOHorario>();
			// Needs an active school year with both Inicio and Fim set, since .Value is read on
			// both even when the user is not found.
			DOAnoLectivo anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();
			DOUtilizador user = App.DB2.FindByKey<DOUtilizador>(userID, true);
			if (user == null)
				return SIGE.Pages.Controllers.HorarioController.ConstroiHorario(horarios, anoLectivo.Inicio.Value, anoLectivo.Fim.Value, "");
			// Dated entries within the school year come first, and entries from the user's
			// activities are appended after them without any date filter.
			horarios = DOHorario.GetByUtilizadorDataBetweenDates(user, anoLectivo.Inicio.Value, anoLectivo.Fim.Value);
            horarios.AddRange(DOHorario.GetHorarioFromAtiviades(user));
			if(horarios.Count>0)
				log.Info(MioResources.Strings.ConsultaHorarioUtilizador + user.Nome); 
			else
				log.Warn(MioResources.Strings.Utilizador + " " + user.Nome + " " + MioResources.Strings.NaoTemHorario); 
			return SIGE.Pages.Controllers.HorarioController.ConstroiHorario(horarios, anoLectivo.Inicio.Value, anoLectivo.Fim.Value, user.Nome);
		}

		/// <summary>
		/// Like GetEventosUtilizador, but GetByTurma takes no date range; the year's bounds only go
		/// to ConstroiHorario, together with the Turma owner type.
		/// </summary>
		private static IEnumerable<HorarioViewModel> GetEventosTurma(int turmaID)
		{
			List<DOHorario> horarios = new List<DOHorario>();
			DOAnoLectivo anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();
			DOTurma turma = App.DB2.FindByKey<DOTurma>(turmaID, true);
			if (turma == null)
				return SIGE.Pages.Controllers.HorarioController.ConstroiHorario(horarios, anoLectivo.Inicio.Value, anoLectivo.Fim.Value, "", HorarioOwnerTipos.Turma);
			horarios = DOHorario.GetByTurma(turma);
			if (horarios.Count > 0)
				log.Info("Consulta Horario Turma" + turma.Nome); 
			else
				log.Warn(MioResources.Strings.Turma + " " + turma.Nome + " " + MioResources.Strings.NaoTemHorario); 
			return SIGE.Pages.Controllers.HorarioController.ConstroiHorario(horarios, anoLectivo.Inicio.Value, anoLectivo.Fim.Value, turma.Nome, HorarioOwnerTipos.Turma);
		}

		public ActionResult ReadHorarioUtilizador([DataSourceRequest] DataSourceRequest request, long userId)
		{
			// When session user info exists, the requested userId is replaced by the logged-in
			// user's id, so the parameter is used only when GetUserInfo returns null.
			if (this.GetUserInfo() != null)
				userId = this.UserID();
			return Json(GetEventosUtilizador(userId).ToDataSourceResult(request),JsonRequestBehavior.AllowGet);
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Save)]
		public JsonResult DestroyHorarioUtilizadorItem([DataSourceRequest] DataSourceRequest request,
														HorarioViewModel task)
		{
			// On invalid input nothing is deleted; ToDataSourceResult with ModelState sends the
			// same item back along with its errors, so the grid can show them.
			if (ModelState.IsValid)
				task.Delete();	

			return Json(new[] { task }.ToDataSourceResult(request, ModelState));
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Save)]
		public JsonResult CreateHorarioUtilizadorItem([DataSourceRequest] DataSourceRequest request,
														HorarioViewModel task)
		{
			// Create and update both go through Save on the view model.
			if (ModelState.IsValid)
				task.Save();

			return Json(new[] { task }.ToDataSourceResult(request, ModelState));
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Save)]
		public JsonResult UpdateHorarioUtilizadorItem([DataSourceRequest] DataSourceRequest request,
														HorarioViewModel task)
		{
			if (ModelState.IsValid)
				task.Save();

			return Json(new[] { task }.ToDataSourceResult(request, ModelState));
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.View)]
        public ActionResult HorarioUtilizadorView(long id = 0)
		{
			ViewBag.uid = id;
			DOUtilizador u = App.DB2.FindByKey<DOUtilizador>(id, true);
			// Editability: an unknown id is read-only; a user in the AlunoEncarregado group can
			// edit only when not using the class schedule; a Zalreno user can edit; anyone else is
			// read-only. AlunoEncarregado is checked first, so a user in both groups is decided by
			// that rule.
			if (u == null)
				ViewBag.HorarioEditable = false;
			else if (u.PertenceAoTipoGrupo(UtilizadorGrupoTipos.AlunoEncarregado))
			{
				ViewBag.HorarioEditable = !u.UsaHorarioTurma;
			}
			else if(u.PertenceAoTipoGrupo(UtilizadorGrupoTipos.Zalreno))
				ViewBag.HorarioEditable = true;
			else 
				ViewBag.HorarioEditable = false;		
			// AJAX requests get the view without its layout, so it can be loaded into part of a
			// page.
			if (Request.IsAjaxRequest())
				return PartialView("HorarioUtilizadorView");

			return View("HorarioUtilizadorView");
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Read)]
		public ActionResult ReadHorarioTurma([DataSourceRequest] DataSourceRequest request, int turmaId)
		{
			return Json(GetEventosTurma(turmaId).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Save)]
		public JsonResult DestroyHorarioTurmaItem([DataSourceRequest] DataSourceRequest request,
														HorarioViewModel task)
		{
			// The class-schedule writes follow the same rule as the user ones: act only when
			// ModelState is valid, then echo the item with any errors.
			if (ModelState.IsValid)
				task.Delete();

			return Json(new[] { task }.ToDataSourceResult(request, ModelState));
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Save)]
		public JsonResult CreateHorarioTurmaItem([DataSourceRequest] DataSourceRequest request,
														HorarioViewModel task)
		{
			if (ModelState.IsValid)
				task.Save();

			return Json(new[] { task }.ToDataSourceResult(request, ModelState));
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.Save)]
		public JsonResult UpdateHorarioTurmaItem([DataSourceRequest] DataSourceRequest request,
														HorarioViewModel task)
		{
			if (ModelState.IsValid)
				task.Save();

			return Json(new[] { task }.ToDataSourceResult(request, ModelState));
		}

		[SIGE.Business.Apps.Security.Secure("MenuHorarios", QuabeLor.Pages.Enums.ActionResultType.View)]
		public ActionResult HorarioTurmaView(long id = 0)
		{
			// tid is the class id the view uses to read its entries; the id is not checked here.
			ViewBag.tid = id;
			if (Request.IsAjaxRequest())
				return PartialView("HorarioTurmaView");

			return View("HorarioTurmaView");
		}
	}
}
