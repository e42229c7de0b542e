using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Refeicoes;
using SIGE.Business.QRCode;

namespace SIGE.Business.Logica.Refeitorio
{
    /// <summary>The outcome of a meal check: what to show, the booked meal it found (null when none) and, when the operator
    /// must say how many to serve, how many are left.</summary>
    public class ConsumoRefeitorioResult
    {
        public RefeicaoResult RefeicaoResult { get; set; }
        public DORefeicao Refeicao { get; set; }
        public int QuantidadePodeConsumir { get; set; }
    }

    /// <summary>
    /// The meal checks of the canteen readers, the app and the canteen's operators: the user's booked meals of the day at the
    /// canteen(s), in the period and shift when given (period 0 or shift -1 or 0: any). A reader in the mode Refeitorio serves
    /// one meal; in the other modes it only checks that one is booked and not eaten. An operator's entry serves the meals it
    /// says (none said: the only one left); when several are left and none is said, or more than are left, it answers not Ok
    /// with how many are left. A refusal is not Ok and says why. The app's checks (by card number, card serial or QR code)
    /// serve, and each of them is logged.
    /// </summary>
    public class RefeitorioHelper
    {
        public static Result<ConsumoRefeitorioResult> ConsumirPorNumeroCartao(long refeitorioID, long periodoID, long numeroCartao)
        {
            var cartao = DOCartao.GetValidoByCardNumber(numeroCartao);
            return Consumir(refeitorioID, periodoID, cartao == null ? null : cartao.Utilizador, "Cartão não registado");
        }

        public static Result<ConsumoRefeitorioResult> ConsumirPorSerial(long refeitorioID, long periodoID, string serial)
        {
            var cartao = DOCartao.GetBySerial(serial);
            return Consumir(refeitorioID, periodoID, cartao == null ? null : cartao.Utilizador, "Cartão não registado");
        }

        public static Result<ConsumoRefeitorioResult> ConsumirPorQRCode(long refeitorioID, long periodoID, string qrcode)
        {
            var id = QRCodeAccess.GetUtilizadorID(qrcode);
            return Consumir(refeitorioID, periodoID, id.Ok ? DOUtilizador.GetById(id.Value.Value) : null, "QRCode não é válido");
        }

        static Result<ConsumoRefeitorioResult> Consumir(long refeitorioID, long periodoID, DOUtilizador utilizador, string desconhecido)
        {
            var consumo = utilizador == null
                ? new ConsumoRefeitorioResult { RefeicaoResult = new RefeicaoResult { dateAccess = DateTime.Now, reason = desconhecido } }
                : new RefeitorioHelper().Valida(DateTime.Now, new List<long> { refeitorioID }, periodoID, utilizador, 0, 1, false, RefeitorioModos.Refeitorio, true).Value;
            var resultado = consumo.RefeicaoResult;
            DOlogAcessoRefeitorio.RegistoAcesso(resultado.userId ?? 0, resultado.granted, refeitorioID, consumo.Refeicao == null ? null : consumo.Refeicao.refProduto, resultado.reason);
            return Result.NewOk(consumo, resultado.reason);
        }

        public Result<ConsumoRefeitorioResult> ValidaConsumoRefeicao(DateTime data, List<long> refeitorios, long periodoId, DOUtilizador utilizador,
                                                                     long turnoId, RefeitorioModos modo)
        {
            return Valida(data, refeitorios, periodoId, utilizador, turnoId, 1, false, modo, true);
        }

        /// <param name="quantidade">Meals to serve (null: not said).</param>
        /// <param name="manual">An operator's entry (see the class).</param>
        /// <param name="validaModo">The mode applies (a reader's check); else the meals are served whatever the mode.</param>
        public Result<ConsumoRefeitorioResult> ValidaConsumoRefeicao(DateTime data, long refeitorioID, long periodoId, DOUtilizador utilizador,
                                                                     long turnoId, long? quantidade, bool manual, RefeitorioModos modo, bool validaModo = false)
        {
            return Valida(data, new List<long> { refeitorioID }, periodoId, utilizador, turnoId, quantidade, manual, modo, validaModo);
        }

        Result<ConsumoRefeitorioResult> Valida(DateTime data, List<long> refeitorios, long periodoId, DOUtilizador utilizador, long turnoId,
                                               long? quantidade, bool manual, RefeitorioModos modo, bool validaModo)
        {
            var query = DORefeicao.GetRefeicoes(data, data, utilizador).In("refRefeitorio", refeitorios);
            if (periodoId > 0) query.Where("refPeriodo = @Periodo").Parameters(new { Periodo = periodoId });
            if (turnoId > 0) query.Where("refTurno = @Turno").Parameters(new { Turno = turnoId });
            var refeicoes = query.OrderBy("ID").ToList();
            var porConsumir = refeicoes.Where(r => r.RefeicoesConsumidas < r.RefeicoesMarcadas).ToList();
            var restantes = porConsumir.Sum(r => r.RefeicoesMarcadas - r.RefeicoesConsumidas);
            var consumo = new ConsumoRefeitorioResult { Refeicao = porConsumir.FirstOrDefault() };
            var result = consumo.RefeicaoResult = DORefeicao.FillInCardRefeicao(consumo.Refeicao, utilizador, consumo.Refeicao != null);
            result.dateAccess = data;
            if (consumo.Refeicao == null)
                return Recusa(consumo, refeicoes.Count > 0 ? "Refeição já consumida" : "Sem refeição marcada");
            if (validaModo && modo != RefeitorioModos.Refeitorio)
            {
                result.reason = "Refeição marcada";
                return Result.NewOk(consumo);
            }
            if (manual && (quantidade == null ? restantes > 1 : quantidade > restantes))
            {
                consumo.QuantidadePodeConsumir = restantes;
                result.granted = false;
                result.reason = "Tem " + restantes + " refeições por consumir";
                return Result.Error(consumo, result.reason);
            }
            var falta = (int)Math.Min(quantidade ?? 1, restantes);
            foreach (var refeicao in porConsumir.TakeWhile(r => falta > 0))
            {
                var n = Math.Min(falta, refeicao.RefeicoesMarcadas - refeicao.RefeicoesConsumidas);
                var r = DORefeicao.ConsomeRefeicao(refeicao, n, null, utilizador);
                if (!r.Ok) return Recusa(consumo, r.Message);
                falta -= n;
            }
            result.reason = "Refeição consumida";
            return Result.NewOk(consumo);
        }

        static Result<ConsumoRefeitorioResult> Recusa(ConsumoRefeitorioResult consumo, string motivo)
        {
            consumo.RefeicaoResult.granted = false;
            consumo.RefeicaoResult.reason = motivo;
            return Result.Error(consumo, motivo);
        }
    }
}
