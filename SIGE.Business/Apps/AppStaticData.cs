using System;
using System.Collections.Generic;

namespace SIGE.Business.Apps
{
    /// <summary>What the site keeps in memory between requests.</summary>
    public static class AppStaticData
    {
        /// <summary>The vending sessions users asked to start from their app, by request, until the machine confirms them.</summary>
        public static readonly IniciarSessaoPelaAppPedidos IniciarSessaoPelaApp = new IniciarSessaoPelaAppPedidos();
    }

    /// <summary>A user's request, from the app, to start a session at a vending machine.</summary>
    public class IniciarSessaoPelaApp
    {
        public long UtilizadorID { get; set; }
        public long VendingID { get; set; }
        public bool Confirmado { get; set; }
        public string Erro { get; set; }
    }

    public class IniciarSessaoPelaAppPedidos : Dictionary<Guid, IniciarSessaoPelaApp>
    {
        /// <summary>The machine started the session of the request (or could not: <paramref name="erro"/>); an unknown request is ignored.</summary>
        public void Confirma(Guid pedido, string erro = null)
        {
            lock (this)
            {
                IniciarSessaoPelaApp sessao;
                if (!TryGetValue(pedido, out sessao)) return;
                sessao.Confirmado = string.IsNullOrEmpty(erro);
                sessao.Erro = erro;
            }
        }
    }
}
