namespace SIGE.Business.Data2.Projections
{
    /// <summary>A document a user may ask for (a product of the documents' family), with its price.</summary>
    public class RequisicaoViewModel
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public decimal Preco { get; set; }
    }
}
