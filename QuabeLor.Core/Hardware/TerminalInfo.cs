using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware
{
    /// <summary>The device kinds an access terminal (tblAcessoTerminal) is made of.</summary>
    public enum AcessoTerminalTipos
    {
        Redecan = 1,
        Ethernet = 2,
        Bioterminal = 3,
        MxReader = 4,
        UHFReader = 5,
        CameraLPR = 6,
        AccessIO = 7
    }

    /// <summary>An access terminal as the gatehouse lists it: its kind, its device's ID and the direction it opens.</summary>
    public class TerminalInfo
    {
        public long ID { get; set; }
        public AcessoTerminalTipos? Tipo { get; set; }
        public long DeviceID { get; set; }
        public AcessoTipos Sentido { get; set; }
    }
}
