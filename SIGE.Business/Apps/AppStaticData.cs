using System;
using System.Collections.Concurrent;
using QuabeLor.Core.Types;

namespace SIGE.Business.Apps
{
    /// <summary>What the site keeps in memory between requests.</summary>
    public static class AppStaticData
    {
        /// <summary>The vending sessions users asked to start from their app, by request, until the machine confirms them.</summary>
        public static readonly IniciarSessaoPelaAppPedidos IniciarSessaoPelaApp = new IniciarSessaoPelaAppPedidos();
    }

    /// <summary>A user's request, from the app, to start a session at a vending machine, until the machine confirms it (or refuses, with a message).</summary>
    public class IniciarSessaoPelaApp
    {
        public long UtilizadorID { get; set; }
        public long VendingID { get; set; }
        public bool Confirmado { get; set; }
        public string Erro { get; set; }
        /// <summary>The machine read it (VerificaVending), once.</summary>
        public bool Entregue { get; set; }
    }

    /// <summary>A session the app asked a vending machine to start: the request (to confirm), the user, its card and balance.</summary>
    public class InicioSessao
    {
        public Guid Guid { get; set; }
        public long UtilizadorID { get; set; }
        public string Nome { get; set; }
        public long CardNumber { get; set; }
        public decimal Saldo { get; set; }
    }

    /// <summary>The pending session requests of the app, by request ID; the machine reads its own and confirms them.</summary>
    public class IniciarSessaoPelaAppPedidos : ConcurrentDictionary<Guid, IniciarSessaoPelaApp>
    {
        public void Add(Guid id, IniciarSessaoPelaApp pedido)
        {
            this[id] = pedido;
        }

        /// <summary>The machine started the session of the request (or could not: <paramref name="erro"/>); an unknown request is ignored.</summary>
        public void Confirma(Guid pedido, string erro = null)
        {
            IniciarSessaoPelaApp sessao;
            if (!TryGetValue(pedido, out sessao)) return;
            sessao.Erro = erro;
            sessao.Confirmado = string.IsNullOrEmpty(erro);
        }

        /// <summary>Ok once the machine confirmed; an error with the machine's message when it refused; an error without message while pending.</summary>
        public Result<string> CheckStarted(Guid id)
        {
            IniciarSessaoPelaApp pedido;
            if (!TryGetValue(id, out pedido)) return Result.Error<string>("");
            if (pedido.Confirmado) return Result.NewOk("");
            return Result.Error<string>(pedido.Erro ?? "");
        }

        /// <summary>The machine's next request not read yet (marked read): the session to start; an error when there is none.</summary>
        public Result<InicioSessao> VerificaVending(long vendingID)
        {
            foreach (var pedido in this)
            {
                if (pedido.Value.VendingID != vendingID || pedido.Value.Confirmado || pedido.Value.Entregue) continue;
                lock (pedido.Value)
                {
                    if (pedido.Value.Entregue) continue;
                    pedido.Value.Entregue = true;
                }
                var utilizador = SIGE.Business.Data.DOUtilizador.GetById(pedido.Value.UtilizadorID);
                var cartao = utilizador == null ? null : utilizador.CartaoAtivo;
                return Result.NewOk(new InicioSessao
                {
                    Guid = pedido.Key, UtilizadorID = pedido.Value.UtilizadorID, Nome = utilizador == null ? "" : utilizador.Nome,
                    CardNumber = cartao == null ? 0 : cartao.CardNumber.GetValueOrDefault(),
                    Saldo = SIGE.Business.Data.DOUtilizadorConta.GetSaldoNormal(pedido.Value.UtilizadorID).GetValueOrDefault()
                });
            }
            return Result.Error<InicioSessao>("");
        }

        public void Remove(Guid id)
        {
            IniciarSessaoPelaApp pedido;
            TryRemove(id, out pedido);
        }
    }
}
