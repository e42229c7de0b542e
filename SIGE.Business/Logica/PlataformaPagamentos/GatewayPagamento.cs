using System;
using System.Threading.Tasks;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Logica.PlataformaPagamentos
{
    /// <summary>Payments through the payment gateway (stubs/Pagamentos): Multibanco references and MB WAY requests for a user's top-up
    /// or another document; the balance moves only once the gateway reports the payment.</summary>
    public class GatewayPagamento
    {
        static Result Validar(decimal valor)
        {
            var min = App.Parametros.Multibanco.MontanteMinimo;
            var max = App.Parametros.Multibanco.MontanteMaximo;
            if (valor <= 0 || (min > 0 && valor < min) || (max > 0 && valor > max))
                return Result.Error("Montante inválido");
            return Result.NewOk();
        }

        public Task<Result<PedidoReferenciaResponse>> CarregarMultibanco(long utilizadorID, decimal valor, GatewayTipoDocumento tipo, PedidoPagamentoOrigem origem)
        {
            return PagamentosMultibanco(utilizadorID, valor, tipo, origem, utilizadorID.ToString());
        }

        public Task<Result<CarregamentoPagamentoResponse>> CarregarMBWay(long utilizadorID, decimal valor, string telemovel, GatewayTipoDocumento tipo, PedidoPagamentoOrigem origem)
        {
            var v = Validar(valor);
            if (!v.Ok) return Task.FromResult(Result.Error<CarregamentoPagamentoResponse>(v.Message));
            try
            {
                var pedido = Pagamentos.Servico.PedidoMBWay(telemovel, valor, tipo + ":" + origem + ":" + utilizadorID);
                return Task.FromResult(Result.NewOk(new CarregamentoPagamentoResponse { Referencia = pedido.Referencia, Valor = pedido.Valor }));
            }
            catch (ArgumentException e)
            {
                return Task.FromResult(Result.Error<CarregamentoPagamentoResponse>(e.Message));
            }
        }

        /// <summary>A Multibanco reference of the entity (setting SIBSEntidade) for the amount, for the document kind and its key.</summary>
        public Task<Result<PedidoReferenciaResponse>> PagamentosMultibanco(long utilizadorID, decimal valor, GatewayTipoDocumento tipo, PedidoPagamentoOrigem origem, string chave)
        {
            var v = Validar(valor);
            if (!v.Ok) return Task.FromResult(Result.Error<PedidoReferenciaResponse>(v.Message));
            var pedido = Pagamentos.Servico.PedidoReferencia(App.Parametros.Multibanco.SIBSEntidade, valor, tipo + ":" + origem + ":" + chave);
            return Task.FromResult(Result.NewOk(new PedidoReferenciaResponse { Entidade = pedido.Entidade, Referencia = pedido.Referencia, Valor = pedido.Valor }));
        }
    }
}
