/*
 * Handles the meeting-visit wizard, which is tied to an Inovar appointment. Index and
 * IndexFromQRCode render the form; the second first marks the model as QR-sourced.
 * ReuniaoSelecionada_Info echoes the posted model back. ValidarSubmeter runs the check-in in a
 * fixed order: it validates the appointment with the service, registers the EE as a visitor, and
 * saves an access row built by FillUtilizadorAcesso. It then saves an info row holding the QR code
 * and finally asks the service to notify the DT.
 */
using IntegracoesDeDados.Logica.Inovar;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using MioResources;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Acessos;
using SIGEPorteiro.Models;
using SIGEPorteiro.Models.Wizards;
using System;
using System.ComponentModel.Composition;
using System.Web.Mvc;

namespace SIGEPorteiro.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    [Authorize]
    [Export(typeof(IController))]
    public class WizardReunioesController : Controller
    {
        private Logger Log = LogManager.GetCurrentClassLogger();

        public ActionResult Index(ReunioesWizardModel usr = null)
        {
            // A missing model is replaced with an empty one, so the partial always receives a
            // model.
            if (usr == null)
                usr = new ReunioesWizardModel();

            return PartialView("_ReunioesWizardForm", usr);
        }

        [HttpPost]
        public ActionResult ReuniaoSelecionada_Info(ReunioesWizardModel usr)
        {
            return Json(usr, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult IndexFromQRCode(ReunioesWizardModel usr)
        {
            // FromQRCode feeds FillUtilizadorAcesso, where accesses started through this action
            // are recorded as not manual.
            usr.FromQRCode = true;
            return Index(usr);
        }

        /// <summary>
        ///  Esta função conta como um novo registo de acesso a salve..(para o histórico)
        /// </summary>
        [HttpPost]
        public ActionResult ValidarSubmeter(ReunioesWizardModel model)
        {
            // The using block disposes the service on every return path, including each early
            // error return.
            using (InovarApiService service = new InovarApiService(false))
            {
                // model.Id is cast to int for the service. When validation fails, its message is
                // returned before anything is written locally.
                var reuniao = service.AtendimentoEE_ValidaById((int)model.Id);

                // Validar QRCode
                if (!reuniao.Ok)
                {
                    Result<AccessResultAtendimentoEE> resultError = new Result<AccessResultAtendimentoEE>();
                    resultError.Ok = false;
                    resultError.Message = reuniao.Message;

                    return Json(resultError, JsonRequestBehavior.AllowGet);
                }

                // atualizar o QRCod na BD para depois se poder notificar a dt o QRCode está validado
                model.QRCode = reuniao.Value.QRCode;

                // Log Acesso 
                var arsL = new AccessResultAtendimentoEE();


                var eeUser = new Visitante
                {
                    NContribuinte = model.NifEE,
                    Nome = model.NomeEE
                };

                // Registers the visitor from the NIF and name. The ID on eeUser after this call is
                // then used to reload the stored visitor.
                var adcVisitante = DOUtilizador.AdicionaVisitante(eeUser, false, true, false, false);
                if (!adcVisitante.Ok)
                {
                    Result<AccessResultAtendimentoEE> resultError = new Result<AccessResultAtendimentoEE>();
                    resultError.Ok = false;
                    resultError.Message = adcVisitante.Message;

                    return Json(resultError, JsonRequestBehavior.AllowGet);
                }

                var visitante = DOUtilizador.GetById(eeUser.ID);
                // Evaluates the access rules for the visitor at the manual porter location, in the
                // requested direction, at the database's current time. The row is saved whether
                // the result permits or denies access.
                var arEE = new AcessoUtilizador(visitante, App.Parametros.Porteiro.PorteiroLocalManual, model.Direction, App.DB2.Now).CanAccess();
                var acessoEE = FillUtilizadorAcesso(model, arEE, visitante.ID);

                try
                {
                    var accessResult = App.DB2.Save(acessoEE);

                    // On a validation failure, the save's message is returned as an error, and no
                    // info row is written.
                    if (accessResult.FailValidation)
                    {
                        accessResult.Validate("");
                        Result<AccessResultAtendimentoEE> resultError = new Result<AccessResultAtendimentoEE>();
                        resultError.Ok = false;
                        resultError.Message = accessResult.Message;

                        return Json(resultError, JsonRequestBehavior.AllowGet);
                    }

                    // accessResult.Value is the new access row's key. It links this info row,
                    // which carries the validated QR code.
                    var obsAcesso = new DOUtilizadorAcessoInfo
                    {
                        refUtilizadorAcesso = accessResult.Value,
                        QRCode = model.QRCode
                    };

                    var resultObs = App.DB2.Save(obsAcesso);

                    if (resultObs.FailValidation)
                    {
                        resultObs.Validate("");
                        Result<AccessResultAtendimentoEE> resultError = new Result<AccessResultAtendimentoEE>();
                        resultError.Ok = false;
                        resultError.Message = resultObs.Message;

                        return Json(resultError, JsonRequestBehavior.AllowGet);
                    }

                    arsL.Load(arEE, visitante, "", App.Parametros.Porteiro.PorteiroLocalManual, accessResult.Value);
                    arsL.direction = model.Direction == AcessoSentidos.Entrada ? "E" : "S";
                }
                catch
                {
                    Result<AccessResultAtendimentoEE> resultError = new Result<AccessResultAtendimentoEE>();
                    resultError.Ok = false;
                    resultError.Message = Strings.ErroIntroduzirRegisto;

                    return Json(resultError, JsonRequestBehavior.AllowGet);
                }

                // Notification runs only after both rows are saved, and its failure does not fail
                // the request. Ok stays true, and the outcome is reported through the DT fields.
                var resultNotificaDT = service.TryNotificarDT((int)model.Id);
                arsL.ConseguiuNotificarDT = resultNotificaDT.Ok;
                arsL.MostraMensagemNotificacaoDT = true;
                arsL.MensagemNotificacaoDT = resultNotificaDT.Message;


                Result<AccessResultAtendimentoEE> result = new Result<AccessResultAtendimentoEE>();
                result.Ok = true;
                result.Value = arsL;

                return Json(result, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Builds the unsaved access row. Data and Hora share one database timestamp, InOut is cast
        /// from the direction, Manual is the inverse of FromQRCode, and Operador is the signed-in
        /// user's name. TipoAcesso follows uar.Permit, and the rule, card, group and point
        /// references come from the same evaluation. The local is the manual porter location that
        /// was used to evaluate the access.
        /// </summary>
        private DOUtilizadorAcesso FillUtilizadorAcesso(ReunioesWizardModel model, UserAccessResults uar, long userId)
        {
            var acesso = new DOUtilizadorAcesso();
            DateTime time = App.DB2.Now;

            acesso.Data = time;
            acesso.Hora = time;
            acesso.InOut = (AcessoTipos)model.Direction;
            acesso.Manual = !model.FromQRCode;
            acesso.Motivo = "Reunião com o diretor de turma";
            UserInfo ui = this.User.GetUserInfo();
            acesso.Operador = ui.Name;
            acesso.TipoAcesso = uar.Permit ? AccessValidation.UserPermitted : AccessValidation.UserDenied;

            acesso.ContaLotacao = uar.ContaLotacao;
            acesso.refAcessoRegra = uar.AcessoRegraID;
            acesso.refCartao = uar.CartaoID;
            acesso.refGrupoUtilizador = uar.UtilizadorGrupoID;
            acesso.refLocal = App.Parametros.Porteiro.PorteiroLocalManual.refAcessoLocal;
            acesso.refPontoAcesso = uar.PontoAcessoID;
            acesso.refUtilizador = userId;

            return acesso;
        }
    }
}
