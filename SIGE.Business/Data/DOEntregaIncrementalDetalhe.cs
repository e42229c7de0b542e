using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A movement of a delivery: products sold (Tipo 0, positive) or consumed (negative).</summary>
    [Table("tblEntregaIncrementalDetalhe")]
    public class DOEntregaIncrementalDetalhe : DataObject
    {
        public long refEntregaPai { get; set; }
        public long refProduto { get; set; }
        public int Quantidade { get; set; }
        public int Tipo { get; set; }
        public long? refDocumentoLinha { get; set; }
    }
}
