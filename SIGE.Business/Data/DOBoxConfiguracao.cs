using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The box menus of a period: when they are ordered and picked up, and their price (TipoPreco 0: Preco is the price; else Preco is the discount, in percent, on the meal's price).</summary>
    [Table("tblBoxConfiguracao")]
    public class DOBoxConfiguracao : DataObject
    {
        public long refPeriodo { get; set; }
        public TimeSpan? HoraInicioEncomenda { get; set; }
        public TimeSpan? HoraFimEncomenda { get; set; }
        public TimeSpan? HoraInicioLevantamento { get; set; }
        public TimeSpan? HoraFimLevantamento { get; set; }
        public decimal Preco { get; set; }
        public int TipoPreco { get; set; }
    }
}
