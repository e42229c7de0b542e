using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A video camera of an access point, whose recordings the operators with VerVideoDeAcessos may see.</summary>
    [Table("tblPontoAcessoCamera")]
    public class DOPontoAcessoCamera : DataObject
    {
        public long refAcessoPonto { get; set; }
        public string Endereco { get; set; }
    }
}
