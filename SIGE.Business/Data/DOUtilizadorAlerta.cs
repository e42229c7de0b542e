using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>An alert for a user (e.g. of the holidays), read or not.</summary>
    [Table("tblUtilizadorAlerta")]
    public class DOUtilizadorAlerta : DataObject
    {
        public long refUtilizador { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public DateTime? Data { get; set; }
        public bool Lida { get; set; }
        public DateTime? DataLida { get; set; }
    }
}
