using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;

namespace SIGE.Business.Data
{
    /// <summary>The direction a biometric terminal's TNA key (the function key pressed with the read) stands for.</summary>
    [Table("tblBioCodigoTna")]
    public class DOBioCodigoTna : DataObject
    {
        public int Codigo { get; set; }
        public AcessoTipos? TipoAcesso { get; set; }
    }
}
