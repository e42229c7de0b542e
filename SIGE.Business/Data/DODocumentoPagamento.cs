using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A payment of a document (a receipt): its mode (tblModoPagamento), amount and the till account it went into.</summary>
    [Table("tblDocumentoPagamento")]
    public class DODocumentoPagamento : DataObject
    {
        public long refDocumento { get; set; }
        public long refModoPagamento { get; set; }
        public decimal Valor { get; set; }
        public long? refPlano { get; set; }
    }
}
