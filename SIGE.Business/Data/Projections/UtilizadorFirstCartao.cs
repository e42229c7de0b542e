namespace SIGE.Business.Data.Projections
{
    /// <summary>A user as the search grids list them: with the number of their first card and their establishments.</summary>
    public class UtilizadorFirstCartao
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? NumProcesso { get; set; }
        public long? NumCartao { get; set; }
        public string Estabelecimentos { get; set; }
        public string BI { get; set; }
        public long? refImagemUtilizador { get; set; }
    }
}
