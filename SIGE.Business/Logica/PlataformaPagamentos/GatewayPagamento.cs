using System;
using System.Threading.Tasks;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;

namespace SIGE.Business.Logica.PlataformaPagamentos
{
    /// <summary>Payments through the payment gateway (stubs/Pagamentos): Multibanco references and MB WAY requests for a user's top-up
    /// or another document, each recorded pending (tblDocumentoAPI: the gateway's transaction, what it pays and its key); the balance
    /// moves only once the gateway reports the payment (<see cref="Pagamento"/>).</summary>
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

        /// <summary>A top-up of the user's account (a receipt) asked by the users' portal.</summary>
        public Task<Result<CarregarResposta>> CarregarMultibanco(long utilizadorID, decimal valor)
        {
            return CarregarMultibanco(utilizadorID, valor, GatewayTipoDocumento.Recibo, PedidoPagamentoOrigem.Portal);
        }

        public Task<Result<CarregarResposta>> CarregarMBWay(long utilizadorID, decimal valor, string telemovel)
        {
            return CarregarMBWay(utilizadorID, valor, telemovel, GatewayTipoDocumento.Recibo, PedidoPagamentoOrigem.Portal);
        }

        public Task<Result<CarregarResposta>> CarregarMultibanco(long utilizadorID, decimal valor, GatewayTipoDocumento tipo, PedidoPagamentoOrigem origem)
        {
            return PagamentosMultibanco(utilizadorID, valor, tipo, origem, utilizadorID.ToString());
        }

        public Task<Result<CarregarResposta>> CarregarMBWay(long utilizadorID, decimal valor, string telemovel, GatewayTipoDocumento tipo, PedidoPagamentoOrigem origem)
        {
            var v = Validar(valor);
            if (!v.Ok) return Task.FromResult(Result.Error<CarregarResposta>(v.Message));
            try
            {
                var pedido = Pagamentos.Servico.PedidoMBWay(telemovel, valor, tipo + ":" + origem + ":" + utilizadorID);
                return Task.FromResult(Registar(pedido, utilizadorID, TipoPaymentProvider.SPG_MBWay, tipo, utilizadorID.ToString()));
            }
            catch (ArgumentException e)
            {
                return Task.FromResult(Result.Error<CarregarResposta>(e.Message));
            }
        }

        /// <summary>A Multibanco reference of the entity (setting SIBSEntidade) for the amount, for the document kind and its key.</summary>
        public Task<Result<CarregarResposta>> PagamentosMultibanco(long utilizadorID, decimal valor, GatewayTipoDocumento tipo, PedidoPagamentoOrigem origem, string chave)
        {
            var v = Validar(valor);
            if (!v.Ok) return Task.FromResult(Result.Error<CarregarResposta>(v.Message));
            var pedido = Pagamentos.Servico.PedidoReferencia(App.Parametros.Multibanco.SIBSEntidade, valor, tipo + ":" + origem + ":" + chave);
            return Task.FromResult(Registar(pedido, utilizadorID, TipoPaymentProvider.SPG_MB, tipo, chave));
        }

        static Result<CarregarResposta> Registar(Pagamentos.Pedido pedido, long utilizadorID, TipoPaymentProvider provider, GatewayTipoDocumento tipo, string chave)
        {
            var r = DODocumentoAPI.InsertMovimento(pedido.Referencia, 0, pedido.Telemovel, utilizadorID, (int)(pedido.Valor * 100M), provider, chave, (int)tipo, "",
                                                   pedido.Entidade, pedido.Telemovel == null ? pedido.Referencia : "", null);
            if (!r.Ok) return Result.Error<CarregarResposta>(r.Message);
            return Result.NewOk(new CarregarResposta
            {
                Entidade = pedido.Entidade, Referencia = pedido.Referencia, Valor = pedido.Valor, DocumentoApiID = r.Value, TransactionID = pedido.Referencia
            });
        }

        /// <summary>
        /// The gateway reported the payment's state: a state other than Success is recorded; a success the gateway confirms
        /// (its transaction paid) makes the top-up of the user's normal account (a receipt) in the till of the setting
        /// CaixaCarregamentoMB (opened when closed) with the series SerieCarregamentoMB and the first Multibanco payment mode,
        /// and marks the payment processed with its document; a payment processed before changes nothing. (The callers'
        /// third argument changes nothing here.)
        /// </summary>
        public static Result Pagamento(DODocumentoAPI documentoAPI, string estado, bool opcao3)
        {
            if (documentoAPI == null) return Result.Error("DocumentoAPI não encontrado");
            if (estado != "Success")
            {
                App.DB2.UpdateProperties<DODocumentoAPI>(new { Estado = estado, DataEstado = DateTime.Now }, documentoAPI.ID);
                return Result.NewOk("");
            }
            if (documentoAPI.Estado == "Success") return Result.NewOk("Transação já processada");
            if (!Pagamentos.Servico.Pago(documentoAPI.TransactionID))
                return Result.Error("O gateway não confirma o pagamento");
            if (documentoAPI.Tipo.GetValueOrDefault((int)GatewayTipoDocumento.Recibo) != (int)GatewayTipoDocumento.Recibo)
                return Result.Error("Tipo de pagamento sem tratamento: " + documentoAPI.Tipo);

            var utilizador = DOUtilizador.GetById(documentoAPI.refUtilizador.GetValueOrDefault());
            var conta = utilizador == null ? null : utilizador.GetUtilizadorContaNormal();
            if (conta == null) return Result.Error("Utilizador sem conta");
            var caixa = App.Parametros.Multibanco.CaixaCarregamentoMB;
            if (caixa == null) return Result.Error("Caixa dos carregamentos Multibanco não configurada");
            if (!DOFechoCaixa.CheckCaixaAberta(caixa))
            {
                var aberta = DOFechoCaixa.AbrirCaixa(caixa, App.Posto);
                if (!aberta.Ok) return aberta;
            }
            var valor = documentoAPI.Valor.GetValueOrDefault() / 100M;
            var modo = new ModosPagamentoDetailsViewModel { TipoPagamentoId = DOModoPagamento.GetFirstModoPagamentoMultibanco(), DinheiroValor = valor };
            using (var scope = App.DB2.GetTransationScope())
            {
                var documento = DocOperations.Carregamento(valor, conta.ID, modo, App.Parametros.Multibanco.SerieCarregamentoMB, caixa, null, false);
                if (!documento.Ok) return documento;
                var movimento = DODocumentoCarregamentoMB.InsertMovimento(documentoAPI.TransactionID, documento.Value.ID);
                if (!movimento.Ok) return movimento;
                var r = App.DB2.UpdateProperties<DODocumentoAPI>(new { Estado = "Success", DataEstado = DateTime.Now, refDocumento = documento.Value.ID }, documentoAPI.ID);
                if (!r.Ok) return r;
                scope.Complete();
            }
            return Result.NewOk("");
        }
    }
}
