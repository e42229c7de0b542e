// Stand-in for the outside payment services the top-ups and meal payments go through: the wallet platform (a customer
// registration with its Multibanco reference, PayShop references, top-up requests) and the payment gateway (Multibanco
// references and MB WAY requests). No money moves here: every reference and request is kept in this process and stays
// unpaid; only a test's own call to MarcarPago marks one paid.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Pagamentos
{
    /// <summary>A payment asked for: its entity and reference (or MB WAY phone), amount and whether it was paid.</summary>
    public class Pedido
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Telemovel { get; set; }
        public decimal Valor { get; set; }
        public string Chave { get; set; }
        public bool Pago { get; set; }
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

        /// <summary>Marks a payment paid (only tests call this: nothing here pays).</summary>
        public static bool MarcarPago(string referencia)
        {
            var pedido = Get(referencia);
            if (pedido == null) return false;
            pedido.Pago = true;
            return true;
        }
    }
}
