using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.ViewModels;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>The take-away: the meals of a day's schedules a user may order, and the orders, sold to the user's normal account
    /// until the setting HoraFimMarcacaoTakeAway of that day.</summary>
    public static class TakeAwayHelper
    {
        static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>The products of the day's schedules (each once) at the user's price.</summary>
        public static List<CartItem> GetMenuProductsList(DateTime dia, long utilizadorID)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            return DORefeicaoAgenda.GetRefeicaoAgendas(dia).ToList().GroupBy(a => a.refProduto).Select(g =>
            {
                var agenda = g.First();
                var produto = App.DB2.FindByKey<DOProduto>(agenda.refProduto);
                return produto == null ? null : new CartItem
                {
                    ID = produto.ID, Name = produto.Descricao, Quantity = 1, refImagem = produto.refImagem.GetValueOrDefault(),
                    PricePerUnit = produto.GetPrecoEValorDaMulta(null, null, true, utilizador, agenda, dia).Preco
                };
            }).Where(i => i != null).ToList();
        }

        /// <summary>
        /// Orders the basket's products for the day: one sale of them to the user's normal account, and an order of each (ordered);
        /// when <paramref name="imprimir"/>, the sale's document and the kitchen's preparation slip are printed (a print that fails
        /// is logged and answered, with the document's ID, as an order made whose ticket was not printed). A past day, today
        /// after HoraFimMarcacaoTakeAway, an empty basket or a product not on that day's menu is refused.
        /// </summary>
        public static Result POST_MarcarRefeicoes(long utilizadorID, List<CartItem> cart, DateTime dia, bool imprimir, Action<DODocumento> imprimeDocumento,
                                                   Action<List<DOTakeawayEncomendas>> imprimeSenhaPreparacao)
        {
            if (cart == null || cart.Count == 0 || cart.Any(i => i.Quantity <= 0)) return Result.Error("Não tem produtos no carrinho");
            var agora = App.DB2.Now;
            if (dia.Date < agora.Date || (dia.Date == agora.Date && agora.TimeOfDay > App.Parametros.Refeitorio.HoraFimMarcacaoTakeAway))
                return Result.Error("Já não é possível encomendar para este dia");
            var utilizador = DOUtilizador.GetById(utilizadorID);
            var conta = utilizador == null ? null : utilizador.GetUtilizadorContaNormal();
            if (conta == null) return Result.Error("O utilizador não tem conta");
            var menu = GetMenuProductsList(dia, utilizadorID);
            var itens = new List<ItemVendaIV>();
            foreach (var item in cart)
            {
                var produto = menu.FirstOrDefault(p => p.ID == item.ID);
                if (produto == null) return Result.Error("O produto não está disponível neste dia");
                itens.Add(new ItemVendaIV { id = produto.ID, name = produto.Name, quantity = item.Quantity, pricePerUnit = produto.PricePerUnit, price = produto.PricePerUnit * item.Quantity, canChangePrice = true });
            }
            DODocumento documento;
            var encomendas = new List<DOTakeawayEncomendas>();
            using (var scope = App.DB2.GetTransationScope())
            {
                var venda = DocOperations.Venda(conta, itens, observacoes: "Take-away");
                if (!venda.Ok) return Result.Error(venda.Message);
                documento = venda.Value;
                foreach (var item in itens)
                {
                    var encomenda = new DOTakeawayEncomendas
                    {
                        refUtilizador = utilizadorID, refProduto = item.id, Descricao = item.name, Quantidade = item.quantity, Preco = item.pricePerUnit,
                        Data = dia.Date, DataEncomenda = agora, Estado = TakeawayEncomendasEstados.Encomendado, refDocumento = documento.ID
                    };
                    var r = App.DB2.Insert(encomenda);
                    if (!r.Ok) return Result.Error(r.Message);
                    encomendas.Add(encomenda);
                }
                scope.Complete();
            }
            if (imprimir)
            {
                try
                {
                    imprimeDocumento(documento);
                    imprimeSenhaPreparacao(encomendas);
                }
                catch (Exception e)
                {
                    Log.Error(e, "Take-away: documento {0} não impresso", documento.ID);
                    return Result.Error(documento.ID, "A encomenda foi feita, mas o talão não foi impresso: " + e.GetBaseException().Message);
                }
            }
            return Result.NewOk(documento.ID);
        }
    }
}
