using System;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.QRCode;

namespace SIGE.Business.Logica.Refeitorio
{
    /// <summary>A served meal as the canteen's screens show it.</summary>
    public class RefeicaoResult
    {
        public DateTime dateAccess { get; set; }
        public long? userId { get; set; }
        public long? processNumber { get; set; }
        public string name { get; set; }
        public bool granted { get; set; }
        public string reason { get; set; }
        public string product { get; set; }
    }

    public class ConsumoRefeitorioResult
    {
        public RefeicaoResult RefeicaoResult { get; set; }
    }

    /// <summary>Serves a user (by card number, card serial or QR code) the meal booked for today in the canteen and period; every attempt is logged.</summary>
    public static class RefeitorioHelper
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
            var resultado = new RefeicaoResult { dateAccess = DateTime.Now };
            long? produtoID = null;
            if (utilizador == null)
                resultado.reason = desconhecido;
            else
            {
                resultado.userId = utilizador.ID;
                resultado.processNumber = utilizador.Processo;
                resultado.name = utilizador.Nome;
                var refeicao = DORefeicao.GetRefeicoes(DateTime.Today, DateTime.Today)
                    .Where("refUtilizador = @Utilizador and refRefeitorio = @Refeitorio and refPeriodo = @Periodo and RefeicoesMarcadas > RefeicoesConsumidas")
                    .Parameters(new { Utilizador = utilizador.ID, Refeitorio = refeitorioID, Periodo = periodoID }).FirstOrDefault();
                if (refeicao == null)
                    resultado.reason = "Sem refeição marcada";
                else
                {
                    var produto = refeicao.Produto;
                    produtoID = refeicao.refProduto;
                    resultado.product = produto == null ? "" : produto.Descricao;
                    var r = DORefeicao.ConsomeRefeicao(refeicao, 1, App.DB2.FindByKey<DOProdTurno>(periodoID), utilizador);
                    resultado.granted = r.Ok;
                    resultado.reason = r.Ok ? "Refeição servida" : r.Message;
                }
            }
            DOlogAcessoRefeitorio.RegistoAcesso(resultado.userId ?? 0, resultado.granted, refeitorioID, produtoID, resultado.reason);
            return Result.NewOk(new ConsumoRefeitorioResult { RefeicaoResult = resultado }, resultado.reason);
        }
    }
}
