/*
 * Drives the manual entry/exit wizard at the gate. Index serves the form, Utilizadores_Read feeds
 * the Kendo user-search grid, UtilizadorSelecionado_Info previews whether the chosen card may
 * pass, and ValidarSubmeter records the access. The preview and the submit each run
 * AcessoUtilizador.CanAccess against the configured PorteiroLocalManual access point, using the
 * database clock App.DB2.Now. On submit, the reason is resolved, FillUtilizadorAcesso builds a
 * DOUtilizadorAcesso, and the record is saved. After that, a ticket may be printed, the Matricula
 * may be stored, and an active accompanied call may be closed. Every action except Index answers
 * with JSON.
 */
using System.Web.Mvc;
using System.ComponentModel.Composition;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Data;
using SIGE.Business.Logica.Acessos;
using SIGEPorteiro.Models.Wizards;
using SIGE.Business.Apps;
using QuabeLor.Core.Types;
using QuabeLor.Core.Extensions;
using SIGE.Business.Apps.Security;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Impressao.Acessos;
using System;
using System.Collections.Generic;
using System.Linq;
using SIGE.Business.Utils;
using SIGE.Business.Impressao;
using SIGE.Business.SignalR;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using NLog;
using System.Diagnostics;
using QuabeLor.Core.Models;
using SIGE.Business.Logica.ChamadaAcompanhada;

