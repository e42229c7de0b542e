using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A reader board of a CAN network: its address on the bus and model (the access terminal it is names the rest).</summary>
    [Table("tblRedeCanCard")]
    public class DORedeCanCard : DataObject
    {
        public long refRedeCan { get; set; }
        public int CardID { get; set; }
        public int Modelo { get; set; }
    }
}
