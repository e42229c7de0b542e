using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A logged read or change of data: of which kind, which record, by whom and when.</summary>
    [Table("tblActivityLog")]
    public class DOActivityLog : DataObject
    {
        public int Tipo { get; set; }
        public string Entidade { get; set; }
        public string Chave { get; set; }
        public string Operacao { get; set; }
        public long? refOperador { get; set; }
        public DateTime Data { get; set; }
    }
}
