/*
 * Exposes a user's meals to the mobile app and Inovar. EntreDatas reshapes RefeicoesHelper's
 * schedule into flat API objects. Ementa picks one schedule entry from that same data and adds its
 * menu and cancellation deadline. Marcar hands booking straight to RefeicoesHelper, and
 * GetRefeicoesMarcadas reads booked meals back from the meal table. Comprar prices the requested
 * items from their schedules and opens an MB WAY or Multibanco payment through GatewayPagamento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.PlataformaPagamentos;
using SIGE.Business.Logica.Refeicoes;

namespace SIGE.Business.Logica.Inovar
{
    /// <summary>The user's meals as the mobile app and Inovar read and book them.</summary>
    public static class Refeicoes
    {
        /// <summary>
        /// A canteen option of a scheduled meal; Value carries the helper's per-canteen flag.
        /// </summary>
        public class ApiRefeitorio
        {
            public long ID { get; set; }
            public string Nome { get; set; }
            /// <summary>Whether the meal is booked in this canteen.</summary>
            public bool Value { get; set; }
        }

        /// <summary>
        /// One schedulable meal (product and period) on a day, with its price, counts and the
        /// canteens that serve it.
        /// </summary>
        public class ApiRefeicaoAgenda
        {
            public long ID { get; set; }
            public long ProdutoID { get; set; }
            public string Produto { get; set; }
            public long PeriodoID { get; set; }
            public string Periodo { get; set; }
            public decimal Preco { get; set; }
            public int Marcadas { get; set; }
            public int Consumidas { get; set; }
            public List<ApiRefeitorio> Refeitorios { get; set; }
        }

        /// <summary>
        /// A day with its totals and the meals scheduled on it.
        /// </summary>
        public class ApiRefeicao
        {
            public DateTime Data { get; set; }
            public int Marcadas { get; set; }
            public int Consumidas { get; set; }
            public List<ApiRefeicaoAgenda> Agendas { get; set; }
        }

        /// <summary>
        /// The menu of one schedule entry; a default instance with ID 0 and null dishes means no
        /// menu.
        /// </summary>
        public class ApiEmenta
        {
            public long ID { get; set; }
            public string Prato1 { get; set; }
            public string Prato2 { get; set; }
            public string Sopa { get; set; }
            public string Sobremesa { get; set; }
            public string Outro { get; set; }
            public decimal Preco { get; set; }
            public string NotaDesmarcarRefeicao { get; set; }
        }

        /// <summary>
        /// Periods are exposed by ID and name only.
        /// </summary>
        public class ApiPeriodoInfo
        {
            public long ID { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// One booked meal row, with names instead of IDs so the client needs no further lookups.
        /// </summary>
        public class ApiRefeicaoMarcada
        {
            public DateTime Data { get; set; }
            public string Refeitorio { get; set; }
            public string Periodo { get; set; }
            public string Produto { get; set; }
            public int Marcadas { get; set; }
            public int Consumidas { get; set; }
        }

        /// <summary>A payment reference for meals.</summary>
        public class ApiPagamentoRefeicoes
        {
            public string Entidade { get; set; }
            public string Referencia { get; set; }
            public decimal? Valor { get; set; }
        }

        /// <summary>
        /// The helper is called with null and 0 for its last two arguments on every call, and each
        /// nested level is copied into new lists.
        /// </summary>
        public static List<ApiRefeicao> EntreDatas(DateTime inicio, DateTime fim, long utilizadorID)
        {
            return RefeicoesHelper.EntreDatas(inicio, fim, utilizadorID, null, 0).Select(d => new ApiRefeicao
            {
                Data = d.Data,
                Marcadas = d.Marcadas,
                Consumidas = d.Consumidas,
                Agendas = d.Agendas.Select(a => new ApiRefeicaoAgenda
                {
                    ID = a.ID, ProdutoID = a.Produto.ID, Produto = a.Produto.Name, PeriodoID = a.Periodo.ID, Periodo = a.Periodo.Name, Preco = a.Preco,
                    Marcadas = a.Marcadas, Consumidas = a.Consumidas,
                    Refeitorios = a.Refeitorios.Select(r => new ApiRefeitorio { ID = r.ID, Nome = r.Name, Value = r.Value }).ToList()
                }).ToList()
            }).ToList();
        }

        /// <summary>The menu of the schedule of that product, period and canteen on the day, with until when it may be cancelled (empty when SIGA books the meals).</summary>
        public static ApiEmenta Ementa(DateTime data, long utilizadorID, long periodoID, long produtoID, long refeitorioID)
        {
            // With the SIGA integration active, no menu is read and an empty one is returned.
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new ApiEmenta();
            // Only the given day is searched. The entry must match product, period and a canteen
            // with refeitorioID; the first match wins.
            var agenda = RefeicoesHelper.EntreDatas(data.Date, data.Date, utilizadorID, null, 0).SelectMany(p => p.Agendas)
                .FirstOrDefault(p => p.Refeitorios.Any(r => r.ID == refeitorioID) && p.Produto.ID == produtoID && p.Periodo.ID == periodoID);
            if (agenda == null)
                return new ApiEmenta();
            // The dishes and the cancellation rule are on the stored schedule row, so it is loaded
            // again by the ID the helper returned.
            var doAgenda = App.DB2.FindByKey<DORefeicaoAgenda>(agenda.ID);
            var regra = doAgenda.refRefeicaoRegra.HasValue ? App.DB2.FindByKey<DORefeicaoRegra>(doAgenda.refRefeicaoRegra.Value) : null;
            var ementa = new ApiEmenta
            {
                ID = agenda.ID, Preco = agenda.Preco,
                Prato1 = doAgenda.GetPrato1(), Prato2 = doAgenda.GetPrato2(), Sopa = doAgenda.GetSopa(), Sobremesa = doAgenda.GetSobremesa(), Outro = doAgenda.GetOutros()
            };
            // The note is added only when the rule has both an hour and a number of days. For a
            // Wednesday meal with CancelarDias 2, it names the Monday before at CancelarHora.
            if (regra != null && regra.CancelarHora.HasValue && regra.CancelarDias.HasValue)
                ementa.NotaDesmarcarRefeicao = "Pode cancelar esta refeição até as " + regra.CancelarHora.Value.ToString("HH:mm") + " do dia "
                                               + data.Date.AddDays(-regra.CancelarDias.Value).ToString("dd/MM/yyyy");
            return ementa;
        }

        public static Result Marcar(long utilizadorID, List<RefeicoesInfo> items)
        {
            return RefeicoesHelper.Marcar(utilizadorID, items);
        }

        public static List<ApiPeriodoInfo> GetPeriodos()
        {
            return DOProdPeriodo.GetPeriodos().Columns("ProdPeriodoID as ID", "Nome").ToList<ApiPeriodoInfo>();
        }

        /// <summary>The user's booked meals from inicio to fim.</summary>
        public static List<ApiRefeicaoMarcada> GetRefeicoesMarcadas(DateTime inicio, DateTime fim, long utilizadorID)
        {
            // Rows with zero booked meals are excluded, and the left joins keep a meal even if its
            // canteen, period or product row is missing, with those names left null.
            return DORefeicao.GetRefeicoes(inicio, fim)
                .LeftJoin<DORefeitorio>("tblRefeitorio.ID = tblRefeicao.refRefeitorio")
                .LeftJoin<DOProdPeriodo>("tblProdPeriodo.ProdPeriodoID = tblRefeicao.refPeriodo")
                .LeftJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicao.refProduto")
                .Where("tblRefeicao.refUtilizador = @Utilizador and tblRefeicao.RefeicoesMarcadas > 0").Parameters(new { Utilizador = utilizadorID })
                .Columns("tblRefeicao.DataRefeicao as Data", "tblRefeitorio.Nome as Refeitorio", "tblProdPeriodo.Nome as Periodo", "tblProduto.Descricao as Produto",
                         "tblRefeicao.RefeicoesMarcadas as Marcadas", "tblRefeicao.RefeicoesConsumidas as Consumidas")
                .OrderBy("tblRefeicao.DataRefeicao").ToList<ApiRefeicaoMarcada>();
        }

        /// <summary>A payment of the meals by MB WAY (1) or Multibanco (2) through the gateway; the meals are booked once it is paid.</summary>
        public static async Task<Result<ApiPagamentoRefeicoes>> Comprar(long utilizadorID, List<RefeicoesInfo> items, int modoPagamento, string telemovel)
        {
            // Each item is priced from its schedule, so the client's prices are never used. Two
            // items at 2.50 and one at 3.00 give 8.00, and an unknown schedule adds 0.
            var total = (items ?? new List<RefeicoesInfo>()).Sum(i =>
            {
                var agenda = App.DB2.FindByKey<DORefeicaoAgenda>(i.AgendaID);
                return agenda == null ? 0 : agenda.Preco * i.QuantidadePedida;
            });
            // An empty or null list, or a zero total, is rejected before any gateway call.
            if (total <= 0)
                return Result.Error<ApiPagamentoRefeicoes>("Sem refeições a pagar");
            var gateway = new GatewayPagamento();
            if (modoPagamento == 1)
            {
                // MB WAY charges the given mobile number; only the reference and value are
                // returned, with no entity.
                var r = await gateway.CarregarMBWay(utilizadorID, total, telemovel, GatewayTipoDocumento.Recibo, PedidoPagamentoOrigem.API);
                return r.Ok ? Result.NewOk(new ApiPagamentoRefeicoes { Referencia = r.Value.Referencia, Valor = r.Value.Valor }) : Result.Error<ApiPagamentoRefeicoes>(r.Message);
            }
            if (modoPagamento == 2)
            {
                // Multibanco returns entity, reference and value for the user to pay.
                var r = await gateway.CarregarMultibanco(utilizadorID, total, GatewayTipoDocumento.Recibo, PedidoPagamentoOrigem.API);
                return r.Ok ? Result.NewOk(new ApiPagamentoRefeicoes { Entidade = r.Value.Entidade, Referencia = r.Value.Referencia, Valor = r.Value.Valor }) : Result.Error<ApiPagamentoRefeicoes>(r.Message);
            }
            // Any mode other than 1 or 2 is rejected without contacting the gateway.
            return Result.Error<ApiPagamentoRefeicoes>("Modo de pagamento inválido");
        }
    }
}
