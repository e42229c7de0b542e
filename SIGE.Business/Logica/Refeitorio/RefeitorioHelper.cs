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
    /// <summary>The outcome of a meal check: what to show, and the booked meal it found (null when none).</summary>
    public class ConsumoRefeitorioResult
    {
        public RefeicaoResult RefeicaoResult { get; set; }
        public DORefeicao Refeicao { get; set; }
    }

    /// <summary>
    /// The meal checks of the canteen readers and the app: the user's booked meal of the day at the canteen(s), in the period
    /// and shift when given (period 0 or shift -1 or 0: any). In the mode Refeitorio a check that consumes takes the meal
    /// (DORefeicao.ConsomeRefeicao); the other modes only check that one is booked and not eaten. The app's checks (by card
    /// number, card serial or QR code) consume, and each of them is logged.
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

        /// <param name="quantidade">Meals to take.</param>
        /// <param name="jaConsumidaPermitida">A meal already eaten is allowed again (a second read of the same person).</param>
        /// <param name="consumir">Take the meal (in the mode Refeitorio).</param>
        public Result<ConsumoRefeitorioResult> ValidaConsumoRefeicao(DateTime data, long refeitorioID, long periodoId, DOUtilizador utilizador,
                                                                     long turnoId, int quantidade, bool jaConsumidaPermitida, RefeitorioModos modo, bool consumir)
        {
            return Valida(data, new List<long> { refeitorioID }, periodoId, utilizador, turnoId, quantidade, jaConsumidaPermitida, modo, consumir);
        }

        Result<ConsumoRefeitorioResult> Valida(DateTime data, List<long> refeitorios, long periodoId, DOUtilizador utilizador, long turnoId,
                                               int quantidade, bool jaConsumidaPermitida, RefeitorioModos modo, bool consumir)
        {
            var query = DORefeicao.GetRefeicoes(data, data, utilizador).In("refRefeitorio", refeitorios);
            if (periodoId > 0) query.Where("refPeriodo = @Periodo").Parameters(new { Periodo = periodoId });
            if (turnoId > 0) query.Where("refTurno = @Turno").Parameters(new { Turno = turnoId });
            var refeicoes = query.OrderBy("ID").ToList();
            var refeicao = refeicoes.FirstOrDefault(r => r.RefeicoesConsumidas < r.RefeicoesMarcadas);
            var result = DORefeicao.FillInCardRefeicao(refeicao, utilizador, refeicao != null);
            result.dateAccess = data;
            if (refeicao != null)
            {
                if (consumir && modo == RefeitorioModos.Refeitorio)
                {
                    var r = DORefeicao.ConsomeRefeicao(refeicao, Math.Min(quantidade, refeicao.RefeicoesMarcadas - refeicao.RefeicoesConsumidas), null, utilizador);
                    result.granted = r.Ok;
                    result.reason = r.Ok ? "Refeição consumida" : r.Message;
                }
                else result.reason = "Refeição marcada";
            }
            else if (refeicoes.Count > 0)
            {
                result.granted = jaConsumidaPermitida;
                result.reason = "Refeição já consumida";
            }
            else result.reason = "Sem refeição marcada";
            return Result.NewOk(new ConsumoRefeitorioResult { RefeicaoResult = result, Refeicao = refeicao });
        }
    }
}
