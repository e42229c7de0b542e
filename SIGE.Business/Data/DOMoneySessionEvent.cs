using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>What happened in a money session: a coin or note put in (Moedas, Notas), or the top-up it ended in.</summary>
    [Table("tblMoneySessionEvent")]
    public class DOMoneySessionEvent : DataObject
    {
        public long refMoneySession { get; set; }
        public DateTime Data { get; set; }
        public decimal? Valor { get; set; }
        public string Descricao { get; set; }
        public decimal? Moedas { get; set; }
        public decimal? Notas { get; set; }

        public DOMoneySessionEvent()
        {
            Data = DateTime.Now;
        }
    }
}
