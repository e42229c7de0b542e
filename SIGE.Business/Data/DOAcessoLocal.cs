using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A place (a school's grounds, a building) of an establishment whose access points record who comes in and goes out.</summary>
    [Table("tblAcessoLocal")]
    public class DOAcessoLocal : DataObject
    {
        public string Nome { get; set; }
        public long? refEstablecimento { get; set; }
    }
}
