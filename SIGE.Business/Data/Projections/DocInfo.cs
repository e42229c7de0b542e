using System;

namespace SIGE.Business.Data.Projections
{
    /// <summary>A document as the movements' lists show it: date, description, total, the workstation that made it.</summary>
    public class DocInfo
    {
        public long ID { get; set; }
        public DateTime? Data { get; set; }
        public string Descricao { get; set; }
        public decimal? Total { get; set; }
        public string Posto { get; set; }
        public string TemplateName { get; set; }
    }
}
