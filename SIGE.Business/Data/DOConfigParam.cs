using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A setting: Chave and its Valor as text, for all postos (refPosto null) or for one.</summary>
    [Table("corConfigParam")]
    public class DOConfigParam : DataObject
    {
        public string Chave { get; set; }
        public string Valor { get; set; }
        public long? refPosto { get; set; }
    }
}
