namespace SIGE.Business.Data
{
    /// <summary>A product's price for a user, and the fine a late meal adds.</summary>
    public class PrecoProduto
    {
        public decimal Preco { get; set; }
        public decimal Multa { get; set; }
    }
}
