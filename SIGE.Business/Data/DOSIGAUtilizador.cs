using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's ID in SIGA.</summary>
    [Table("tblSIGAUtilizador")]
    public class DOSIGAUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string IDSiga { get; set; }
    }
}
