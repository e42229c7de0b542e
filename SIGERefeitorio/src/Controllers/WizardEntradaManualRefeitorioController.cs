/*
 * Serves a wizard for recording a manual refectory entry: Index returns the form partial, and two
 * POST actions check whether a user may consume a meal today in the given refectory, period and
 * shift. ValidarSubmeter takes the user from the posted model and passes its reference number,
 * while ValidarEntrada finds the user by card or process number and passes none. Both hand the
 * check to RefeitorioHelper.ValidaConsumoRefeicao with today's date and the configured refectory
 * mode. Both map its outcome to a JSON Result in the same three-way way.
 */
using System.Web.Mvc;
using System.Linq;
using QuabeLor.Core.Types;
using SIGERefeitorio.ViewModels;
using SIGE.Business.Apps.Security;
using SIGE.Business.Logica.Refeitorio;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.Data;
using SIGE.Business.Apps;
using CalleNor;
using QuabeLor.Core.DataObjects;

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class WizardEntradaManualRefeitorioController : Controller
    {

        public ActionResult Index()
        {
            return PartialView("_WizardEntradaManualRefeitorioForm");
        }

        [HttpPost]
        public ActionResult ValidarSubmeter(EntradaManualViewModel model, [ParameterValidation(FilterTypes.EntityZeroAllowed)]long refeitorioId = 0, long periodoId = 0, long turnoId = 0)
        {
            Result result = null;
            if (ModelState.IsValid)
            {
                // GetValueOrDefault makes a missing user id and a zero user id both count as no
                // user chosen.
                if (model.WizardUserId.GetValueOrDefault() == 0)
                {
                    result = Result.Error(Strings.Tem_que_escolher_um_utilizador + ".");
                }
                else
                {
                    var utilizador = App.DB2.FindByKey<DOUtilizador>(model.WizardUserId.GetValueOrDefault(), true);
                    // Only the date part is passed, so the check covers the whole current day.
                    var data = App.DB2.Now.Date;
                    var consumoValido = new RefeitorioHelper().ValidaConsumoRefeicao(data, refeitorioId, periodoId, utilizador, turnoId, model.RefNumber , true, App.Parametros.Refeitorio.RefeitorioModo);
                    if (consumoValido.Ok)
                    {
                        result = Result<RefeicaoResult>.NewOk(consumoValido.Value.RefeicaoResult);
                    }
                    else
                    {
                        // A zero allowed quantity means no meal may be consumed, and the helper's
                        // message is returned; any other quantity comes back as the error's value
                        // with the MULTIREF marker instead of a message.
                        if (consumoValido.Value.QuantidadePodeConsumir == 0) // not allowed
                            result = Result.Error(consumoValido.Message);
                        else
                            result = Result.Error<int>(consumoValido.Value.QuantidadePodeConsumir, "MULTIREF");
                    }
                }
            }
            else
            {
                // Only the first validation message is returned to the client.
                result = Result.Error(ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).FirstOrDefault());
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        public ActionResult ValidarEntrada( [ParameterValidation(FilterTypes.EntityZeroAllowed)]long refeitorioId = 0, long periodoId = 0, long turnoId = 0 , long value = 0, int tipo = 0)
        {
            DOUtilizador utilizador;
            // A tipo of 0 treats value as a card number of an active user; any other tipo treats
            // it as a process number.
            if (tipo == 0)
                utilizador = DOUtilizador.GetUtilizadorActivoByCartao(value);
            else
                utilizador = DOUtilizador.GetUtilizadorByProcesso(value);

            if (utilizador == null)
                return Json(Result.Error(Strings.UtilizadorNaoEncontrado), JsonRequestBehavior.AllowGet);

            var consumoValido = new RefeitorioHelper().ValidaConsumoRefeicao(App.DB2.Now.Date, refeitorioId, periodoId, utilizador, turnoId, null , true, App.Parametros.Refeitorio.RefeitorioModo);

            if (consumoValido.Ok)
            {
                return Json(Result.Error(consumoValido.Value.RefeicaoResult, ""), JsonRequestBehavior.AllowGet);
            }
            else
            {
                if (consumoValido.Value.QuantidadePodeConsumir == 0) // not allowed
                    return Json(Result.Error(consumoValido.Message), JsonRequestBehavior.AllowGet);
                else
                    return Json(Result.Error(consumoValido.Value.QuantidadePodeConsumir, "MULTIREF"), JsonRequestBehavior.AllowGet);
            }
            
        } // End func
    }
}
