namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// The device types of a workstation that the status page names (values above 1000). The names follow the devices the
    /// HardwareHub drives: the card reader and the JCM note (two models), NRI coin and EMP800 coin acceptors.
    /// </summary>
    public enum HardwareTipos
    {
        LeitorCartao = 1001,
        NoteiroJCM = 1002,
        MoedeiroNRI = 1003,
        MoedeiroEMP800 = 1004,
        NoteiroJCM2 = 1005
    }
}
