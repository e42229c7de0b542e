namespace SIGE.Business.Data.Projections
{
    /// <summary>A line of a document as a statement's detail lists it.</summary>
    public class DocDetails
    {
        public long ID { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal PrecoTotal { get; set; }
    }
}
