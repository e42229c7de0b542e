using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A one-time token that hands a signed-in user over to an outside system (Tipo 1: a user's account, 2: another kind).</summary>
    [Table("tblSessionToken")]
    public class DOSessionToken : DataObject
    {
        public int Tipo { get; set; }
        public long refUtilizador { get; set; }
        public string SessionToken { get; set; }
    }
}
