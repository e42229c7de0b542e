using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>What the readers read of a card: its serial (the chip's, in hex), state and kind.</summary>
    public partial class DOCartao
    {
        public string Serial { get; set; }
        public CartaoEstados? Estado { get; set; }
        public CartaoTipos Tipo { get; set; }

        /// <summary>Whether its validity has ended.</summary>
        public bool ValidadeExpirada()
        {
            return Validade.HasValue && Validade.Value < App.DB2.Now;
        }

        /// <summary>The card of that serial (the latest when several), or null.</summary>
        public static DOCartao GetBySerial(string serial)
        {
            return App.DB2.Query<DOCartao>().Where("upper(Serial) = upper(@Serial)").Parameters(new { Serial = serial })
                .OrderByDescending("CartaoID").FirstOrDefault();
        }

        /// <summary>The card of that number (the latest when several), or null.</summary>
        public static DOCartao GetByCardNumber(long cardNumber)
        {
            return App.DB2.Query<DOCartao>().Where("CardNumber = @CardNumber").Parameters(new { CardNumber = cardNumber })
                .OrderByDescending("CartaoID").FirstOrDefault();
        }
    }
}
