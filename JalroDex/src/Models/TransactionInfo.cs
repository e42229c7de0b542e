/*
 * Carries one transaction row for display: ids, Descricao, dates, document name, Posto, Total and
 * an optional Saldo.
 */
using QuabeLor.Core.DataObjects;
using System;

namespace JalroDex.Models
{
    public class TransactionInfo
    {
        public Int64 ID { get; set; }
        public Int64 refEntidade { get; set; }
        public Int64? refDocumento { get; set; }
        public string Descricao { get; set; }
        public DateTime Data { get; set; }
        public string NomeDocumento { get; set; }
        public string Posto { get; set; }
        public decimal Total { get; set; }
        public DateTime DataCriacao { get; set; }
        public Int64? refUtilizador { get; set; }
        public Int64? refUtilizadorConta { get; set; }
        public int? TipoConta { get; set; }
        public decimal? Saldo { get; set; }
        /// <summary>
        /// DownloadPDF starts true and PorPagar starts false; both carry NotMapped, unlike the rest
        /// of the row.
        /// </summary>
        [NotMapped]
        public bool DownloadPDF { get; set; } = true;
        [NotMapped]
        public bool PorPagar { get; set; } = false;
    }
}
