using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A product's price (and fine) for a fee band.</summary>
    [Table("tblProdutoEscalao")]
    public class DOProdutoEscalao : DataObject
    {
        public long refProduto { get; set; }
        public long refEscalao { get; set; }
        public decimal Preco { get; set; }
        public bool MultaActiva { get; set; }
        public decimal MultaPreco { get; set; }
    }
}
