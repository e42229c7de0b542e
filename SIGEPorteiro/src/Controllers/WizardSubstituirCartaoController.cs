/*
 * Backs the card-replacement wizard. Index serves the form, Utilizadores_Read feeds the
 * user-search grid, and UtilizadorSelecionado_Info loads the selected card's holder. Validar
 * dispatches on the clicked button's text. Devolver returns the user's temporary replacement card;
 * Atribuir replaces the current card with a new one. Both operations are delegated to DOCartao,
 * and their Result<string> is sent back as JSON. getCartoesDeSubstituicao_Counter lets the page
 * know how many temporary replacement cards the user holds.
 */
using System.Web.Mvc;
using System.ComponentModel.Composition;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Data;
using SIGE.Business.Logica.Acessos;
using SIGEPorteiro.ViewModels;
using SIGE.Business.Apps;
using QuabeLor.Core.Types;
using QuabeLor.Core.Extensions;
using SIGE.Business.Apps.Security;
using QuabeLor.Core.DataObjects;
using System;
using System.Linq;

namespace SIGEPorteiro.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardSubstituirCartaoController : Controller
    {
        //
        // GET: /WizardSubstituirCartao/
        public ActionResult Index()
        {
            var model = new SubstituirCartaoViewModel();

            return PartialView("_WizardSubstituirCartaoForm", model);
        }

        // GET
        public ActionResult Utilizadores_Read([DataSourceRequest] DataSourceRequest request,
            [ParameterValidation(FilterTypes.String)] long? grupoId, long? turmaId, string nomeOuCartaoOuProcesso)
        {
            // (as the search grids' rows: a user's lazy members would be serialized without end)
            var qry = DOUtilizador.GetUtilizadoresFirstCartao(grupoId, turmaId, nomeOuCartaoOuProcesso).Convert<SIGE.Business.Data.Projections.UtilizadorFirstCartao>("_Converted");

            // The grid's paging, sorting and filtering are applied to the converted query before
            // it is serialised.
            return Json(qry.ToDataSourceResult(request, false), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Validar(SubstituirCartaoViewModel model, string command)
        {
            // Returning a card needs no new card, so the NewCardNumber validation error is dropped
            // before validity is checked.
            if (command == CalteviaResources.Strings.Devolver)
            {
                ModelState.Remove("NewCardNumber");
            }
            if (ModelState.IsValid)
            {
                Result<string> rslt;
                if (command == CalteviaResources.Strings.Devolver)
                {
                    rslt = Devolver(model);
                }
                else if (command == CalteviaResources.Strings.Atribuir)
                {
                    rslt = Substituir(model);
                }
                else
                {
                    // Any button text other than Devolver or Atribuir ends up here and yields a
                    // failed result carrying "InvalidWizardPath".
                    rslt = new Result<string>()
                    {
                        Ok = false,
                        Message = "Wizard path not found.",
                        Value = "InvalidWizardPath"
                    };
                }
                return Json(rslt, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Only the first model-validation message is returned.
                return Json(Result<string>.Error(ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).FirstOrDefault()), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Looks up the user's temporary replacement card, and DevolveCartao performs the return.
        /// </summary>
        public Result<string> Devolver(SubstituirCartaoViewModel model)
        {
            var cartao = DOCartao.GetByUserId(model.WizardUserId, SIGE.Business.Enums.CartaoTipos.TemporarioSubstituicao);

            return DOCartao.DevolveCartao(cartao, model.WizardUserId, true);
        }

        public Result<string> Substituir(SubstituirCartaoViewModel model)
        {
            var crtOld = DOCartao.GetByCardNumber(model.CardNumber);
            // The new card is fetched by key using NewCardNumber, while the old card is found by
            // its card number.
            var crtNew = App.DB2.FindByKey<DOCartao>(model.NewCardNumber, true);

            var motivo = "";
            // The reason stays empty unless a positive motive id was chosen.
            if (model.refMotivo > 0) motivo = App.DB2.FindByKey<DOMotivo>(model.refMotivo).Nome;

            return DOCartao.SubstituiCartao(crtOld, crtNew, model.WizardUserId, true, motivo);
        }

        /// <summary>
        /// Fills the wizard with the card and its holder. An unknown card number yields an empty
        /// model.
        /// </summary>
        [HttpGet]
        public ActionResult UtilizadorSelecionado_Info(long uid, long card)
        {
            var model = new SubstituirCartaoViewModel();

            var cartao = DOCartao.GetByCardNumber(card);

            if (cartao != null)
            {
                model.CardNumber = cartao.CardNumber.GetValueOrDefault();
                model.ImageURL = Url.Action("View", "Imagem", new { id = cartao.Utilizador.refImagem });
                model.Name = cartao.Utilizador.Nome;
                model.WizardUserId = uid;
                // When the card has no expiry date, the web server's local time is used.
                model.ValidDate = cartao.DataValidade ?? DateTime.Now;
            }
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Get the count of the user's temporary replacement cards
        /// </summary>
        [HttpGet]
        public int  getCartoesDeSubstituicao_Counter(long uid)
        {
            // The null argument is passed through to GetAllByUserId, and only temporary
            // replacement cards are counted.
            BaseQuery<DOCartao> qry = DOCartao.GetAllByUserId(uid, null, SIGE.Business.Enums.CartaoTipos.TemporarioSubstituicao);
            return qry.Count();
        }

    }
}