namespace SIGEPorteiro.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardEntradaManualController : Controller
    {
        /// <summary>
        /// Class-level NLog logger; the preview uses it for warnings about refused cards and the
        /// submit uses it for printer errors.
        /// </summary>
        private Logger Log = LogManager.GetCurrentClassLogger();

        //
        // GET: /WizardEntradaManual/
        public ActionResult Index()
        {
            // An empty model, so the wizard form starts with no user or card selected.
            var model = new EntradaManualWizardModel();

            return PartialView("_EntradaManualWizardForm", model);
        }

        // GET
        public ActionResult Utilizadores_Read([DataSourceRequest] DataSourceRequest request,
            [ParameterValidation(FilterTypes.String)] long? grupoID, long? turmaID, string nomeOuCartaoOuProcesso)
        {
            // (as the rows the search grids list: a user's lazy members would be serialized without end)
            var qry = DOUtilizador.GetUtilizadoresFirstCartao(grupoID, turmaID, nomeOuCartaoOuProcesso).Convert<SIGE.Business.Data.Projections.UtilizadorFirstCartao>("_Converted");

            // The second argument of ToDataSourceResult is false, and Kendo applies the grid's
            // paging, sorting and filtering to the converted query before it is returned as JSON.
            return Json(qry.ToDataSourceResult(request, false), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Previews a card for the wizard without saving anything. It returns the card holder's
        /// details, flags and access verdict so the operator can confirm before submitting.
        /// </summary>
        [HttpGet]
        public ActionResult UtilizadorSelecionado_Info(long uid, long? card, int direction)
        {
            var model = new EntradaManualWizardModel();

            DOCartao cartao = null;
            AccessResult arrslt = new AccessResult();
            // A valid card is preferred, with any card carrying that number as the fallback, so an
            // expired or inactive card still reaches the checks below and gets a specific reason.
            // A missing card number becomes 0.
            cartao = DOCartao.GetValidoByCardNumber(card.GetValueOrDefault());
            if (cartao == null) cartao = DOCartao.GetByCardNumber(card.GetValueOrDefault());

            // The checks run in order and the first failing one supplies the reason. A card that
            // is both expired and inactive reports only the expiry.
            if (cartao == null)
            {
                Log.Warn("Entrada Manual: Cartão {0} não encontrado", card);
                arrslt.reason = CalteviaResources.Strings.CartaoNaoRegistado;
            }
            else if (cartao.Utilizador == null)
            {
                Log.Warn("Entrada Manual: Cartão {0} sem utilizador", cartao.CardNumber.Value);
                arrslt.reason = CalteviaResources.Strings.CartaoSemUtilizadorAtribuido;
            }
            else if (cartao.ValidadeExpirada())
            {
                Log.Warn("Entrada Manual: Cartão {0} com validade expirada", cartao.CardNumber.Value);
                arrslt.reason = CalteviaResources.Strings.CartaoComValidadeExpirada;
            }
            else if (cartao.Estado != SIGE.Business.Enums.CartaoEstados.Activo)
            {
                Log.Warn("Entrada Manual: Cartão {0} desativado", cartao.CardNumber.Value);
                arrslt.reason = CalteviaResources.Strings.CartaoInativo;
            }
            else
            {
                // The access rules run only when every card check passed. The int direction is
                // cast to the access type, and Load copies the outcome onto arrslt; granted is
                // only filled here.
                var uar = new AcessoUtilizador(cartao.Utilizador, App.Parametros.Porteiro.PorteiroLocalManual, (QuabeLor.Core.Enums.AcessoTipos)direction, App.DB2.Now, false).CanAccess();
                arrslt.reason = uar.Motivo;
                arrslt.Load(uar, cartao, "", App.Parametros.Porteiro.PorteiroLocalManual, 0L);

            }

            // Debug.WriteLine is compiled only into DEBUG builds, so this timing line does not
            // appear in release output.
            Debug.WriteLine("Entrada Manual end" + DateTime.Now.ToString("HH:mm:ss fff"));

            var utz = cartao != null ? cartao.Utilizador : null;
            model.AccessResult = arrslt.reason;
            model.AccessGranted = arrslt.granted;
            model.BI = utz != null && utz.BI != null ? utz.BI.Trim() : "";
            // When no card was found, the requested number is echoed back, which is 0 when none
            // was sent.
            model.CardNumber = cartao != null ? cartao.CardNumber.Value : card.GetValueOrDefault();
            model.ImageURL = Url.Action("View", "Imagem", new { id = utz == null ? 0 : utz.refImagem });
            model.Name = utz != null && utz.Nome != null ? utz.Nome : "";
            // The user id comes from the request and is not taken from the card's holder.
            model.WizardUserId = uid;
            // Falls back to the database's current time when there is no card or no expiry date.
            // ShowValidDate then tells the view whether to display it.
            model.ValidDate = (cartao != null ? cartao.DataValidade : null) ?? App.DB2.Now;
            model.ShowValidDate = cartao != null && (cartao.ValidadeActiva ?? false);
            model.Direction = (SIGE.Business.Enums.AcessoSentidos)direction;

            // Null user flags count as false, and a null user type is shown as Aluno.
            if (utz != null)
            {
                model.AcessoAlmoco = utz.AcessoAlmoco ?? false;
                model.AcessoFuros = utz.AcessoFuros ?? false;
                model.AcessoUltimoTempo = utz.AcessoUltimoTempo ?? false;
                model.AcessoLivre = utz.AcessoLivre ?? false;
                model.AcessoIntervalos = utz.AcessoIntervalos ?? false;
                model.SaidaAcompanhado = utz.SaidaAcompanhado ?? false;
                model.AcessoAlmocoDom = utz.AlmocoDom ?? false;
                model.AcessoAlmocoSeg = utz.AlmocoSeg ?? false;
                model.AcessoAlmocoTer = utz.AlmocoTer ?? false;
                model.AcessoAlmocoQua = utz.AlmocoQua ?? false;
                model.AcessoAlmocoQui = utz.AlmocoQui ?? false;
                model.AcessoAlmocoSex = utz.AlmocoSex ?? false;
                model.AcessoAlmocoSab = utz.AlmocoSab ?? false;
                model.Tipo = EnumTranslator.Translate(utz.Tipo ?? SIGE.Business.Enums.UtilizadorGrupoTipos.Aluno);

                // Groups, rules and classes are flattened into comma-separated name lists for
                // display.
                model.Grupos = String.Join(",", utz.Grupos.Select(p => p.Nome).ToArray());
                model.Regras = String.Join(",", utz.RegrasAcesso.Select(p => p.Nome).ToArray());
                model.Turmas = String.Join(",", utz.GetTurmas().Select(p => p.AnoTurma).ToArray());
            }
            return Json(model, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Records a manual access. This is the final step of the wizard.
        /// </summary>
        [HttpPost]
        public ActionResult ValidarSubmeter(EntradaManualWizardModel model)
        {
            if (ModelState.IsValid)
            {
                DOCartao cartao = null;
                AccessResult arrslt = new AccessResult();
                UserAccessResults uar = null;

                #region Cria motivo caso não exista
                // Reason arrives either as the id of an existing DOMotivo or as free text. A
                // numeric value is replaced by that motive's name. Any exception, such as a failed
                // conversion of typed text, falls into the catch, which saves the text as a new
                // access-type motive. The model keeps the typed text as the reason.
                int refMotivo = 0;
                try
                {
                    // A blank reason is normalised to an empty string.
                    if (model.Reason != null && model.Reason.Trim() != "")
                    {
                        refMotivo = Convert.ToInt32(model.Reason);
                        model.Reason = App.DB2.FindByKey<DOMotivo>(refMotivo, true).Nome;
                    }
                    else
                    {
                        model.Reason = "";
                    }
                }
                catch
                {
                    DOMotivo mtv = new DOMotivo();
                    mtv.Nome = model.Reason;
                    mtv.Tipo = SIGE.Business.Enums.MotivoTipos.Acessos;
                    App.DB2.Save(mtv);
                }
                #endregion

                //Validações já feitas na primeira tela e repetidas para garantir
                //Dados para gravar
                cartao = DOCartao.GetByCardNumber(model.CardNumber);
                var stud = App.DB2.FindByKey<DOUtilizador>(model.WizardUserId, true);

                // The access rules run again at submit time. Their outcome does not stop the save;
                // the rule, card, group and access-point ids from this result fill the new record.
                var uarslt = new AcessoUtilizador(stud, App.Parametros.Porteiro.PorteiroLocalManual, (QuabeLor.Core.Enums.AcessoTipos)model.Direction, App.DB2.Now, false).CanAccess();
                if (App.Parametros.Porteiro.PorteiroLocalManual != null) arrslt.accessPoint = App.Parametros.Porteiro.PorteiroLocalManual.Nome;
                uar = uarslt; //Para mostrar ecrã com o resultado anterior
                DOUtilizadorAcesso ua = null;

                // Builds the record from the model and the fresh access result.
                ua = FillUtilizadorAcesso(model, uar);

                try
                {
                    // A save that reports failure returns an error before any printing or extra
                    // data is written.
                    Result<long> rsltUA = App.DB2.Save(ua);
                    if (!rsltUA.Ok)
                    {
                        return Json(new Result<AccessResult>() { Ok = false, Message = CalteviaResources.Strings.ErroIntroduzirRegisto }, JsonRequestBehavior.AllowGet);
                    }
                    // The saved record's id is passed to Load so that the returned result refers
                    // to it.
                    arrslt.Load(uar, cartao, "", App.Parametros.Porteiro.PorteiroLocalManual, rsltUA.Value);
                    arrslt.direction = model.Direction == SIGE.Business.Enums.AcessoSentidos.Entrada ? "E" : "S";
                    // A ticket is printed only for entries, and only when ImprimeAcesso is on.
                    if (rsltUA.Ok && arrslt.direction == "E" && App.Parametros.Porteiro.ImprimeAcesso)
                    {
                        var local = DOPostoDadosExtra.GetAcessoLocal(App.PostoID);
                        var str = new TicketAcesso(ua).GetDocString();
                        var printerName = App.Parametros.QuabeLor.PrinterDefaultName;
                        // A missing default printer name is logged, not raised, so the access
                        // stays recorded.
                        if (String.IsNullOrEmpty(printerName))
                        {
                            Log.Error(CalteviaResources.Strings.Nao_existem_impressoras_configuradas + " PostoID:" + App.PostoID.ToString());
                        }
                        else
                        {
                            HardwareHubInvoker.Instance.PrintTextTicketServer(printerName, 1, str);
                        }
                    }
                    if (App.Parametros.Porteiro.RegistaMatricula && rsltUA.Ok)
                    {
                        // The Matricula is stored in a separate row linked to the new access
                        // record by its id.
                        App.DB2.Save(new DOUtilizadorAcessoInfo() { refUtilizadorAcesso = rsltUA.Value, Matricula = model.Matricula });
                    }
                }
                catch
                {
                    // Any exception while saving or printing is turned into the same generic error
                    // result.
                    return Json(new Result<AccessResult>() { Ok = false, Message = CalteviaResources.Strings.ErroIntroduzirRegisto }, JsonRequestBehavior.AllowGet);
                }

                //CHAMADAS ACOMPANHANTES
                var chamada = DOChamadaAcompanhantes.ChamadaAtiva(model.WizardUserId);
                // If the user is the subject of an active accompanied call, that call is given
                // exit through DaSaida.
                if (chamada)
                {
                    ChamadaAcompanhantes up = DOChamadaAcompanhantes.ChamadaByAcompanhado(model.WizardUserId);
                    if (up != null)
                    {
                        List<long> l = new List<long> { up.ID };
                        ChamadaAcompanhadaHelpers.DaSaida(l, true, false); //Dá saída de atividade a chamada
                    }
                }
                
                // Reaching here means the record was saved, so the result is reported as granted.
                arrslt.granted = true;
                return Json(new Result<AccessResult>() { Ok = true, Value = arrslt }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Only the first model-validation message is returned to the wizard.
                return Json(new Result<AccessResult>() { Ok = false, Message = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).FirstOrDefault() }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Preenche os dados para gravar um novo registo de acesso, manual na DB.
        /// Recebe o modelo com os dados preenchidos num wizzard e o Utilizador de Acesso para obter os seus estados.
        /// Devolve o registo preenchido para gravar na DB.
        /// </summary>
        private DOUtilizadorAcesso FillUtilizadorAcesso(EntradaManualWizardModel model, UserAccessResults uar)
        {
            // Date and time share one database timestamp.
            var r = new DOUtilizadorAcesso();

            r.Data = App.DB2.Now;
            r.Hora = r.Data;
            r.InOut = (QuabeLor.Core.Enums.AcessoTipos)model.Direction;
            r.Manual = true;
            r.Motivo = model.Reason;
            r.Obs = model.Observations;
            // The operator name is read from the logged-in SigeWebIdentity. The cast assumes the
            // authenticated identity is of that type.
            var UserInfo = ((SigeWebIdentity)this.User.Identity).UserInfo;
            r.Operador = UserInfo.Name;
            r.TipoAcesso = SIGE.Business.Enums.AccessValidation.CartaoManual;
            r.ContaLotacao = uar.ContaLotacao;
            r.refAcessoRegra = uar.AcessoRegraID;
            r.refCartao = uar.CartaoID;
            r.refGrupoUtilizador = uar.UtilizadorGrupoID;
            // The local comes from the manual access point's configuration, while the card, rule,
            // group and access point come from the CanAccess result.
            r.refLocal = App.Parametros.Porteiro.PorteiroLocalManual.refAcessoLocal;
            r.refPontoAcesso = uar.PontoAcessoID;
            r.refUtilizador = model.WizardUserId;
            return r;
        }
    }
}
