// Stand-in for the outside payment services the top-ups and meal payments go through: the wallet platform (a customer
// registration with its Multibanco reference, PayShop references, top-up requests and their checkout, the documents it is
// told of) and the payment gateways (Multibanco references and MB WAY requests, cancellations and refunds, their signed and
// encrypted notifications). No money moves here: every reference and request is kept in this process and stays unpaid;
// only a test's own call to MarcarPago marks one paid. A notification or signature is valid only as this process makes it
// (NotificacaoCifrada, Assinatura, with a key of its own), and a notification says paid only of a payment marked paid.
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Pagamentos
{
    /// <summary>A payment asked for: its entity and reference (or MB WAY phone), amount and whether it was paid.</summary>
    [Serializable]
    public class Pedido
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Telemovel { get; set; }
        public decimal Valor { get; set; }
        public string Chave { get; set; }
        public bool Pago { get; set; }
        public bool Cancelado { get; set; }
        public bool Reembolsado { get; set; }
        /// <summary>The document the platform was told the payment made (RegistaDocumento).</summary>
        public string Documento { get; set; }
    }

    public static class Servico
    {
        static readonly ConcurrentDictionary<string, Pedido> pedidos = new ConcurrentDictionary<string, Pedido>();
        static long sequencia = DateTime.UtcNow.Ticks % 1000000;

        /// <summary>A new 9-digit reference whose last two digits check the first seven (mod 97).</summary>
        static string NovaReferencia()
        {
            var n = Interlocked.Increment(ref sequencia) % 10000000;
            return n.ToString("0000000") + (98 - (n * 100) % 97).ToString("00");
        }

        /// <summary>A Multibanco (or PayShop) reference of the entity for that amount (0: any amount, a customer's reference).</summary>
        public static Pedido PedidoReferencia(string entidade, decimal valor, string chave)
        {
            var pedido = new Pedido { Entidade = entidade, Referencia = NovaReferencia(), Valor = valor, Chave = chave };
            pedidos[pedido.Referencia] = pedido;
            return pedido;
        }

        /// <summary>An MB WAY request to the phone for that amount; refused for a phone that is not 9 digits.</summary>
        public static Pedido PedidoMBWay(string telemovel, decimal valor, string chave)
        {
            telemovel = (telemovel ?? "").Trim();
            if (telemovel.Length != 9 || !long.TryParse(telemovel, out _))
                throw new ArgumentException("Número de telemóvel inválido");
            var pedido = new Pedido { Referencia = NovaReferencia(), Telemovel = telemovel, Valor = valor, Chave = chave };
            pedidos[pedido.Referencia] = pedido;
            return pedido;
        }

        public static Pedido Get(string referencia)
        {
            Pedido pedido;
            return referencia != null && pedidos.TryGetValue(referencia, out pedido) ? pedido : null;
        }

        /// <summary>Marks a payment paid (only tests call this: nothing here pays); of <paramref name="valor"/> when given (a
        /// reference of any amount).</summary>
        public static bool MarcarPago(string referencia, decimal valor = 0)
        {
            var pedido = Get(referencia);
            if (pedido == null || pedido.Cancelado) return false;
            pedido.Pago = true;
            if (valor > 0) pedido.Valor = valor;
            return true;
        }

        public static bool Pago(string referencia)
        {
            var pedido = Get(referencia);
            return pedido != null && pedido.Pago && !pedido.Cancelado;
        }

        /// <summary>Cancels a payment not paid yet.</summary>
        public static bool Cancelar(string referencia)
        {
            var pedido = Get(referencia);
            if (pedido == null || pedido.Pago) return false;
            pedido.Cancelado = true;
            return true;
        }

        /// <summary>Refunds a paid payment, once.</summary>
        public static bool Reembolsar(string referencia)
        {
            var pedido = Get(referencia);
            if (pedido == null || !pedido.Pago || pedido.Reembolsado) return false;
            pedido.Reembolsado = true;
            return true;
        }

        /// <summary>The platform is told the document a payment made.</summary>
        public static bool RegistaDocumento(string referencia, string documento)
        {
            var pedido = Get(referencia);
            if (pedido == null) return false;
            pedido.Documento = documento;
            return true;
        }

        static readonly byte[] chave = Guid.NewGuid().ToByteArray();

        /// <summary>The signature of a notification's body, as the gateway signs it (a key of this process).</summary>
        public static string Assinatura(string corpo)
        {
            using (var hmac = new HMACSHA256(chave))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(corpo ?? "")));
        }

        public static bool AssinaturaValida(string corpo, string assinatura)
        {
            return !string.IsNullOrEmpty(assinatura) && assinatura == Assinatura(corpo);
        }

        /// <summary>The gateway's encrypted notification of a payment's state (Success when paid, else Pending), as it posts it:
        /// its initialization vector, authentication tag and body.</summary>
        public static string[] NotificacaoCifrada(string referencia, string tipoPagamento = "PURS")
        {
            var pedido = Get(referencia);
            var estado = pedido == null ? "Error" : pedido.Cancelado ? "Canceled" : pedido.Pago ? "Success" : "Pending";
            var json = "{\"NotificationID\":\"" + Guid.NewGuid().ToString("N") + "\",\"TransactionID\":\"" + referencia + "\",\"PaymentStatus\":\"" + estado
                + "\",\"PaymentType\":\"" + tipoPagamento + "\"}";
            var corpo = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            var iv = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            return new[] { iv, Assinatura(iv + corpo), corpo };
        }

        /// <summary>The notification's text; refused (ArgumentException) when its tag is not the gateway's.</summary>
        public static string DecifrarNotificacao(string iv, string tag, string corpo)
        {
            if (!AssinaturaValida((iv ?? "") + (corpo ?? ""), tag))
                throw new ArgumentException("Notificação inválida");
            return Encoding.UTF8.GetString(Convert.FromBase64String(corpo));
        }
    }
}
