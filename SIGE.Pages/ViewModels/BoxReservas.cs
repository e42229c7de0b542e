namespace SIGE.Pages.ViewModels.Gestor
{
    /// <summary>A reservation of box menus asked for: the box and how many; the rest (user, fee band, class, school, year) is the server's.</summary>
    public class IvBoxReservas
    {
        public long refBox { get; set; }
        public int Reservas { get; set; }
        public long refUtilizador { get; set; }
        public long? refEscalao { get; set; }
        public long? refUtilizadorClasse { get; set; }
        public long? refEstabelecimento { get; set; }
        public long? refAnoLectivo { get; set; }
    }
}
