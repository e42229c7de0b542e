using System;

namespace SIGE.Business.Data2.Projections
{
    /// <summary>What a basket's meal line books: the day, period and canteen (and the meal schedule it comes from).</summary>
    public class ShoppingBasketRefInfoViewModel
    {
        public DateTime data { get; set; }
        public long periodoId { get; set; }
        public long refeitorioId { get; set; }
        public long agendaId { get; set; }
        public bool ValidaPeriodo { get; set; }
    }
}
