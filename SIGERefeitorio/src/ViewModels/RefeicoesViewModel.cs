/*
 * Plain data holder for a meal option: its id, display name and price.
 */
namespace SIGERefeitorio.ViewModels
{
    using System.ComponentModel.DataAnnotations;

    public class RefeicoesViewModel
    {
        #region Public Properties

        public long refeicaoId { get; set; }

        public string name { get; set; }

        /// <summary>
        /// Decimal holds the price exactly, with no binary floating-point rounding.
        /// </summary>
        public decimal preco { get; set; }
        #endregion
    }
}
