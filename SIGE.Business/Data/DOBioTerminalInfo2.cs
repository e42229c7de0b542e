using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>Whether a biometric terminal is online, and its transfer state.</summary>
    [Table("tblBioTerminalInfo2")]
    public class DOBioTerminalInfo2 : DataObject
    {
        public long refTerminal { get; set; }
        public bool IsOnline { get; set; }
        public int CountOnlineTransferDone { get; set; }
        public string LastState { get; set; }
    }
}
