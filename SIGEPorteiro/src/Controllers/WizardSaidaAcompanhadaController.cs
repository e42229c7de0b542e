/*
 * Serves a porter-station wizard that records entry or exit movements of "acompanhado" users
 * together with their "acompanhante" users, and issues calls between them. Index actions return
 * partial views, and the _Read actions return JSON lists for client grids. ValidarSubmeter drops
 * the validation keys of the path not in use, then passes the model to MovimentoAcompanhado, which
 * inserts one movement per selected pair. Chamar and ChamarAcompanhantes loop over the selected
 * ids through ChamadaAcompanhadaHelpers.Chamar and stop at the first failure. PesquisaCartao
 * resolves a card to a user and checks the acompanhante role before the acompanhado role.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Extensions;
using CalleNor;
using Kendo.Mvc.UI;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Logica.ChamadaAcompanhada;
using SIGE.Pages;
using SIGEPorteiro.ViewModels;

namespace SIGEPorteiro.Controllers
{
    /// <summary>
    /// Session state is read-only for every action here, and every action requires an authenticated
    /// user.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardSaidaAcompanhadaController : Controller
    {
        /// <summary>
        /// Used only by MovimentoAcompanhado to record exceptions it swallows.
        /// </summary>
        private Logger Log = LogManager.GetCurrentClassLogger();

        public ActionResult Index()
        {
            return PartialView("_SaidaAcompanhadaWizardForm", new SaidaAcompanhadaViewModel());
        }

        /// <summary>
        /// A zero duration keeps the response from being reused, so each ID gets a freshly built
        /// list.
        /// </summary>
        [OutputCache(Duration = 0, VaryByParam = "ID")]
        public ActionResult IndexAutomatico(long ID)
        {
            // The view reads the ViewBag key exactly as spelled. Here it holds the acompanhados of
            // acompanhante ID, and the model starts with that acompanhante preselected.
            ViewBag.Acompamhados = DOAcessosAcompanhados.GetAcompanhadosByAcompanhanteID(ID).ToList();
            ViewBag.User = DOUtilizador.GetById(ID);
            var model = new SaidaAcompanhadaViewModel {WizardUserAcompanhanteId = ID};
            return PartialView("~/Views/WizardChamadaAutomaticaAcompanhado/_SaidaAcompanhadaAutomaticaWizardForm.cshtml", model);
        }

        [OutputCache(Duration = 0, VaryByParam = "ID")]
        public ActionResult IndexAutomaticoAcompanhados(long ID)
        {
            // The same ViewBag key holds acompanhantes here, the reverse direction, with the
            // acompanhado preselected in the model.
            ViewBag.Acompamhados = DOAcessosAcompanhados.GetAcompanhantesByAcompanhadoID(ID).ToList();
            ViewBag.User = DOUtilizador.GetById(ID);
            var model = new SaidaAcompanhadaViewModel { WizardUserAcompanhadoId = ID };
            return PartialView("~/Views/WizardChamadaAutomaticaAcompanhante/_SaidaAcompanhanteAutomaticaWizardForm.cshtml", model);
        }

        public ActionResult AcompanhantesByAcompanhadoID_Read(long id = 0)
        {
            var result = DOAcessosAcompanhados.GetAcompanhantesByAcompanhadoID(id).ToList();
            int index = 0;
            // Gives each row its 0-based position, so three rows get Index 0, 1 and 2.
            result.ForEach(p => { p.Index = index; index++; });
            return Json(result.ToList(), JsonRequestBehavior.AllowGet);
        }

        public ActionResult AcompanhadosByAcompanhanteID_Read(long id = 0)
        {
            // Rows are sorted by EmChamada, then by Nome, before Index is assigned, so Index
            // follows the sorted order rather than the data source order.
            var result = DOAcessosAcompanhados.GetAcompanhadosByAcompanhanteID(id).ToList()
                .OrderBy(x => x.EmChamada)
                .ThenBy(x => x.Nome)
                .ToList();
            int index = 0;
            result.ForEach(p => { p.Index = index; index++; });
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ValidarSubmeter(SaidaAcompanhadaViewModel model, string direction)
        {
            var result = null as Result<AccessResult[]>;
            // Path 1 is one acompanhante with several acompanhados, and path 2 is one acompanhado
            // with an acompanhante. Removing the other path's keys keeps their validation errors
            // from making the model invalid. Any other SelectedPath keeps every key.
            if (model.SelectedPath == 1)
            {
                ModelState.Remove("WizardUserAcompanhadoId");
                ModelState.Remove("SelectedAcompanhantesIDs");
            }
            else if (model.SelectedPath == 2)
            {
                ModelState.Remove("WizardUserAcompanhanteId");
                ModelState.Remove("SelectedAcompanhadosIDs");
            }

            if (ModelState.IsValid)
            {
                // The direction must match the localized Entrada or Saida text, ignoring case. Any
                // other text yields a failed result without touching the data.
                if (direction.Equals(Strings.Entrada, StringComparison.CurrentCultureIgnoreCase)) //Entrada
                {
                    result = MovimentoAcompanhado(model, AcessoTipos.AcompanhadoEntrada);
                }
                else if (direction.Equals(Strings.Saida, StringComparison.CurrentCultureIgnoreCase)) //SAIDA
                {
                    result = MovimentoAcompanhado(model, AcessoTipos.AcompanhadoSaida);
                }
                else
                {
                    result = new Result<AccessResult[]>{Ok = false, Message = "Wizard path not found."};
                }
            }
            else
            {
                // Only the first error message across all fields reaches the client.
                result = Result<AccessResult[]>.Error(ModelState.Values
                    .SelectMany(x => x.Errors)
                    .Select(x => x.ErrorMessage)
                    .FirstOrDefault());
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        private Result<AccessResult[]> MovimentoAcompanhado(SaidaAcompanhadaViewModel model, AcessoTipos acessoTipo)
        {
            // Starts as success. Only an unknown path or an exception replaces it.
            Result<AccessResult[]> result = new Result<AccessResult[]> { Ok = true, Message = "Todos os acessos registados." };

            try
            {
                IList<AccessResult> acessoResults = new List<AccessResult>();

                UserInfo userInfo = ((SigeWebIdentity)User.Identity).UserInfo;

                if (model.SelectedPath == 1)
                {
                    // One movement is inserted per selected id, so ["5","7"] produces two inserts
                    // against the same acompanhante. An exception from any id jumps to the catch
                    // and discards the results gathered so far.
                    foreach (string id in model.SelectedAcompanhadosIDs)
                    {
                        AccessResult acessoResult = DOUtilizadorAcesso.InsertMovimentoAcompanhado(Convert.ToInt64(id), model.WizardUserAcompanhanteId, acessoTipo, userInfo.Name);
                        acessoResults.Add(acessoResult);
                    }
                }
                else if (model.SelectedPath == 2)
                {
                    // Only the first selected acompanhante is used, even if several ids were
                    // posted.
                    AccessResult acessoResult = DOUtilizadorAcesso.InsertMovimentoAcompanhado(model.WizardUserAcompanhadoId, Convert.ToInt64(model.SelectedAcompanhantesIDs.First()), acessoTipo, userInfo.Name);
                    acessoResults.Add(acessoResult);
                }
                else
                {
                    // Value is still assigned below, as an empty array, on this failed result.
                    result = new Result<AccessResult[]>{Ok = false, Message = "Wizard path not found."};
                }

                // Skipped on exception, so a failed result from the catch carries no Value.
                result.Value = acessoResults.ToArray();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // The client sees only a generic message, while the exception detail goes to the
                // log.
                result = new Result<AccessResult[]> {Ok = false, Message = Strings.Erro_ao_inserir_registo};
            }

            return result;
        }

        public ActionResult GetChamadaAcompanhantes_read([DataSourceRequest] DataSourceRequest request)
        {
            // The Kendo request drives the paging, sorting and filtering applied to the full call
            // list.
            return Json(DOChamadaAcompanhantes.GetChamadaAcompanhantes().ToDataSourceResult(request, false), JsonRequestBehavior.AllowGet);
        }
        
        [HttpPost]
        public ActionResult Chamar(long refAcompanhante, List<long> refAcompanhados)
        {
            var chamadaAcompanhadaPostos = new List<ChamadaAcompanhadaPosto>();
            // An empty or missing selection fails before any lookup, returning the empty list as
            // its value.
            if (refAcompanhados == null || !refAcompanhados.Any())
                return Json(Result.Error(chamadaAcompanhadaPostos, "Não selecionou nenhum acompanhado"), JsonRequestBehavior.AllowGet);

            var acompanhante = DOUtilizador.GetById(refAcompanhante);

            // The access location of this station, used to check that each acompanhado last came
            // in here.
            var acessoLocal = DOPostoDadosExtra.GetAcessoLocal(App.PostoID);

            foreach (var id in refAcompanhados)
            {
                var acompanhado = DOUtilizador.GetById(id);
                // Checked per id inside the loop, so calls made for earlier ids are already done.
                // The error result carries the postos collected up to that point.
                if (DOAcessoLocalUtilizador.UltimoAcessoEEntrada(acessoLocal, acompanhado) == false)
                    return Json(Result.Error(chamadaAcompanhadaPostos, Strings.UtilizadorNaoDeuEntrada), JsonRequestBehavior.AllowGet);

                // Calls are attributed to the manual porter location from the parameters.
                var chamarResult = ChamadaAcompanhadaHelpers.Chamar(acompanhado, acompanhante, App.Parametros.Porteiro.PorteiroLocalManual.ID);
                // Returns the helper's own result, which drops the postos gathered for earlier
                // ids.
                if (chamarResult.Ok == false)
                    return Json(chamarResult, JsonRequestBehavior.AllowGet);

                chamadaAcompanhadaPostos.AddRange(chamarResult.Value);
            }

            return Json(Result.NewOk(chamadaAcompanhadaPostos), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ChamarAcompanhantes(long refAcompanhado, List<long> refAcompanhantes)
        {
            var chamadaAcompanhadaPostos = new List<ChamadaAcompanhadaPosto>();
            if (refAcompanhantes == null || !refAcompanhantes.Any())
                return Json(Result.Error(chamadaAcompanhadaPostos, "Não selecionou nenhum acompanhante"), JsonRequestBehavior.AllowGet);

            // Unlike Chamar, no entry check is made on the acompanhado before calling.
            var acompanhado = DOUtilizador.GetById(refAcompanhado);

            foreach (var id in refAcompanhantes)
            {
                var acompanhante = DOUtilizador.GetById(id);
                var chamarResult = ChamadaAcompanhadaHelpers.Chamar(acompanhado, acompanhante, App.Parametros.Porteiro.PorteiroLocalManual.ID);
                if (chamarResult.Ok == false)
                    return Json(chamarResult, JsonRequestBehavior.AllowGet);

                chamadaAcompanhadaPostos.AddRange(chamarResult.Value);
            }

            return Json(Result.NewOk(chamadaAcompanhadaPostos), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult PesquisaCartao(long numeroCartao)
        {
            // A card that has no linked user is treated the same as a card that was not found.
            DOCartao card = DOCartao.GetValidoByCardNumber(numeroCartao);
            if (card == null || !card.refUtilizador.HasValue)
                return Json(Result.Error((SaidaAcompanhadoAcompanhante)null, "Não foi encontrado um cartão válido"), JsonRequestBehavior.AllowGet);

            long idUtilizador = card.refUtilizador.Value;

            //Verificar se é acompanhante

            var resultAcompanhado = VerificaAcessoAcompanhanteAcompanhado(true, idUtilizador);
            // A non-null result ends the search, whether it is success or the expiry error. So a
            // user in both roles is reported as acompanhante, and an expired acompanhante link
            // never falls through to the acompanhado check.
            if (resultAcompanhado != null)
            {
                return Json(resultAcompanhado, JsonRequestBehavior.AllowGet);
            }

            //Verificar se é acompanhado
            var resultAcompanhante = VerificaAcessoAcompanhanteAcompanhado(false, idUtilizador);
            if (resultAcompanhante != null)
            {
                return Json(resultAcompanhante, JsonRequestBehavior.AllowGet);
            }

            return Json(Result.Error((SaidaAcompanhadoAcompanhante)null, "Não é nem acompanhado nem acompanhante"), JsonRequestBehavior.AllowGet);

        }



        private Result VerificaAcessoAcompanhanteAcompanhado(bool isAcompanhante, long idUtilizador)
        {
            // The column name comes from one of two fixed literals, and the user id is bound as a
            // parameter, not concatenated.
            string nomeCampo = isAcompanhante ? "refUtilizadorAcompanhante" : "refUtilizadorAcompanhado";
            // Only the first matching relation row is examined. Other rows for the same user, with
            // other expiry dates, are ignored.
            DOAcessosAcompanhados acompanha = App.DB2.Query<DOAcessosAcompanhados>().Where(nomeCampo + " = @idUtilizador").Parameters(new { idUtilizador }).FirstOrDefault();
            // Null tells PesquisaCartao that the user has no relation in this role, so it tries
            // the next role.
            if (acompanha == null) return null;
            // A null DataValidade means the relation never expires. Only a past date fails.
            if (acompanha.DataValidade != null && acompanha.DataValidade < DateTime.Now)
                return Result.Error("A validade do acesso acompanhado está expirada");

            DOUtilizador user = DOUtilizador.GetById(idUtilizador);

            // If the user record is missing, Nome, NumCartao and the image reference are sent as
            // null, but the result is still Ok.
            return Result.NewOk(new SaidaAcompanhadoAcompanhante(isAcompanhante, idUtilizador, user?.Nome, user?.CardNumber, user?.refImagem));
        }

        /// <summary>
        /// Shape of the Value that PesquisaCartao serializes for the client, telling it which role
        /// matched and the user's display data.
        /// </summary>
        private class SaidaAcompanhadoAcompanhante
        {
            public bool IsAcompanhante { get; set; }
            public long IdUtilizador { get; set; }
            public string Nome { get; set; }
            public string NumCartao { get; set; }
            public long? RefImagemUtilizador { get; set; }

            public SaidaAcompanhadoAcompanhante(bool isAcompanhante, long idUtilizador, string nome, string numCartao, long? refImagemUtilizador)
            {
                IsAcompanhante = isAcompanhante;
                IdUtilizador = idUtilizador;
                Nome = nome;
                NumCartao = numCartao;
                RefImagemUtilizador = refImagemUtilizador;
            }
        }
    }
}
