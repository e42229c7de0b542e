namespace SIGE.Business.Data.Projections
{
    /// <summary>A user of a search grid, with the first card's number, the establishments and the photo.</summary>
    public class UtilizadorFirstCartao
    {
        public long ID { get; set; }
        public long? NumProcesso { get; set; }
        public long? NumCartao { get; set; }
        public string Nome { get; set; }
        public string Estabelecimentos { get; set; }
        public string BI { get; set; }
        public long? refImagemUtilizador { get; set; }
    }
}
