/*
 * Serves the wizard for selling refectory meals: Index sends an empty model to the form,
 * GetCardRefeicao looks up an active user by card and returns that user's meal card data, and two
 * POST actions route into Submeter. ValidarSubmeter sells the posted quantity, and
 * RefeicaoGratuita, guarded by the RefeitorioOferecer permission, gives one meal as an offer.
 * Submeter builds a single zero-priced service item for the chosen meal schedule and records it as
 * a sale for the user's client account. It then consumes the meal it created, all inside one scope
 * that is completed only when both steps succeed.
 */
using System.Web.Mvc;
using System.Linq;
using CalleNor;
using SIGERefeitorio.ViewModels;
using SIGE.Business.Data;
using SIGE.Business.Apps.Security;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Enums;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.Types;
using System.Collections.Generic;
using SIGE.Business.Enums;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Logica.Documentos.Bases;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class WizardVenderRefeicoesController : Controller
    {
        public ActionResult Index()
        {
            VenderRefeicoesViewModel model = new VenderRefeicoesViewModel();
            return PartialView("_WizardVenderRefeicoesForm", model);
        }

        public ActionResult GetCardRefeicao(long cardNumber)
        {
            Result result = null;

            // Zero and negative card numbers are rejected before any lookup.
            if (cardNumber > 0)
            {
                DOUtilizador utilizador = DOUtilizador.GetUtilizadorActivoByCartao(cardNumber);
                if (utilizador != null)
                {
                    RefeicaoResult refeicao = DORefeicao.FillInCardRefeicao(null, utilizador, true);
                    result = Result<RefeicaoResult>.NewOk(refeicao);
                }
                else
                {
                    result = Result.Error(Strings.Utilizador_nao_encontrado_ou_numero_de_cartao_invalido + ".");
                } // End IF utilizador == null
            }
            else
            {
                result = Result.Error(Strings.Número_de_cartao_inválido);
            }
            
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ValidarSubmeter(VenderRefeicoesViewModel model)
        {
            return Submeter(model.WizardUserId, model.SelectedRefeicaoAgendaId, model.quantidade);
        }

        [Secure("RefeitorioOferecer", ActionResultType.ShowMessage)]
        [HttpPost]
        public ActionResult RefeicaoGratuita(VenderRefeicoesViewModel model)
        {
            // Quantity is fixed at 1 and the offer flag is set, whatever the model holds.
            return Submeter(model.WizardUserId, model.SelectedRefeicaoAgendaId, 1, true);
        }

        private ActionResult Submeter(long userID, long refeicaoAgendaID, int? quant, bool isOfertaRefeicao = false)
        {
            Result result = null;
            if (ModelState.IsValid)
            {
                if (userID == 0)
                {
                    result = Result.Error(Strings.Tem_que_escolher_um_utilizador);
                }
                else
                {
                    var utilizador = App.DB2.FindByKey<DOUtilizador>(userID, true);
                    var refeicaoAgenda = App.DB2.FindByKey<DORefeicaoAgenda>(refeicaoAgendaID, true);
                    // A missing quantity defaults to 1.
                    int quantidade = quant.HasValue ? quant.Value : 1;
                    // The schedule is checked before the user, so when both are missing the meal
                    // error is the one reported.
                    if (refeicaoAgenda == null)
                    {
                        result = Result.Error(Strings.refeicao_nao_encontrada);
                    }
                    else if (utilizador == null)
                    {
                        result = Result.Error(Strings.UtilizadorNaoEncontrado);
                    }
                    else
                    {
                        var refeitorios = refeicaoAgenda.GetRefeitorios();
                        // Picks the first refectory of the schedule that the user also belongs to;
                        // when several match, the order of the schedule's list decides the choice.
                        var refeitorioId = refeitorios.Find(o => utilizador.Refeitorios.Contains(o));

                        List<ItemVendaIV> itens = new List<ItemVendaIV>();
                        // Every price field is zero and stock control is off; the name joins the
                        // product text, today's day and month and the period name, and refInfo
                        // ties the line to the schedule's period (0 when it has none), the chosen
                        // refectory and the current time, with period validation switched off.
                        itens.Add(new ItemVendaIV()
                        {
                            id = refeicaoAgenda.Produto.ID,
                            canChangePrice = false,
                            name = refeicaoAgenda.Produto.Descricao + " " + App.DB2.Now.ToString("dd MMM") + " (" + refeicaoAgenda.Periodo.Nome + ")",
                            price = decimal.Zero,
                            price2 = decimal.Zero,
                            price2PerUnit = decimal.Zero,
                            pricePerUnit = decimal.Zero,
                            quantity = quantidade,
                            stockControl = false,
                            stockUnits = 1,
                            tipo = ProdutoTipos.Servico,
                            refInfo = new ShoppingBasketRefInfoViewModel()
                            {
                                periodoId = refeicaoAgenda.refPeriodo.GetValueOrDefault(0),
                                refeitorioId = refeitorioId,
                                data = App.DB2.Now,
                                ValidaPeriodo = false
                            }
                        });

                        using (var scope = App.DB2.GetTransationScope())
                        {
                            // The sale is billed to the user's first account of type Cliente;
                            // FirstOrDefault gives null when the user has none.
                            var entidadeFact = utilizador.UtilizadorContaUtilizadors.FirstOrDefault(x => x.Tipo.Value == UtilizadorContaTipos.Cliente);

                            var result2 = DocOperations.Venda(entidadeFact, itens, null, "", false, null,
                                                              null, true, false, null, false, null, false, false,
                                                              null, false, isOfertaRefeicao, null, null);

                            if (result2.Ok)
                            {
                                // Takes the meal from the created document's last line and
                                // consumes it at once, so a sale made in this wizard also counts
                                // as an entry.
                                var refeicao = result2.Value.DocumentoLinhaDocumentos.ElementAt(result2.Value.DocumentoLinhaDocumentos.Count - 1).GetRefeicao();
                                var result3 = DORefeicao.ConsomeRefeicao(refeicao.ID);

                                if (result3.Ok)
                                {
                                    var refeicaoResult = DORefeicao.FillInCardRefeicao(refeicao, utilizador, result3);
                                    result = Result<RefeicaoResult>.NewOk(refeicaoResult, result3.Message);
                                }
                                else
                                {
                                    result = Result<RefeicaoResult>.Error(result3.Message);
                                }
                            }
                            else
                            {
                                result = Result.Error(result2.Message);
                            }

                            // On any failure the method returns before scope.Complete, so the
                            // scope is disposed without being completed.
                            if (!result.Ok)
                                return Json(result, JsonRequestBehavior.AllowGet);

                            scope.Complete();
                        }
                    }
                }
            }
            else
            {
                // Only the first validation message goes back to the client.
                result = Result.Error(ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).FirstOrDefault());
            }
            
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
