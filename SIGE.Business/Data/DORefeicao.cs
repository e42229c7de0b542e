using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A booked meal of a user: a product on a day, period and canteen.</summary>
    [Table("tblRefeicao")]
    public class DORefeicao : DataObject
    {
        public long refUtilizador { get; set; }
        public long? refProduto { get; set; }
        public long? refPeriodo { get; set; }
        public long? refRefeitorio { get; set; }
        public long? refRefeicaoHistorico { get; set; }
        public long? refEscalao { get; set; }
        public DateTime DataRefeicao { get; set; }
        public string Restricoes { get; set; }
        public int RefeicoesMarcadas { get; set; }
        public int RefeicoesConsumidas { get; set; }
        public decimal CustoRefeicao { get; set; }
        public decimal ValorMulta { get; set; }
        public bool IsMulta { get; set; }
    }
}
