namespace SIGE.Business.Data.Projections
{
    /// <summary>A line of a document as a statement's detail or its preview shows it: quantity, description, unit price, total
    /// and subsidised total.</summary>
    public class DocDetails
    {
        public long ID { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal PrecoTotal { get; set; }
        public decimal PrecoTotalSubsidiado { get; set; }
    }
}
