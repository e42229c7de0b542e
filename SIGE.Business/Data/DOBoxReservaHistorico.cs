using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A reservation's movement: when, how many, and the sale's line that charged it.</summary>
    [Table("tblBoxReservaHistorico")]
    public class DOBoxReservaHistorico : DataObject
    {
        public long refBoxReserva { get; set; }
        public DateTime? Data { get; set; }
        public long refDocumentoLinha { get; set; }
        public int Quantidade { get; set; }
    }
}
