namespace JalroDex.ViewModels
{
    /// <summary>
    /// Bank payment details shown to the family. ValorMinimo and ValorMaximo are nullable, so
    /// either limit may be absent.
    /// </summary>
    public class MultibancoInfoViewModel
    {
        /// <summary>
        /// Entidade Multibanco
        /// </summary>
        public string EntidadeMB { get; set; }

        /// <summary>
        /// Referência Multibanco
        /// </summary>
        public string ReferenciaMB { get; set; }

        /// <summary>
        /// ValorMínimo
        /// </summary>
        public decimal? ValorMinimo { get; set; }

        /// <summary>
        /// ValorMáximo
        /// </summary>
        public decimal? ValorMaximo { get; set; }
    }
}
