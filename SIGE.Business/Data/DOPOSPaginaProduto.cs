using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A product on a shop page (of the point of sale), in its order.</summary>
    [Table("corPOSPaginaProduto")]
    public class DOPOSPaginaProduto : DataObject
    {
        public long refPOSPagina { get; set; }
        public long refProduto { get; set; }
        public int Ordem { get; set; }
    }
}
