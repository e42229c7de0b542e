using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A change of a user's contact data (which, the new value, when), as logged.</summary>
    [Table("tblDadosUtilizador")]
    public class DODadosUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string Tipo { get; set; }
        public string Valor { get; set; }
        public DateTime Data { get; set; }
    }
}
