using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A request for a replacement card of a user, from where it was asked, cancelled or not.</summary>
    [Table("tblCartaoSegundaVia")]
    public class DOCartaoSegundaVia : DataObject
    {
        public long refUtilizador { get; set; }
        public DateTime Data { get; set; }
        public SegundaViaOrigem Origem { get; set; }
        public bool Cancelado { get; set; }
    }
}
