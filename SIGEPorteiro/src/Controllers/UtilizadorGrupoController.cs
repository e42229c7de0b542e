/*
 * Serves user groups to the gatehouse grids as JSON {ID, Name} lists over GET, for signed-in users
 * only. One action returns every group the query yields; the other returns only groups in use by
 * pupils or teachers.
 */
using System.ComponentModel.Composition;
using System.Web.Mvc;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGEPorteiro.Controllers
{
    /// <summary>The user groups the gatehouse's search grids filter by ({ID, Name}).</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class UtilizadorGrupoController : Controller
    {
        public ActionResult GetGruposActivos()
        {
            return Json(App.DB2.Query<DOUtilizadorGrupo>().ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The groups that have teachers or pupils.</summary>
        public ActionResult GetGruposPofessoresEAlunos()
        {
            // The subquery keeps groups referenced by at least one non-deleted user whose Tipo is
            // Aluno or Docente, with both enum values passed as integer parameters.
            return Json(App.DB2.Query<DOUtilizadorGrupo>()
                .Where("ID in (select refUtilizadorGrupo from tblUtilizador where deleted = false and Tipo in (@Aluno, @Docente))")
                .Parameters(new { Aluno = (int)UtilizadorGrupoTipos.Aluno, Docente = (int)UtilizadorGrupoTipos.Docente }).ToNamedItemList(), JsonRequestBehavior.AllowGet);
        }
    }
}
