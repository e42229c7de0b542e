using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>What the readers read of a card: its state and kind.</summary>
    public partial class DOCartao
    {
        public CartaoEstados? Estado { get; set; }
        public CartaoTipos Tipo { get; set; }

        /// <summary>Whether its validity has ended.</summary>
        public bool ValidadeExpirada()
        {
            return ValidadeActiva == true && DataValidade.HasValue && DataValidade.Value < App.DB2.Now;
        }
    }
}
