/*
 * Feeds a Kendo grid with the signed-in user's grades for the active school year. Each grade is
 * joined to its enrolment, subject, period and the publication of that period. Only rows whose
 * publication is active and passes the DbFunctions.DataMenorOuIgual date check are kept. The rows
 * are then converted to NotasUtilizadorVM and paged and sorted by the grid request.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Extensions;
using Newtonsoft.Json;
using NLog;

using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.ViewModels;
using JalroDex.ViewModels;

namespace JalroDex.Controllers
{
    [Authorize]
    public class GradesController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult GetNotasByUser([DataSourceRequest] DataSourceRequest request)
        {
            // The user filter goes through the @userId parameter taken from the current identity,
            // and the year is the ID of the tblAnoLectivo row marked Activo. Distinct drops the
            // repeated rows the joins produce, for example when two active publications exist for
            // the same period.
            var dataSet = App.DB2.Query<DONotasUtilizador>()
                .Columns(
                    "tblNotasUtilizador.ID, tblDisciplina.Nome as Nome, tblnotasUtilizador.Nota,FaltasJustificadas, FaltasInjustificadas",
                    "tblnotasPeriodo.Nome as Periodo")
                .InnerJoin<DOUtilizadorAnoLectivo>("tblUtilizadorAnoLectivo.ID = tblnotasUtilizador.refUtilizadorAnoLectivo",
                    "", runSql: true, noLock: true)
                .InnerJoin<DODisciplina>("tbldisciplina.DisciplinaId = tblnotasUtilizador.refdisciplina", "", true, true)
                .InnerJoin<DONotasPeriodo>("tblnotasUtilizador.refNotasPeriodo = tblNotasPeriodo.ID", "", true, true)
                .InnerJoin<DONotasPublicacao>("tblNotasPublicacao.reflNotasPeriodo = tblnotasPeriodo.ID", "", true, true)
                .Where("tblUtilizadorAnoLectivo.refAnoLectivo = (select ID from tblAnoLectivo where Activo = 1) AND tblnotaspublicacao.Activo = 1  AND " + DbFunctions.DataMenorOuIgual("tblnotaspublicacao.Data", "") + "AND tblUtilizadorAnoLectivo.refutilizador = @userId")
                .Parameters(new { userId = this.UserID() }).Distinct().Convert<NotasUtilizadorVM>("_Converted");

            var kendoResult = dataSet.ToDataSourceResult<NotasUtilizadorVM>(request);
            return Json(kendoResult, JsonRequestBehavior.AllowGet);
        }

    }

}
