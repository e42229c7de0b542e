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

        public void Remove(Guid id)
        {
            IniciarSessaoPelaApp pedido;
            TryRemove(id, out pedido);
        }
    }
}
