using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A licence-plate camera, for the accesses of one direction (TipoAccesso) at the points whose terminal uses it.</summary>
    [Table("tblCameraLPR")]
    public class DOCameraLPR : DataObject
    {
        public string Endereco { get; set; }
        public string Utilizador { get; set; }
        public string Senha { get; set; }
        public int TipoAccesso { get; set; }
    }
}
