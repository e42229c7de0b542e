namespace QuabeLor.Pages.ViewModels
{
    /// <summary>A dish that can be booked: the meal schedule (ID), its product and the product's description.</summary>
    public class lvAgendaMarcacao
    {
        public long ID { get; set; }
        public long refProduto { get; set; }
        public string Descricao { get; set; }
    }
}
