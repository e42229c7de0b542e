/*
 * Serves the gatehouse's visitor wizard. Index and GetWizardStep return the form and its step
 * partials, and two GET lookups fill it: one returns a chosen visitor's data, the other reports
 * whether an identity card number is already used. Validar receives the finished wizard. It first
 * registers the typed-in visitor, if there is one, then follows the path the wizard took, binding
 * or releasing a DOCartao card where that path needs it. Every path ends in Regista, which writes
 * one manual access row and builds the AccessResult. The failures the code checks reach the form
 * as a Result with Ok false and a message.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Acessos;
using SIGEPorteiro.Controllers.Base;
using SIGEPorteiro.ViewModels;

namespace SIGEPorteiro.Controllers
{
    /// <summary>
    /// The visitors at the gatehouse (its form _WizardVisitantesForm): a visitor (a new one registered) goes in without or
    /// with a visitor's card, goes out, or returns the card; each a manual access at the gatehouse's manual point.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardVisitantesController : Controller
    {
        public ActionResult Index()
        {
            // Both visitor objects start empty, so the form reads its new-visitor and
            // existing-visitor fields from non-null models.
            return PartialView("_WizardVisitantesForm", new VisitantesViewModel { NewVisitor = new Visitante(), ExistingVisitor = new Visitante() });
        }

        /// <summary>The steps the form loads when it reaches them (3, 6, 8, 9).</summary>
        public ActionResult GetWizardStep(int step)
        {
            // The step number is concatenated into the view name, so step 3 renders "_Step3"; a
            // number with no matching partial fails when MVC looks up the view.
            return PartialView("_Step" + step, new VisitantesViewModel());
        }

        public ActionResult VisitanteSelecionado_Info(long id)
        {
            // Searches the visitor projection by user ID. An unknown id gives null, and a
            // JsonResult with null data writes an empty response.
            var visitante = DOUtilizador.GetVisitantes(null).Where("tblUtilizador.UtilizadorID = @ID").Parameters(new { ID = id }).FirstOrDefault<Visitante>();
            return Json(visitante, JsonRequestBehavior.AllowGet);
        }

        /// <summary>Whether a user has that identity card.</summary>
        public ActionResult UtilizadorExiste(string BI)
        {
            // Blank or whitespace-only input answers false without touching the database.
            // Otherwise the number is trimmed first, so " 123 " is looked up as "123".
            var existe = !string.IsNullOrWhiteSpace(BI) && App.DB2.Query<DOUtilizador>().Where("BI = @BI").Parameters(new { BI = BI.Trim() }).Any();
            return Json(existe, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Validar(VisitantesViewModel model, bool Update = false)
        {
            // Only the first validation message is returned, so the form shows one error even when
            // several fields fail.
            if (!ModelState.IsValid)
                return Json(Result.Error<AccessResult>(ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).FirstOrDefault()));
            // A visitor is registered only when it has a name. NomeCompleto is used, or Nome when
            // NomeCompleto is null; an empty NomeCompleto is not replaced by Nome. Without a name,
            // the posted VisitorId stands.
            if (model.NewVisitor != null && !string.IsNullOrWhiteSpace(model.NewVisitor.NomeCompleto ?? model.NewVisitor.Nome))
            {
                var novo = DOUtilizador.AdicionaVisitante(model.NewVisitor, true, false, Update, Update);
                if (!novo.Ok) return Json(Result.Error<AccessResult>(novo.Message));
                // The new ID is read back from NewVisitor after the call, so the paths below rely
                // on AdicionaVisitante leaving the stored record's ID on the object it was given.
                model.VisitorId = model.NewVisitor.ID;
            }
            // PathTaken is matched against int values of three different enums; C# rejects
            // duplicate case labels, so these numbers must stay distinct for this to compile.
            switch (model.PathTaken)
            {
                case (int)MioExtensions.EnumEntrar.EntradaEntidadeGenerica:
                    return Json(Regista(model.VisitorId, AcessoTipos.Entrada, null));
                case (int)MioExtensions.EnumEntrar.TemCartao:
                    var cartao = App.DB2.FindByKey<DOCartao>(model.UnassignedCardId);
                    // The chosen card must exist and have no holder. A card already lent to anyone
                    // is refused with the no-card message.
                    if (cartao == null || cartao.refUtilizador.HasValue) return Json(Result.Error<AccessResult>(MioResources.Strings.UtilizadorNaoTemCartaoRegistado));
                    // The card is bound to the visitor and made active before the entry is
                    // written, so the access row can reference it.
                    App.DB2.UpdateProperties<DOCartao>(new { refUtilizador = model.VisitorId, Estado = (int)CartaoEstados.Activo }, cartao.ID);
                    return Json(Regista(model.VisitorId, AcessoTipos.Entrada, cartao.ID));
                case (int)MioExtensions.EnumSair.SaidaEntidadeGenerica:
                    // Exit is recorded against VisitorInsideId rather than VisitorId, and with no
                    // card.
                    return Json(Regista(model.VisitorInsideId, AcessoTipos.Saida, null));
                case (int)MioExtensions.EnumLibertarCartao.LibertarCartaoEntidadeGenerica:
                    var emprestado = App.DB2.FindByKey<DOCartao>(model.AssignedCardId);
                    if (emprestado == null) return Json(Result.Error<AccessResult>(MioResources.Strings.UtilizadorNaoTemCartaoRegistado));
                    // Only the holder is cleared; Estado keeps whatever value the card had. The
                    // exit below is logged for AssignedCardUserId together with this card's ID.
                    App.DB2.UpdateProperties<DOCartao>(new { refUtilizador = (long?)null }, emprestado.ID);
                    return Json(Regista(model.AssignedCardUserId, AcessoTipos.Saida, emprestado.ID));
            }
            // Any PathTaken that matches none of the four cases ends here with a fixed English
            // message.
            return Json(new Result<AccessResult> { Ok = false, Message = "Wizard path not found." });
        }

        /// <summary>The visitor's manual access at the gatehouse's manual point (with the card lent, when given).</summary>
        Result<AccessResult> Regista(long visitanteID, AcessoTipos sentido, long? cartaoID)
        {
            var visitante = DOUtilizador.GetById(visitanteID);
            // The point is always the gatehouse's manual point from the settings, whatever the
            // direction; its local and ID go onto the row.
            var ponto = App.Parametros.Porteiro.PorteiroLocalManual;
            // An unknown visitor stops here, before the rule is evaluated or any row is written.
            if (visitante == null) return Result.Error<AccessResult>(CalteviaResources.Strings.Utilizador + " ?");
            // The rule's verdict only feeds the returned result. The row below is stored as Aceite
            // regardless, and Permit is forced to true afterwards.
            var decisao = new AcessoUtilizador(visitante, ponto, sentido, App.DB2.Now, false).CanAccess();
            var acesso = new DOUtilizadorAcesso
            {
                refUtilizador = visitante.ID,
                Data = App.DB2.Now,
                Hora = App.DB2.Now,
                InOut = sentido,
                Manual = true,
                TipoAcesso = AccessValidation.Aceite,
                Motivo = CalteviaResources.Strings.Visitante,
                Operador = User.GetUserInfo()?.Name,
                refCartao = cartaoID,
                refLocal = ponto.refAcessoLocal,
                refPontoAcesso = ponto.ID
            };
            // When the insert fails, the generic entry/exit error is returned and no AccessResult
            // is built.
            var gravado = App.DB2.Insert(acesso);
            if (!gravado.Ok) return Result.Error<AccessResult>(MioResources.Strings.Nao_foi_possivel_efectuar_a_entrada_ou_saida_do_visitante);
            // Data was set from App.DB2.Now just above, so Value cannot be null here.
            var resultado = new AccessResult { dateAccess = acesso.Data.Value };
            decisao.Permit = true;
            // Load receives the decision after Permit was forced, an empty string as its fourth
            // argument, and the new row's ID, which Insert has set on acesso.
            resultado.Load(decisao, visitante, "", ponto, acesso.ID);
            return Result.NewOk(resultado);
        }
    }
}
