using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A product of a page of the point of sale, in its order.</summary>
    [Table("corPosPaginaProduto")]
    public class DOPOSPaginaProduto : DataObject
    {
        public long refPOSPagina { get; set; }
        public long refProduto { get; set; }
        public int Ordem { get; set; }
    }
}
