using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SIGE.Business.Logica.PlataformaPagamentos.MeoWallet.Data;

namespace SIGE.Business.Logica.PlataformaPagamentos.MeoWallet
{
    /// <summary>The wallet's API (stubs/Pagamentos) at its address with the entity's key.</summary>
    public class WalletClient
    {
        public WalletClient(string baseUrl, string apiKey)
        {
        }

        /// <summary>The wallet's callback (its JSON, with the operation_id) checked with the wallet: the operation's state, the
        /// invoice it pays (its key) and amount; null when the wallet does not know the operation.</summary>
        public Task<WalletCallback> ReceiveCallback(string postData)
        {
            string operacao;
            try { operacao = (string)JObject.Parse(postData ?? "")["operation_id"]; }
            catch (Newtonsoft.Json.JsonException) { return Task.FromResult<WalletCallback>(null); }
            var pedido = Pagamentos.Servico.Get(operacao);
            if (pedido == null) return Task.FromResult<WalletCallback>(null);
            var pago = Pagamentos.Servico.Pago(operacao);
            return Task.FromResult(new WalletCallback
            {
                OperationId = pedido.Referencia, ExtInvoiceId = pedido.Chave, Amount = pedido.Valor,
                OperationStatus = pago ? TransactionStatus.SUCCESS : TransactionStatus.PENDING, Event = pago ? "COMPLETED" : "PENDING",
                user_error = pago ? "" : "Pagamento por confirmar"
            });
        }
    }
}

namespace SIGE.Business.Logica.PlataformaPagamentos.MeoWallet.Data
{
    public enum TransactionStatus
    {
        PENDING,
        SUCCESS,
        FAIL
    }

    /// <summary>A wallet operation as its callback reports it.</summary>
    public class WalletCallback
    {
        public string OperationId { get; set; }
        public TransactionStatus OperationStatus { get; set; }
        public string Event { get; set; }
        public string ExtInvoiceId { get; set; }
        public decimal Amount { get; set; }
        public string user_error { get; set; }
    }
}
