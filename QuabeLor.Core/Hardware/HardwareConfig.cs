namespace QuabeLor.Core.Hardware
{
    /// <summary>A device of a workstation, as the school server's HardwareHub lists it (RequestHardwareList).</summary>
    public class HardwareConfig
    {
        public long ID { get; set; }
        public int Tipo { get; set; }
        public string PortName { get; set; }
        public string CodigoAtivacao { get; set; }
    }
}
