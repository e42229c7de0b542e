using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>An access rule given to a user.</summary>
    [Table("tblAcessoRegraUtilizador")]
    public class DOAcessoRegraUtilizador : DataObject
    {
        public long refAcessoRegra { get; set; }
        public long refUtilizador { get; set; }
    }
}
