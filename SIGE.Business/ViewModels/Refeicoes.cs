namespace SIGE.Business.ViewModels
{
    /// <summary>A canteen the user may book in, of an entity.</summary>
    public class IvRefeitorio
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? refEstabelecimento { get; set; }
        public long EntidadeID { get; set; }
    }

    /// <summary>A product of the take-away's basket or menu: the product, its name, how many and its price each.</summary>
    public class CartItem
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public decimal Quantity { get; set; }
        public decimal PricePerUnit { get; set; }
        public long refImagem { get; set; }
    }

    /// <summary>A take-away order of a day as the basket's table lists it, and its state.</summary>
    public class LvCartIten
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public decimal Quantity { get; set; }
        public decimal PricePerUnit { get; set; }
        public SIGE.Business.Enums.TakeawayEncomendasEstados Estado { get; set; }
    }
}
