/*
 * Takes anonymous POSTs carrying parsed frames and passes each event on through
 * HardwareHubInvoker.Instance. The events are door accesses, canteen accesses, and escorted-call
 * arrivals and exits. Each answers JSON false when the frame is missing and true once the event
 * has been forwarded. Two GET endpoints serve vending machines: one polls
 * AppStaticData.IniciarSessaoPelaApp until a session for that machine appears, and the other
 * reports how the attempt ended.
 */
using SIGE.Business.Data;
using SIGE.Business.SignalR;
using JalroDex.Filters;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Web;
using System.Web.Mvc;
using SIGE.Business.Apps;
using QuabeLor.Core.Types;
using JalroDex.Models;
using SIGE.Business.Logica.ChamadaAcompanhada;

namespace JalroDex.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class SIGE3Controller : Controller
    {
        private Logger Log = LogManager.GetCurrentClassLogger();

        [AllowAnonymous]
        [HttpPost]
        public ActionResult NewAccess(ParsedFrame frame)
        {
            Log.Debug("NewAccess");

            // A missing frame is answered with false, and nothing is sent to the hub.
            if (frame == null)
                return Json(false);

            // The frame's Result is cast straight to AcessoResultSIGE3, so its values must match
            // that enum.
            HardwareHubInvoker.Instance.NewAccessoSIGE3(frame.UtilizadorID, frame.AcessoPontoID, frame.Tipo, (AcessoResultSIGE3)frame.Result);

            return Json(true);
        }

        [AllowAnonymous]
        [HttpPost]
        public ActionResult NewAccessRefeitorio(ParsedFrameRefeitorio frame)
        {
            Log.Debug("NewAccessRefeitorio");

            if (frame == null)
                return Json(false);

            HardwareHubInvoker.Instance.NewAccessoRefeitorioSIGE3(frame.UtilizadorID, frame.RefeitorioID, frame.Result);

            return Json(true);
        }

        [AllowAnonymous]
        [HttpPost]
        public ActionResult NewEventChamadaAcompanhada(ParsedFrameChamadaCompanhada frame)
        {
            Log.Debug("NewEventChamadaAcompanhada");

            if (frame == null)
                return Json(false);

            // An unknown student ends the request with false before the call record is read.
            var utilizador = DOUtilizador.GetById(frame.UtilizadorID);

            if (utilizador == null)
                return Json(false);

            // The escort is looked up by refAcompanhante, or by 0 when that is empty. When no
            // escort user is found, the null-conditional reads below leave the name null and the
            // image 0.
            var chamada = App.DB2.FindByKey<DOChamadaAcompanhantes>(frame.ChamadaID,true);
            var acompanhante = DOUtilizador.GetById(chamada.refAcompanhante.GetValueOrDefault());
            var chamadaAcompanhada = new ChamadaAcompanhada()
            {
                ID = frame.ChamadaID,
                NomeAluno = utilizador.Nome,
                RefImagemAluno = utilizador.refImagem.GetValueOrDefault(),
                Turma = utilizador.AnoTurma,
                NomeAcompanhante = acompanhante?.Nome,
                TipoAcompanhante = "",
                RefImagemAcompanhante = acompanhante?.refImagem.GetValueOrDefault() ?? 0
            };

            // The built summary is sent only to the post identified by PostoID.
            HardwareHubInvoker.Instance.ChamadaAcompanhadaChamada(frame.PostoID, chamadaAcompanhada);

            return Json(true);
        }


        [AllowAnonymous]
        [HttpPost]
        public ActionResult NewEventChamadaAcompanhadaSaida(ParsedFrameChamadaCompanhada frame)
        {
            Log.Debug("NewEventChamadaAcompanhadaSaida");

            if (frame == null)
                return Json(false);

            var chamada = App.DB2.FindByKey<DOChamadaAcompanhantes>(frame.ChamadaID, true);
            // Only a call still at Finalizado 0 is changed to 6 and saved. A call with any other
            // value is left as it is, but its exit is still sent to the post.
            if (chamada.Finalizado == 0)
            {
                chamada.Finalizado = 6;
                App.DB2.Save<DOChamadaAcompanhantes>(chamada);
            }

            var chamadas = new List<long>();
            chamadas.Add(frame.ChamadaID);
            HardwareHubInvoker.Instance.ChamadaAcompanhadaSaida(frame.PostoID, chamadas);

            return Json(true);
        }

        /// <summary>
        /// Obtém estado da sessão na vending
        /// Estado da vending: token, dados do utilizador
        /// Timeout after 60 seconds
        /// </summary>
        /// <param name="vendingID"></param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpGet]
        public ActionResult IniciarSessaoVending(long vendingID)
        {
            Log.Debug("IniciarSessaoVending");

            // Polls every 250 ms up to 240 times. The request therefore holds its thread for up to
            // 60 seconds and returns as soon as VerificaVending reports Ok, with the value it
            // found.
            for (int i = 0; i < 240; i++)
            {
                System.Threading.Thread.Sleep(250);

                var ret = AppStaticData.IniciarSessaoPelaApp.VerificaVending(vendingID);
                if (ret.Ok)
                    return Json(QuabeLor.Core.Types.Result.NewOk(ret.Value), JsonRequestBehavior.AllowGet);
            }

            // Reached only after all 240 checks fail, and it returns an error result with no
            // value.
            return Json(QuabeLor.Core.Types.Result.Error<InicioSessao>(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A Vending confirma o estado da operação, a verificação PIN ou a criação de token está com sucesso ou não
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="erro">O que cortou: "","PIN","TOKEN"</param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpGet]
        public ActionResult ConfirmaIniciarSessaoVending(string guid, string erro = "")
        {
            Log.Debug("ConfirmaIniciarSessaoVending");

            // new Guid throws on a malformed or null string, so such a request fails before
            // Confirma runs.
            AppStaticData.IniciarSessaoPelaApp.Confirma(new Guid(guid), erro);

            return Json(true, JsonRequestBehavior.AllowGet);
        }


    }
}
