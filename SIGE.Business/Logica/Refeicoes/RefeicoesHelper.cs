/*
 * Builds a day-by-day view of the meal schedules with one user's bookings, and writes those
 * bookings. EntreDatas loads everything it needs once: the schedules overlapping the range, their
 * extra canteens, the name lists and the user's meals. It then matches them in memory for each
 * day. Both Marcar overloads and AlterarMarcacao find an existing booking through Marcada, keyed
 * by user, day, period, canteen and product. The first row of that key is the one changed, and a
 * new row is created only when none is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>The meal schedules (tblRefeicaoAgenda) of each day and the user's bookings of them (tblRefeicao).</summary>
    public static class RefeicoesHelper
    {
        /// <summary>Each day from inicio to fim with the schedules valid then (of one canteen when given) and the user's bookings.</summary>
        public static List<AgendasETotais> EntreDatas(DateTime inicio, DateTime fim, long utilizadorID, long? refeitorioID, int dias)
        {
            // The upper bound is the last tick of fim's day, so fim at 15:00 becomes
            // 23:59:59.9999999 and a schedule starting at any time on that day is included.
            // Ordering by period and then ID fixes the order each day's schedules keep.
            var agendas = App.DB2.Query<DORefeicaoAgenda>().Where("Inicio <= @Fim and Fim >= @Inicio")
                .Parameters(new { Inicio = inicio.Date, Fim = fim.Date.AddDays(1).AddTicks(-1) }).OrderBy("refPeriodo", "ID").ToList();
            // The extra canteens of all the loaded schedules are fetched in a single IN query and
            // matched per schedule later.
            var extra = App.DB2.Query<DORefeicaoAgendaRefeitorio>().In("refRefeicaoAgenda", agendas.Select(a => a.ID)).ToList();
            var refeitorios = App.DB2.Query<DORefeitorio>().ToNamedItemList();
            var periodos = App.DB2.Query<DOProdPeriodo>().ToNamedItemList();
            var produtos = App.DB2.Query<DOProduto>().ToNamedItemList("Descricao");
            // The user's meals for the whole range are read once and filtered per day and schedule
            // in memory.
            var refeicoes = DORefeicao.GetRefeicoes(inicio, fim).Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID }).ToList();
            var result = new List<AgendasETotais>();
            // There is one entry per calendar day, both ends included, even for a day with no
            // schedules. An inicio later than fim gives an empty list.
            for (var dia = inicio.Date; dia <= fim.Date; dia = dia.AddDays(1))
            {
                var total = new AgendasETotais { Data = dia, DataParaExibir = dia.ToString("dd-MM-yyyy"), Agendas = new List<InfoAgenda>() };
                // Only the date parts are compared, so a schedule that starts partway through a
                // day applies to that whole day.
                foreach (var a in agendas.Where(a => a.Inicio.Value.Date <= dia && a.Fim.Value.Date >= dia))
                {
                    // The list holds the schedule's own canteen first (0 when null), then its
                    // extra canteens. When a canteen filter is given, a schedule that does not
                    // list that canteen is skipped.
                    var ids = new[] { a.refRefeitorio.GetValueOrDefault() }.Concat(extra.Where(e => e.refRefeicaoAgenda == a.ID).Select(e => e.refRefeitorio)).ToList();
                    if (refeitorioID.HasValue && !ids.Contains(refeitorioID.Value)) continue;
                    // These are the user's bookings for this day, product and period in any of the
                    // schedule's canteens.
                    var marcadas = refeicoes.Where(r => r.DataRefeicao.Value.Date == dia && r.refProduto == a.refProduto && r.refPeriodo == a.refPeriodo && ids.Contains(r.refRefeitorio.GetValueOrDefault())).ToList();
                    var info = new InfoAgenda
                    {
                        ID = a.ID,
                        Preco = a.Preco,
                        Produto = produtos.FirstOrDefault(p => p.ID == a.refProduto) ?? new NamedItem(a.refProduto, ""),
                        Periodo = periodos.FirstOrDefault(p => p.ID == a.refPeriodo) ?? new NamedItem(a.refPeriodo.GetValueOrDefault(), ""),
                        RefeitorioMarcadoID = marcadas.Where(r => r.RefeicoesMarcadas > 0).Select(r => r.refRefeitorio.GetValueOrDefault()).FirstOrDefault(),
                        Marcadas = marcadas.Sum(r => r.RefeicoesMarcadas),
                        Consumidas = marcadas.Sum(r => r.RefeicoesConsumidas),
                        Data = dia,
                        TotalMarcadasDataPeriodo = refeicoes.Where(r => r.DataRefeicao.Value.Date == dia && r.refPeriodo == a.refPeriodo).Sum(r => r.RefeicoesMarcadas)
                    };
                    // Each canteen gets its name, or an empty name when unknown. Its flag is true
                    // only for the booked canteen, and only when Marcadas is above 0.
                    info.Refeitorios = ids.Select(id => new NamedItem<long, bool>(id, (refeitorios.FirstOrDefault(r => r.ID == id) ?? new NamedItem(id, "")).Name,
                                                                                   info.Marcadas > 0 && id == info.RefeitorioMarcadoID)).ToList();
                    total.Agendas.Add(info);
                }
                // The day's totals are the sums over that day's schedule entries.
                total.Marcadas = total.Agendas.Sum(a => a.Marcadas);
                total.Consumidas = total.Agendas.Sum(a => a.Consumidas);
                result.Add(total);
            }
            return result;
        }

        /// <summary>Books (or, with 0, cancels) the user's meals; a past day or a consumed meal is refused.</summary>
        public static Result Marcar(long utilizadorID, List<RefeicoesInfo> items)
        {
            // A null item list counts as no items, and the result is Ok.
            foreach (var item in items ?? new List<RefeicoesInfo>())
            {
                // Processing stops at the first past day. Items before it have already been saved,
                // so a refusal can leave earlier bookings written.
                if (item.data.Date < DateTime.Today)
                    return Result.Error("Não é possível marcar refeições de dias anteriores");
                // With a positive AgendaID that FindByKey finds, the schedule's product and period
                // replace the item's own. Otherwise the item's ProdutoID and PeriodoID are used.
                var agenda = item.AgendaID > 0 ? App.DB2.FindByKey<DORefeicaoAgenda>(item.AgendaID) : null;
                var produtoID = agenda != null ? agenda.refProduto : item.ProdutoID;
                var periodoID = agenda != null ? agenda.refPeriodo.GetValueOrDefault() : item.PeriodoID;
                var refeicao = Marcada(utilizadorID, item.data, periodoID, item.refeitorioID, produtoID);
                // A booking is refused only when more meals have been consumed than the new
                // quantity. With 2 consumed, asking for 2 or more passes, while asking for 1 or 0
                // fails.
                if (refeicao != null && refeicao.RefeicoesConsumidas > item.QuantidadePedida)
                    return Result.Error("A refeição já foi consumida");
                // When no row matches, a new one is made, storing the day without its time.
                refeicao = refeicao ?? new DORefeicao { refUtilizador = utilizadorID, DataRefeicao = item.data.Date, refPeriodo = periodoID, refRefeitorio = item.refeitorioID, refProduto = produtoID };
                // The requested quantity replaces the stored one rather than adding to it. A
                // quantity of 0 keeps the row with nothing booked.
                refeicao.RefeicoesMarcadas = item.QuantidadePedida;
                // The cost is set only when the booking came through a schedule. Otherwise the row
                // keeps any cost it already had.
                if (agenda != null) refeicao.CustoRefeicao = agenda.Preco;
                var r = App.DB2.Save(refeicao);
                // The first failed save stops the loop and returns that save's message.
                if (!r.Ok) return Result.Error(r.Message);
            }
            return Result.NewOk("");
        }

        /// <summary>Books (or cancels) the user's meals as the users' portal asks; who asks, the notifications, the tax number and
        /// blocked meals named by its callers change nothing here.</summary>
        public static Result Marcar(long utilizadorID, List<RefeicoesInfo> items, int? tipoRequerente, bool notificationByEmail, object notificationSync,
                                    bool? pedirNif, bool releaseBlockedMeals)
        {
            return Marcar(utilizadorID, items);
        }

        /// <summary>Moves the user's booking of a day, period and canteen from one product (dish) to another.</summary>
        public static Result AlterarMarcacao(DateTime data, long periodoID, string nomePeriodo, long refeitorioID, long produtoID, int quantidade,
                                             long produtoNovoID, string produtoNovo, long utilizadorID, bool usaAnulacaoEmConta)
        {
            // quantidade must not exceed what is booked: with 2 booked, asking for 3 is refused.
            // Asking for 1 passes, yet the whole row, all meals included, moves to the new
            // product.
            var refeicao = Marcada(utilizadorID, data, periodoID, refeitorioID, produtoID);
            if (refeicao == null || refeicao.RefeicoesMarcadas < quantidade)
                return Result.Error("Não tem " + nomePeriodo + " marcado neste dia");
            // Any consumed meal blocks the change, even when only some of the booked meals were
            // consumed.
            if (refeicao.RefeicoesConsumidas > 0)
                return Result.Error("A refeição já foi consumida");
            // Only refProduto is updated, by the row's ID. Quantities, canteen and cost stay as
            // they were.
            var r = App.DB2.UpdateProperties<DORefeicao>(new { refProduto = produtoNovoID }, refeicao.ID);
            // On success the message joins the period and the new product, so "P" and "X" give "P:
            // X". On failure the update's own Result is returned.
            return r.Ok ? Result.NewOk("", nomePeriodo + ": " + produtoNovo) : r;
        }

        /// <summary>
        /// GetRefeicoes(data, data) narrows the query to that one day. The first row matching all
        /// four keys is returned, or null when none does.
        /// </summary>
        static DORefeicao Marcada(long utilizadorID, DateTime data, long periodoID, long refeitorioID, long produtoID)
        {
            return DORefeicao.GetRefeicoes(data, data)
                .Where("refUtilizador = @Utilizador and refPeriodo = @Periodo and refRefeitorio = @Refeitorio and refProduto = @Produto")
                .Parameters(new { Utilizador = utilizadorID, Periodo = periodoID, Refeitorio = refeitorioID, Produto = produtoID }).FirstOrDefault();
        }
    }
}
