using System.Web.Mvc;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGEPortal.Controllers
{
    /// <summary>The years of study (ID and name), for the applications' filters.</summary>
    [Authorize]
    public class AnoController : Controller
    {
        public ActionResult GetAnos()
        {
            return Json(App.DB2.Query<DOAno>().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The classes of the active school year (of a year of study).</summary>
    [Authorize]
    public class TurmaController : Controller
    {
        public ActionResult GetTurmas(long? anoId)
        {
            var query = Activas();
            if (anoId > 0) query.Where("refAno = @Ano").Parameters(new { Ano = anoId });
            return Json(query.ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetTurmasActivas()
        {
            return Json(Activas().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }

        static BaseQuery<DOTurma> Activas()
        {
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            return App.DB2.Query<DOTurma>().Where("refAnoLectivo = @AnoLectivo").Parameters(new { AnoLectivo = ano == null ? 0 : ano.ID });
        }
    }

    /// <summary>The fee bands.</summary>
    [Authorize]
    public class EscaloesController : Controller
    {
        public ActionResult GetEscaloes()
        {
            return Json(App.DB2.Query<DOEscaloes>().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The users' groups.</summary>
    [Authorize]
    public class UtilizadorGrupoController : Controller
    {
        public ActionResult GetGruposActivos()
        {
            return Json(App.DB2.Query<DOUtilizadorGrupo>().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }
    }
}
