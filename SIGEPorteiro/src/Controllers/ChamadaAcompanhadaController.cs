using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.ChamadaAcompanhada;

namespace SIGEPorteiro.Controllers
{
    /// <summary>The escorted pupils' calls the gatehouse closes: the pupils left with their escorts.</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class ChamadaAcompanhadaController : Controller
    {
        /// <summary>The calls <paramref name="ids"/> end (the screens that show them drop them when <paramref name="notifyHub"/>);
        /// answers the workstations of each call (PostoID, ChamadaID).</summary>
        [HttpPost]
        public ActionResult DarSaida(List<long> ids, bool notifyHub = false)
        {
            return Json(Postos(ChamadaAcompanhadaHelpers.DaSaida(ids ?? new List<long>(), true, notifyHub)));
        }

        /// <summary>The open calls of the pupils <paramref name="ids"/> end, and their screens drop them.</summary>
        [HttpPost]
        public ActionResult DarSaidaPesquisaUtilizadores(List<long> ids)
        {
            var chamadas = (ids ?? new List<long>()).SelectMany(id => App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhado = @Acompanhado and Finalizado = 0")
                .Parameters(new { Acompanhado = id }).ToList()).Select(c => c.ID).ToList();
            return Json(Postos(ChamadaAcompanhadaHelpers.DaSaida(chamadas, true, true)));
        }

        static Result Postos(Result<List<ChamadaAcompanhadaPosto>> result)
        {
            return Result.NewOk(result.Value.Select(p => new { p.PostoID, ChamadaID = p.ChamadaAcompanhada.ID }).ToList());
        }
    }
}
