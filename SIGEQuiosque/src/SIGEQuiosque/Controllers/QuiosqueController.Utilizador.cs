using System;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Autenticacao;

namespace SIGEQuiosque.Controllers
{
    /// <summary>
    /// The kiosk user's session (the kiosk's own page calls these; its operator signed the page in): the sign-in by card and
    /// PIN, or by the card the hub read for the mobile app (no PIN), the user's data, balance and accounts, the PIN's change.
    /// The user's ID is kept in the session as QuiosqueUserID (read by the menu's template).
    /// </summary>
    public partial class QuiosqueController
    {
        /// <summary>The user as the kiosk's top bar and menus show it, its accounts (UserConta) and balances.</summary>
        private object UtilizadorInfo(DOUtilizador utilizador)
        {
            Session["QuiosqueUserID"] = utilizador.ID;
            var turma = utilizador.GetTurma();
            var matricula = utilizador.UtilizadorAnoLetivo;
            var escalao = matricula == null || !matricula.refEscalao.HasValue ? null : DOEscaloes.ByID(matricula.refEscalao.Value);
            var operador = DOOperador.GetOperador(utilizador.ID);
            var siga = utilizador.SIGA;
            var saldoSiga = siga.TemWallet == true ? siga.GetSaldoFromSIGA(5000) : null;
            var cartao = utilizador.CartaoAtivo;
            return new
            {
                UserId = utilizador.ID,
                Name = utilizador.Nome,
                Turma = turma == null ? null : turma.Nome,
                Escalao = escalao == null ? null : escalao.Nome,
                refImagem = utilizador.refImagem ?? 0,
                CardNumber = cartao == null ? 0 : cartao.CardNumber ?? 0,
                Tipo = ((int)utilizador.Tipo.GetValueOrDefault()).ToString(),
                IsOperadorQuiosque = operador != null && operador.CanExecute("AppQuiosque"),
                Saldo = DOUtilizadorConta.GetSaldoNormal(utilizador.ID),
                TemWalletSIGA = siga.TemWallet == true,
                SaldoSIGA = saldoSiga != null && saldoSiga.Ok ? saldoSiga.Value : null,
                Contas = App.DB2.Query<DOUtilizadorConta>().Where("refUtilizador = @Utilizador and refPlano is not null")
                    .Parameters(new { Utilizador = utilizador.ID }).OrderBy("Tipo").ToList()
                    .Select(c => new UserConta { ID = c.ID, Tipo = (int)c.Tipo.GetValueOrDefault(), Nome = Enum.GetName(typeof(UtilizadorContaTipos), c.Tipo.GetValueOrDefault()) ?? c.Tipo.ToString(), Saldo = c.GetSaldo() })
                    .ToList()
            };
        }

        /// <summary>The user of the card (its number) whose PIN this is.</summary>
        [HttpPost]
        public ActionResult LoginUtilizador(long cartao, string pin)
        {
            var login = AutenticacaoUtilizadorHelper.validaLogin(cartao.ToString(), pin ?? "");
            if (!login.Ok)
                return Json(Result.Error(login.Message));
            return Json(Result.NewOk(UtilizadorInfo(DOUtilizador.GetById(login.Value.UserId))));
        }

        /// <summary>The user whose card the hub read for the mobile app's sign-in (IniciarSessaoByApp: no PIN).</summary>
        [HttpPost]
        public ActionResult LoginUtilizadorSemPin(long utilizadorId)
        {
            var utilizador = DOUtilizador.GetById(utilizadorId);
            if (utilizador == null)
                return Json(Result.Error(MioResources.Strings.Utilizador_nao_encontrado));
            return Json(Result.NewOk(UtilizadorInfo(utilizador)));
        }

        [HttpPost]
        public ActionResult TerminarSessaoUtilizador()
        {
            Session.Remove("QuiosqueUserID");
            return Json(Result.NewOk(""));
        }

        /// <summary>The user's balances: its normal account's and its SIGA wallet's (null without one).</summary>
        public ActionResult GetSaldo(long userId)
        {
            var utilizador = DOUtilizador.GetById(userId);
            if (utilizador == null)
                return Json(Result.Error(MioResources.Strings.Utilizador_nao_encontrado), JsonRequestBehavior.AllowGet);
            var siga = utilizador.SIGA;
            var saldoSiga = siga.TemWallet == true ? siga.GetSaldoFromSIGA(5000) : null;
            return Json(Result.NewOk(new
            {
                Saldo = DOUtilizadorConta.GetSaldoNormal(userId),
                TemWalletSIGA = siga.TemWallet == true,
                SaldoSIGA = saldoSiga != null && saldoSiga.Ok ? saldoSiga.Value : null
            }), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The user's new PIN, typed twice.</summary>
        [HttpPost]
        public ActionResult AlterarPin(long userId, string pin, string confirmacao)
        {
            var utilizador = DOUtilizador.GetById(userId);
            return Json(AutenticacaoUtilizadorHelper.AlterarPin(AuthenticationTypes.Utilizador, utilizador, pin, confirmacao));
        }
    }
}
