using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A location of access points, in an establishment.</summary>
    [Table("tblAcessoLocal")]
    public class DOAcessoLocal : DataObject
    {
        public string Nome { get; set; }
        public long? refEstablecimento { get; set; }
    }
}
