using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's parents.</summary>
    [Table("tblUtilizadorFiliacao")]
    public class DOUtilizadorFiliacao : DataObject
    {
        public long refUtilizador { get; set; }
        public string NomePai { get; set; }
        public string NomeMae { get; set; }
    }
}
