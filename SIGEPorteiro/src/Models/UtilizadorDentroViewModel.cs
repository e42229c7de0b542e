namespace SIGEPorteiro.Models
{
    /// <summary>How many users are inside a zone (place).</summary>
    public class UtilizadorDentroViewModel
    {
        public string Zona { get; set; }
        public decimal Quantidade { get; set; }
    }
}
