using System;

namespace SIGE.Pages.ViewModels.Gestor
{
    /// <summary>A day's stock quote (the Gestor's chart samples).</summary>
    public class StockDataPointTemp
    {
        public DateTime Date { get; set; }
        public double Close { get; set; }
        public long Volume { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
    }
}
