using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A terminal of an access point or canteen: a biometric terminal, an AccessIO controller, an ethernet board, an MX reader or a CAN board, with the
    /// direction it forces, its mode, whether it reads the card number, and the plate camera and canteen workstation it uses.
    /// </summary>
    [Table("tblAcessoTerminal")]
    public class DOAcessoTerminal : DataObject
    {
        [Key]
        public long AcessoTerminalID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return AcessoTerminalID; }
            set { AcessoTerminalID = value; }
        }

        public long? refAcessoPonto { get; set; }
        public long? refRefeitorio { get; set; }
        /// <summary>The workstation whose canteen screen shows this terminal's meal checks.</summary>
        public long? refPostoRefeitorio { get; set; }
        public long? refBioTerminal { get; set; }
        public long? refAccessIO { get; set; }
        public long? refRedeEthernet { get; set; }
        public long? refMxReader { get; set; }
        public long? refRedeCanCard { get; set; }
        public long? refCameraLPR { get; set; }
        public AcessoTipos? Sentido { get; set; }
        public CanCardModes? Modo { get; set; }
        public bool LerNCartao { get; set; }

        public static DOAcessoTerminal FindBioterminal(long bioTerminalID)
        {
            return App.DB2.Query<DOAcessoTerminal>().Where("refBioTerminal = @Terminal").Parameters(new { Terminal = bioTerminalID }).FirstOrDefault();
        }

        public static DOAcessoTerminal FindAccessIO(long accessIOID)
        {
            return App.DB2.Query<DOAcessoTerminal>().Where("refAccessIO = @AccessIO").Parameters(new { AccessIO = accessIOID }).FirstOrDefault();
        }
    }
}
