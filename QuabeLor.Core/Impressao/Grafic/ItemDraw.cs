namespace QuabeLor.Core.Impressao.Grafic
{
    /// <summary>A line of a ticket drawn by the printer's driver (PrintGraficTicket): its text, in bold or not.</summary>
    public class ItemDraw
    {
        public string Texto { get; set; }
        public bool Negrito { get; set; }
    }
}
