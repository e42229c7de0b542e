using QuabeLor.Core.Enums;

namespace SIGEPortal.Hubs.MoneyReaders
{
    /// <summary>The money readers the hub opens and closes, by their device type (DOPostoHardware.Tipo, HardwareTipos).</summary>
    public enum MoneyReaderType
    {
        JCMMoneyReader = (int)HardwareTipos.NoteiroJCM,
        JCMMoneyReader2 = (int)HardwareTipos.NoteiroJCM2,
        NRIMoneyReader = (int)HardwareTipos.MoedeiroNRI,
        EmonyFastEMP800MoneyReader = (int)HardwareTipos.MoedeiroEMP800
    }
}
