using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A day's box menus of a product in a period (how many there are), picked up at a canteen under a pick-up setting.</summary>
    [Table("tblBox")]
    public class DOBox : DataObject
    {
        public DateTime? Data { get; set; }
        public long refPeriodo { get; set; }
        public long refProduto { get; set; }
        public int Quantidade { get; set; }
        public long? refBoxLevantamentoConfiguracao { get; set; }
        public long? refRefeitorio { get; set; }
    }
}
