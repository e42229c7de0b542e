namespace SIGE.Business.Data2.Projections
{
    /// <summary>A line of a sale (a shopping basket's line): a product (id), its name, quantity and prices (price2: the
    /// subsidised one), whether its stock is limited (stockUnits left) or its price may change, and the meal it books.</summary>
    public class ItemVendaIV
    {
        public long id { get; set; }
        public decimal quantity { get; set; }
        public string name { get; set; }
        public decimal pricePerUnit { get; set; }
        public decimal price { get; set; }
        public decimal price2PerUnit { get; set; }
        public decimal price2 { get; set; }
        public bool stockControl { get; set; }
        public decimal stockUnits { get; set; }
        public bool canChangePrice { get; set; }
        /// <summary>A meal line's booking (none for a product).</summary>
        public ShoppingBasketRefInfoViewModel refInfo { get; set; }
    }
}
