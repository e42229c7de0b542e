/*
 * Checks a PayPay webhook body against its signature and describes the payment the webhook posts.
 * The property names are kept in the payload's own lower-case style.
 */
namespace SIGE.Business.Logica.PlataformaPagamentos.Paypay
{
    /// <summary>PayPay's webhooks (stubs/Pagamentos).</summary>
    public static class PaypayClient
    {
        /// <summary>Whether the notification's body carries PayPay's signature (PayPay-Signature).</summary>
        public static bool HasValidSignature(string body, string signature)
        {
            // The check is entirely Pagamentos.Servico.AssinaturaValida's. Body and signature are
            // passed on unchanged, with nothing trimmed or decoded here first.
            return Pagamentos.Servico.AssinaturaValida(body, signature);
        }
    }
}

namespace SIGE.Business.Logica.PlataformaPagamentos.Paypay.Data
{
    /// <summary>A payment as PayPay's webhook posts it.</summary>
    public class Payment
    {
        public string id { get; set; }
        public string customUniqueId { get; set; }
        /// <summary>
        /// The state sits one level down and the result code two levels down, in stateDetails.state
        /// and paymentMethod.result.code. A reader has to test each level for null, because any of
        /// these objects may be absent from the posted JSON.
        /// </summary>
        public PaymentStateDetails stateDetails { get; set; }
        public PaymentMethod paymentMethod { get; set; }
    }

    public class PaymentStateDetails
    {
        public string state { get; set; }
    }

    public class PaymentMethod
    {
        public PaymentMethodResult result { get; set; }
    }

    public class PaymentMethodResult
    {
        public string code { get; set; }
    }
}
