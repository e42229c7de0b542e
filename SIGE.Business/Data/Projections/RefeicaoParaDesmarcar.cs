using System;

namespace SIGE.Business.Data.Projections
{
    /// <summary>A booked meal the user may still cancel: its day, refectory, period, meals booked and eaten, total paid.</summary>
    public class RefeicaoParaDesmarcar
    {
        public long Id { get; set; }
        public DateTime Data { get; set; }
        public string Refeitorio { get; set; }
        public string Periodo { get; set; }
        public decimal RefeicoesMarcadas { get; set; }
        public decimal RefeicoesConsumidas { get; set; }
        public decimal PrecoTotal { get; set; }
    }
}
