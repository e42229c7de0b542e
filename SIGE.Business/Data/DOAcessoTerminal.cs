using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The device (ethernet board, biometric terminal, MX or CAN reader) of an access point.</summary>
    [Table("tblAcessoTerminal")]
    public class DOAcessoTerminal : DataObject
    {
        public long refAcessoPonto { get; set; }
        public long? refRedeEthernet { get; set; }
        public long? refBioterminal { get; set; }
        public long? refMxReader { get; set; }
        public long? refRedeCanCard { get; set; }
    }
}
