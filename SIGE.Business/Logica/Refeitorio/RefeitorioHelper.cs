using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Refeicoes;

namespace SIGE.Business.Logica.Refeitorio
{
    /// <summary>The outcome of a meal check: what to show, and the booked meal it found (null when none).</summary>
    public class ConsumoRefeicao
    {
        public RefeicaoResult RefeicaoResult { get; set; }
        public DORefeicao Refeicao { get; set; }
    }

    /// <summary>
    /// The meal checks of the canteen readers: the user's booked meal of the day at the canteen(s), in the period and shift
    /// when given (period 0 or shift -1 or 0: any). In the mode Refeitorio a check that consumes takes the meal (the
    /// consumed count grows and a DORefeicaoHistorico records it); the other modes only check that one is booked and not eaten.
    /// </summary>
    public class RefeitorioHelper
    {
        public Result<ConsumoRefeicao> ValidaConsumoRefeicao(DateTime data, List<long> refeitorios, long periodoId, DOUtilizador utilizador,
                                                             long turnoId, RefeitorioModos modo)
        {
            return Valida(data, refeitorios, periodoId, utilizador, turnoId, 1, false, modo, true);
        }

        /// <param name="quantidade">Meals to take.</param>
        /// <param name="jaConsumidaPermitida">A meal already eaten is allowed again (a second read of the same person).</param>
        /// <param name="consumir">Take the meal (in the mode Refeitorio).</param>
        public Result<ConsumoRefeicao> ValidaConsumoRefeicao(DateTime data, long refeitorioID, long periodoId, DOUtilizador utilizador,
                                                             long turnoId, int quantidade, bool jaConsumidaPermitida, RefeitorioModos modo, bool consumir)
        {
            return Valida(data, new List<long> { refeitorioID }, periodoId, utilizador, turnoId, quantidade, jaConsumidaPermitida, modo, consumir);
        }

        Result<ConsumoRefeicao> Valida(DateTime data, List<long> refeitorios, long periodoId, DOUtilizador utilizador, long turnoId,
                                       int quantidade, bool jaConsumidaPermitida, RefeitorioModos modo, bool consumir)
        {
            long numero;
            var result = new RefeicaoResult
            {
                dateAccess = data,
                name = utilizador.Nome,
                number = long.TryParse(utilizador.CardNumber, out numero) ? numero : 0,
                imageUrl = utilizador.refImagem > 0 ? "../Imagem/View/" + utilizador.refImagem : "../Content/images/utilizador_foto_desconhecido_padding.svg"
            };
            var query = DORefeicao.GetRefeicoes(data, data, utilizador, null, null, null, null).In("refRefeitorio", refeitorios);
            if (periodoId > 0) query.Where("refPeriodo = @Periodo").Parameters(new { Periodo = periodoId });
            if (turnoId > 0) query.Where("refTurno = @Turno").Parameters(new { Turno = turnoId });
            var refeicoes = query.OrderBy("ID").ToList();
            var refeicao = refeicoes.FirstOrDefault(r => r.RefeicoesConsumidas < r.RefeicoesMarcadas);
            if (refeicao != null)
            {
                result.granted = true;
                if (consumir && modo == RefeitorioModos.Refeitorio)
                {
                    var tomadas = Math.Min(quantidade, refeicao.RefeicoesMarcadas - refeicao.RefeicoesConsumidas);
                    refeicao.RefeicoesConsumidas += tomadas;
                    App.DB2.UpdateProperties<DORefeicao>(new { refeicao.RefeicoesConsumidas }, refeicao.ID);
                    App.DB2.Insert(new DORefeicaoHistorico { refRefeicao = refeicao.ID, refRefeitorio = refeicao.refRefeitorio, Data = data, Quantidade = tomadas });
                    result.reason = "Refeição consumida";
                }
                else result.reason = "Refeição marcada";
            }
            else if (refeicoes.Count > 0)
            {
                result.granted = jaConsumidaPermitida;
                result.reason = "Refeição já consumida";
            }
            else result.reason = "Sem refeição marcada";
            return Result.NewOk(new ConsumoRefeicao { RefeicaoResult = result, Refeicao = refeicao });
        }
    }
}
