namespace SIGE.Pages.ViewModels.POS
{
    /// <summary>A page of the point of sale's pager: its name, picture (refImagem) or colour (Cor, a decimal RGB; "0": none)
    /// and kind.</summary>
    public class POSPaginaInfoViewModel
    {
        public long POSPaginaID { get; set; }
        public string Nome { get; set; }
        public long? refImagem { get; set; }
        public string Cor { get; set; }
        public int POSPaginaTipo { get; set; }
    }
}
