using System.Collections.Generic;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware
{
    /// <summary>A workstation's CAN network (RetrieveCanConfig): its serial port, baud rate and boards.</summary>
    public class CanConfig
    {
        public string PortName { get; set; }
        public int SerialPortBaudrate { get; set; }
        public List<CanCardModel> CanCards { get; set; }
    }

    /// <summary>A board of a CAN network and the access terminal it is: direction, model, mode, whether it reads the card
    /// number (Tlc), and its access point or canteen.</summary>
    public class CanCardModel
    {
        public long ID { get; set; }
        public int CardID { get; set; }
        public AcessoTipos? ForcedSentido { get; set; }
        public int CanCardTipo { get; set; }
        public CanCardModes? Mode { get; set; }
        public bool Tlc { get; set; }
        public long? PontoAcessoID { get; set; }
        public long? RefeitorioID { get; set; }
    }
}
