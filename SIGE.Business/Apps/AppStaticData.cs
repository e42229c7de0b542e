using System;
using System.Collections.Concurrent;
using QuabeLor.Core.Types;

namespace SIGE.Business.Apps
{
    /// <summary>A request of the app to start a session on a vending machine, until the machine confirms it (or refuses, with a message).</summary>
    public class IniciarSessaoPelaApp
    {
        public long UtilizadorID { get; set; }
        public long VendingID { get; set; }
        public bool Iniciada { get; set; }
        public string Erro { get; set; }
    }

    /// <summary>The process's data that requests share.</summary>
    public static class AppStaticData
    {
        public static readonly PedidosIniciarSessao IniciarSessaoPelaApp = new PedidosIniciarSessao();
    }

    /// <summary>The pending session requests of the app, by request ID; the machine reads its own and confirms them.</summary>
    public class PedidosIniciarSessao : ConcurrentDictionary<Guid, IniciarSessaoPelaApp>
    {
        public void Add(Guid id, IniciarSessaoPelaApp pedido)
        {
            this[id] = pedido;
        }

        /// <summary>Ok once the machine confirmed; an error with the machine's message when it refused; an error without message while pending.</summary>
        public Result<string> CheckStarted(Guid id)
        {
            IniciarSessaoPelaApp pedido;
            if (!TryGetValue(id, out pedido)) return Result.Error<string>("");
            if (pedido.Iniciada) return Result.NewOk("");
            return Result.Error<string>(pedido.Erro ?? "");
        }

        public void Remove(Guid id)
        {
            IniciarSessaoPelaApp pedido;
            TryRemove(id, out pedido);
        }
    }
}
