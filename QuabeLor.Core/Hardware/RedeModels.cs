namespace QuabeLor.Core.Hardware
{
    /// <summary>A network reader or controller of a workstation (ethernet boards, MX readers): where it answers and the
    /// access point it serves.</summary>
    public class RedeEthernetModel
    {
        public long ID { get; set; }
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public long? PontoAcessoID { get; set; }
    }

    /// <summary>A UHF (long-range tag) reader of a workstation.</summary>
    public class RedeUHFModel
    {
        public long ID { get; set; }
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public long? PontoAcessoID { get; set; }
    }

    /// <summary>What a citizen card reader read (NewCartaoCidadao takes it and does nothing with it).</summary>
    public class InfoCartaoCidadao
    {
    }
}
