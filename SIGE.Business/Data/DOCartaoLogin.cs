using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A one-time sign-in token (Hash) made when a card is read at a sign-in screen's reader.</summary>
    [Table("tblCartaoLogin")]
    public class DOCartaoLogin : DataObject
    {
        public bool Activo { get; set; }
        public DateTime Data { get; set; }
        public string Hash { get; set; }
        public long refCartao { get; set; }
    }
}
