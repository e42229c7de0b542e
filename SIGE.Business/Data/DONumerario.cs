using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A coin or note of the currency, as the till counts it.</summary>
    [Table("tblNumerario")]
    public class DONumerario : DataObject
    {
        public string Valor { get; set; }
        public decimal? ValorNumerico { get; set; }
        public NumerarioTipos Tipo { get; set; }
        public FechoCaixaNumerarioTipos FechoCaixaNumerarioTipo { get; set; }
    }
}
