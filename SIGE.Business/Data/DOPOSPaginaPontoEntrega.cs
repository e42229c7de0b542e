using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A shop page (of the point of sale) sold at a pick-up point.</summary>
    [Table("corPOSPaginaPontoEntrega")]
    public class DOPOSPaginaPontoEntrega : DataObject
    {
        public long refPOSPagina { get; set; }
        public long refPontoEntrega { get; set; }
    }
}
