namespace SIGE.Business.Data.Projections
{
    /// <summary>A name and a quantity, as the statistics of the dashboards count them (columns "x as Name", "y as Quantity").</summary>
    public class NameQuantity
    {
        public string Name { get; set; }
        public decimal Quantity { get; set; }
    }
}
